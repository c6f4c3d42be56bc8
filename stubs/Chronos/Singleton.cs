// Replacement for the time plug-in's singleton base: the one component of its type in the scene.
using UnityEngine;

namespace Chronos
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T found;

        /// <summary>
        /// The component of this type in the scene, looked up again once it is destroyed.
        /// </summary>
        public static T instance
        {
            get
            {
                if (found == null)
                {
                    found = FindObjectOfType<T>();
                }
                return found;
            }
        }
    }
}
