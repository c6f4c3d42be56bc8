// Stand-in for the Unity engine: AudioSource, renderers, ParticleSystem and ScriptableObject.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A sound that plays until stopped (no clip ends here).
    /// </summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        bool paused;

        public bool isPlaying => playing;

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Stop() => playing = paused = false;

        public void Pause()
        {
            paused = playing;
            playing = false;
        }

        public void UnPause()
        {
            playing |= paused;
            paused = false;
        }
    }

    /// <summary>
    /// Something drawn, which can be turned off; isVisible while the camera shows it (Engine.InView).
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;

        public bool isVisible { get; internal set; }
    }

    /// <summary>
    /// The gun line; its points are not drawn here.
    /// </summary>
    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
    }

    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
