// Stand-in for the Unity engine: PlayableDirector (a timeline that only keeps its time) and PlayState.
namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    /// <summary>
    /// A timeline: while playing, its time advances each frame and holds at the duration (set by the start); one
    /// set to play on awake plays when its Awake comes.
    /// </summary>
    public class PlayableDirector : Behaviour
    {
        public double initialTime;
        public double time;
        public double duration;
        public bool playOnAwake;

        public PlayState state { get; private set; }

        bool started; // Played and not stopped since, so there is something to resume

        /// <summary>
        /// Plays from the initial time.
        /// </summary>
        public void Play()
        {
            time = initialTime;
            state = PlayState.Playing;
            started = true;
        }

        public void Pause() => state = PlayState.Paused;

        /// <summary>
        /// Resumes a paused timeline; one that never played or was stopped stays idle.
        /// </summary>
        public void Resume()
        {
            if (started)
            {
                state = PlayState.Playing;
            }
        }

        /// <summary>
        /// Stops and goes back to time 0.
        /// </summary>
        public void Stop()
        {
            state = PlayState.Paused;
            started = false;
            time = 0;
        }

        internal void Advance()
        {
            if (state == PlayState.Playing)
            {
                time = System.Math.Min(time + Time.deltaTime, duration);
            }
        }
    }
}
