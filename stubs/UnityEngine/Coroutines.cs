// Stand-in for the Unity engine: what a coroutine can yield, and the running coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of the engine's yield instructions.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Resumes the coroutine once that many seconds of game time (Time.time) have passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Keeps the coroutine waiting while keepWaiting is true; polled once a frame in the coroutine phase,
    /// from the frame after the yield.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>
    /// A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits on.
    /// Yielding a Coroutine waits until that one is done.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float resumeTime;
        internal int lastFrame;
        internal bool done;
    }
}
