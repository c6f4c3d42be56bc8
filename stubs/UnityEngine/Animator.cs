// Stand-in for the Unity engine: Animator, its parameters and the animation events its clips send.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds bool, int and float parameters (a trigger is a bool that stays set until reset) and sends the clip
    /// events that the start describes with AddClipEvent.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;

        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, int> integers = new Dictionary<string, int>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        List<ClipEvent> clipEvents = new List<ClipEvent>();

        /// <summary>
        /// An animation event: the message, the clip length that sends it, when the clip plays, and the time into it.
        /// </summary>
        [Serializable]
        class ClipEvent
        {
            public string message;
            public float seconds;
            public Func<Animator, bool> playing;
            public float elapsed;
        }

        /// <summary>
        /// Names of the bool parameters (and triggers) that are true, in the order they were first set.
        /// </summary>
        public IEnumerable<string> TrueBools
        {
            get
            {
                foreach (KeyValuePair<string, bool> parameter in bools)
                {
                    if (parameter.Value)
                    {
                        yield return parameter.Key;
                    }
                }
            }
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value) => bools[name] = value;

        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

        public void SetInteger(string name, int value) => integers[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;

        public void SetFloat(string name, float value) => floats[name] = value;

        public void SetTrigger(string name) => bools[name] = true;

        public void ResetTrigger(string name) => bools[name] = false;

        /// <summary>
        /// While playing(this) holds and the animator runs (enabled, active, speed above 0), the clip's time grows
        /// by Time.deltaTime * speed; each time it reaches seconds, the message goes to this object and then each
        /// parent. When playing(this) is false the clip starts again from 0.
        /// </summary>
        public void AddClipEvent(string message, float seconds, Func<Animator, bool> playing) => clipEvents.Add(new ClipEvent { message = message, seconds = seconds, playing = playing });

        internal void Advance()
        {
            foreach (ClipEvent clipEvent in clipEvents.ToArray())
            {
                bool playing;
                try
                {
                    playing = clipEvent.playing(this);
                }
                catch (Exception exception)
                {
                    Engine.Report(exception);
                    continue;
                }
                if (!playing)
                {
                    clipEvent.elapsed = 0;
                    continue;
                }
                if (!enabled || !gameObject.activeInHierarchy || speed <= 0)
                {
                    continue;
                }
                clipEvent.elapsed += Time.deltaTime * speed;
                while (clipEvent.elapsed + 0.0001f >= clipEvent.seconds && clipEvent.seconds > 0)
                {
                    clipEvent.elapsed -= clipEvent.seconds;
                    for (Transform target = transform; target != null; target = target.parent)
                    {
                        Engine.Send(target.gameObject, clipEvent.message, new object[0]);
                    }
                }
            }
        }
    }
}
