// Stand-in for the Unity engine: the console log, written to standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Writes each message as one line of standard output.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// The exception's type and message, as Unity's console shows it.
        /// </summary>
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }
}
