/*
 * Flag set classifying types; All sets every bit, Primitive is Reference << 1 = 4, and each later
 * member doubles, up to Void = 128.
 */
using System;


namespace Chronos.Reflection
{
    [Flags]
    public enum TypeFamily
    {
        None = 0,
        All = ~None,
        Value = 1,
        Reference = 2,
        Primitive = Reference << 1,
        Array = Primitive << 1,
        Class = Array << 1,
        Enum = Class << 1,
        Interface = Enum << 1,
        Void = Interface << 1
    }
}
