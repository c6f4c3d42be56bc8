/*
 * Options for how a billboard is oriented: fully, horizontally or vertically.
 */
using UnityEngine;

public enum RenderBillBoardType
{
    Normal, 
    Horizontal, 
    Vertical 
};
