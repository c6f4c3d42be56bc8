// Replacement for the time plug-in's timekeeper: finds the global clocks by key.
using UnityEngine;

namespace Chronos
{
    public class Timekeeper : Singleton<Timekeeper>
    {
        /// <summary>
        /// The global clock with that key in the scene.
        /// </summary>
        public GlobalClock Clock(string key)
        {
            GlobalClock clock = Find(key);
            if (clock == null)
            {
                throw new System.ArgumentException("Unknown global clock: " + key);
            }
            return clock;
        }

        GlobalClock Find(string key)
        {
            foreach (GlobalClock clock in FindObjectsOfType<GlobalClock>())
            {
                if (clock.key == key)
                {
                    return clock;
                }
            }
            return null;
        }
    }
}
