// Replacement for the time plug-in's clocks: time scales that multiply down the parent chain.
using UnityEngine;

namespace Chronos
{
    public abstract class Clock : MonoBehaviour
    {
        public bool paused;
        public float localTimeScale = 1;

        /// <summary>
        /// 0 while paused, else the local scale times the parent's.
        /// </summary>
        public float timeScale
        {
            get { return paused ? 0 : localTimeScale * ParentTimeScale; }
        }

        protected abstract float ParentTimeScale { get; }
    }

    public class GlobalClock : Clock
    {
        public string key;
        [Tooltip("Key of the parent clock; empty for none")]
        public string parentKey;

        Clock parent;

        protected override float ParentTimeScale
        {
            get
            {
                if (string.IsNullOrEmpty(parentKey))
                {
                    return 1;
                }
                if (parent == null)
                {
                    parent = Timekeeper.instance.Clock(parentKey);
                }
                return parent.timeScale;
            }
        }
    }
}
