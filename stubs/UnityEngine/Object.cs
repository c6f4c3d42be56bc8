// Stand-in for the Unity engine: Object, the base of everything the engine owns.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed; // Set when the engine has destroyed the object (at the end of the frame of Destroy).

        public virtual string name { get; set; }

        public static bool operator ==(Object left, Object right)
        {
            bool leftNull = (object)left == null || left.destroyed;
            bool rightNull = (object)right == null || right.destroyed;
            return leftNull || rightNull ? leftNull && rightNull : ReferenceEquals(left, right);
        }

        public static bool operator !=(Object left, Object right) => !(left == right);

        public static implicit operator bool(Object value) => value != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Instantiate(original, parent, true, position, rotation);

        /// <summary>
        /// The clone goes under the parent at the original's local position.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, default, default);

        /// <summary>
        /// Destroys a GameObject (with its children) or a single component at the end of the frame, or
        /// after the delay in seconds of game time.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if ((object)obj != null)
            {
                Engine.QueueDestroy(obj, t);
            }
        }

        /// <summary>
        /// Keeps the object's root through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.Root.kept = true;
        }

        /// <summary>
        /// The first component of type T on an active object of the scene.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Every component of type T on active objects of the scene, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component component in Engine.Live<Component>())
            {
                if (component is T match && component.gameObject.activeInHierarchy)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }
    }
}
