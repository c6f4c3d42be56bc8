// Replacement for the time plug-in's timeline: an object's time, on a global clock named by key.
using UnityEngine;

namespace Chronos
{
    public class Timeline : MonoBehaviour
    {
        public string globalClockKey = "Root";

        Clock clock;

        public float timeScale
        {
            get
            {
                if (clock == null)
                {
                    clock = Timekeeper.instance.Clock(globalClockKey);
                }
                return clock.timeScale;
            }
        }

        public float deltaTime
        {
            get { return Time.deltaTime * timeScale; }
        }

        /// <summary>
        /// Waits for that many seconds of this timeline's time, so it does not advance while the clock is paused.
        /// </summary>
        public CustomYieldInstruction WaitForSeconds(float seconds)
        {
            return new TimelineWait(this, seconds);
        }

        /// <summary>
        /// Adds the timeline's deltaTime at each poll (once a frame, from the frame after the yield).
        /// </summary>
        class TimelineWait : CustomYieldInstruction
        {
            readonly Timeline timeline;
            readonly float seconds;
            double elapsed;

            public TimelineWait(Timeline timeline, float seconds)
            {
                this.timeline = timeline;
                this.seconds = seconds;
            }

            public override bool keepWaiting
            {
                get
                {
                    elapsed += timeline.deltaTime;
                    // Summed in double with a small margin, so n frames of 1/30 s wait exactly n / 30 s.
                    return elapsed < seconds - 0.0001;
                }
            }
        }
    }
}
