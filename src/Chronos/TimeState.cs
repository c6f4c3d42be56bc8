/*
 * Named states that a timeline's flow of time can be in.
 */
using UnityEngine;

namespace Chronos
{
    public enum TimeState
    {
        Accelerated,
        Normal,
        Slowed,
        Paused,
        Reversed
    }
}
