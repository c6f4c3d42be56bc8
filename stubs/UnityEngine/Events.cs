// Stand-in for the Unity engine: events with listeners, as the UI's buttons have.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// A call without arguments.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// An event whose listeners are added at run time. A clone gets none of them, as in Unity.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>
        /// Calls each listener in the order added; an exception from one is logged and the rest still run.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try
                {
                    call();
                }
                catch (Exception exception)
                {
                    Engine.Report(exception);
                }
            }
        }
    }
}
