// Stand-in for the Unity engine: GameObject, a named object holding components in a tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene (or a prefab) with its Transform and components.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true; // Own active flag; also set on clones from the original
        internal bool isPrefab; // True on the root of a prefab: that tree is out of the scene
        internal bool kept; // True on a root kept through scene loads
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        internal bool InScene => !destroyed && !Root.isPrefab; // Not destroyed and not part of a prefab.

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>
        /// Activating runs Awake for components that have not had it; deactivating stops the coroutines below.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                if (!Engine.building && InScene)
                {
                    Engine.AwakeTree(this);
                }
            }
            else
            {
                Engine.StopInactiveCoroutines();
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds the component; outside a scene build, on an active object of the scene, it gets Awake at once.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            if (!Engine.building && InScene && activeInHierarchy)
            {
                Engine.Awake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    return match;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        /// <summary>
        /// Components of type T on this object and below, depth first, skipping inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject gameObject, List<T> found)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in gameObject.components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in gameObject.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// The first active object of the scene with that name.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(gameObject => gameObject.name == name && gameObject.InScene && gameObject.activeInHierarchy);

        /// <summary>
        /// The first active object of the scene with that tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(gameObject => gameObject.tag == tag && gameObject.InScene && gameObject.activeInHierarchy);
    }
}
