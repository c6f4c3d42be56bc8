// Stand-in for the Unity engine: the audio mixer and its exposed parameters.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>
    /// A mixer keeping the values set on its parameters.
    /// </summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Sets the parameter and logs it (adding 0 prints -0 as 0, as Unity's log does).
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            Debug.Log("Mixer " + name + ": " + (value + 0f));
            parameters[name] = value;
            return true;
        }

        /// <summary>
        /// The parameter's value, false when it was never set.
        /// </summary>
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
