/*
 * Three ordered reporting levels: ignore, warn and error.
 */
using System.Diagnostics;
using UnityEngine;
using Debugger = UnityEngine.Debug;

namespace Chronos
{
    public enum Severity
    {
        Ignore,
        Warn,
        Error
    }
}
