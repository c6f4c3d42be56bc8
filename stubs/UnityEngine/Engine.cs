// Stand-in for the Unity engine: the host loop (Engine: scenes, frames, messages, coroutines, invokes, destroys, cloning) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Game time in fixed frames of 1/30 s. Time.time is the start of the current frame (frameCount / 30):
    /// it advances at the end of Engine.Step.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => 1f / 30;

        public static float time => frameCount / 30f;

        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// The host's part of the engine, for the start and the tests: scenes, frames, prefabs, and the exceptions
    /// that the game's code threw.
    /// </summary>
    public static class Engine
    {
        const float Slack = 0.0001f; // Slack for comparing a due time with Time.time.

        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>
        /// Whether the camera shows a point, as the start sets it for its scene; a renderer that leaves the view
        /// sends OnBecameInvisible to its object, as Unity's renderer does.
        /// </summary>
        public static Predicate<Vector3> InView = position => true;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string methodName, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool building;
        static bool stepping; // Inside Step: a coroutine started now counts as stepped in this frame, else in the last one.
        internal static Scene activeScene;
        internal static string pendingScene;

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly object[] none = new object[0];

        /// <summary>
        /// Destroys every object, forgets the scenes and all frame state, and sets the time back to 0.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                DestroyNow(gameObject);
            }
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            Physics.contacts.Clear();
            Exceptions.Clear();
            building = stepping = false;
            activeScene = default;
            pendingScene = null;
            Time.frameCount = 0;
            Input.Reset();
        }

        /// <summary>
        /// Adds a scene; its build index is the order of registration.
        /// </summary>
        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        internal static string SceneName(int buildIndex) => buildIndex >= 0 && buildIndex < scenes.Count ? scenes[buildIndex].name : null;

        /// <summary>
        /// Loads the scene now: destroys every root not kept by DontDestroyOnLoad, builds the scene (which may set
        /// its view), then runs Awake for the components on active objects that have not had it.
        /// </summary>
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(scene => scene.name == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null && !gameObject.kept)
                {
                    DestroyNow(gameObject);
                }
            }
            activeScene = new Scene(name, index);
            InView = position => true;
            building = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building = false;
            }
            foreach (Component component in objects.ToArray().SelectMany(gameObject => gameObject.components.ToArray()))
            {
                if (component.gameObject.InScene && component.gameObject.activeInHierarchy)
                {
                    Awake(component);
                }
            }
            RunDestroys();
        }

        /// <summary>
        /// A root object kept out of the scene, with everything under it: no messages, not found.
        /// One made outside a scene build lasts until Reset.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true, kept = !building };

        /// <summary>
        /// One frame: Start then Update, coroutines, invokes, LateUpdate, physics, directors and animator events,
        /// renderers leaving the view, destroys, a pending scene load; then the time advances by 1/30 s.
        /// </summary>
        public static void Step()
        {
            stepping = true;
            Input.BeginFrame();
            bool starting = true;
            while (starting)
            {
                starting = false;
                foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                {
                    if (behaviour.awoken && !behaviour.started && Runs(behaviour))
                    {
                        behaviour.started = starting = true;
                        Call(behaviour, "Start", none);
                    }
                }
            }
            Message("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && Ready(coroutine))
                {
                    Advance(coroutine);
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            foreach ((MonoBehaviour owner, string methodName, float time) invoke in invokes.ToArray())
            {
                if (invoke.time <= Time.time + Slack && invokes.Remove(invoke))
                {
                    Call(invoke.owner, invoke.methodName, none);
                }
            }
            Message("LateUpdate");
            Input.EndFrame();
            Physics.Simulate();
            Live<PlayableDirector>().ForEach(director => director.Advance());
            Live<Animator>().ForEach(animator => animator.Advance());
            foreach (Renderer renderer in Live<Renderer>())
            {
                bool visible = InView(renderer.transform.position);
                if (renderer.isVisible && !visible)
                {
                    Send(renderer.gameObject, "OnBecameInvisible", none);
                }
                renderer.isVisible = visible;
            }
            RunDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            Time.frameCount++;
            stepping = false;
        }

        /// <summary>
        /// Steps until that much game time has passed.
        /// </summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time + Slack < end)
            {
                Step();
            }
        }

        /// <summary>
        /// Sends the message with the value to every MonoBehaviour on active objects of the scene.
        /// </summary>
        public static void SendToAll(string message, object value)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().FindAll(behaviour => behaviour.gameObject.activeInHierarchy))
            {
                Call(behaviour, message, new[] { value });
            }
        }

        /// <summary>
        /// Records an exception thrown by the game's code and logs it, as Unity's console would.
        /// </summary>
        internal static void Report(Exception exception)
        {
            Exceptions.Add(exception);
            Debug.LogException(exception);
        }

        /// <summary>
        /// The components of type T on objects of the scene, in creation order.
        /// </summary>
        internal static List<T> Live<T>() where T : Component => objects.Where(gameObject => gameObject.InScene).SelectMany(gameObject => gameObject.components).OfType<T>().ToList();

        static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        static void Message(string message)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.started && Runs(behaviour))
                {
                    Call(behaviour, message, none);
                }
            }
        }

        internal static void Awake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                if (component is MonoBehaviour behaviour)
                {
                    Call(behaviour, "Awake", none);
                }
                else if (component is PlayableDirector director && director.playOnAwake)
                {
                    director.Play();
                }
            }
        }

        /// <summary>
        /// Awake for the components of an active object and its active children that have not had it.
        /// </summary>
        internal static void AwakeTree(GameObject gameObject)
        {
            if (gameObject.activeInHierarchy)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    Awake(component);
                }
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    AwakeTree(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Sends a message to every MonoBehaviour of the object.
        /// </summary>
        internal static void Send(GameObject gameObject, string message, object[] arguments)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                Call(behaviour, message, arguments);
            }
        }

        /// <summary>
        /// Calls the named method (private too, found by reflection, cached per type) when the target has one;
        /// an exception from it is reported and null returned.
        /// </summary>
        internal static object Call(MonoBehaviour target, string message, object[] arguments)
        {
            MethodInfo method = FindMethod(target.GetType(), message, arguments.Length);
            if (method == null)
            {
                return null;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            Array.Copy(arguments, values, Math.Min(values.Length, arguments.Length));
            try
            {
                return method.Invoke(target, values);
            }
            catch (TargetInvocationException exception)
            {
                Report(exception.InnerException);
                return null;
            }
            catch (ArgumentException exception)
            {
                // As in Unity, a value of another type (a boxed double for a float) does not convert.
                Report(exception);
                return null;
            }
        }

        /// <summary>
        /// The method with that name and number of parameters, else one with that name and at most one.
        /// </summary>
        static MethodInfo FindMethod(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out MethodInfo found))
            {
                return found;
            }
            MethodInfo fallback = null;
            for (Type declaring = type; declaring != typeof(MonoBehaviour) && found == null; declaring = declaring.BaseType)
            {
                foreach (MethodInfo method in declaring.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    int parameters = method.GetParameters().Length;
                    if (method.Name == name && parameters == count)
                    {
                        found = method;
                    }
                    else if (method.Name == name && parameters <= 1 && fallback == null)
                    {
                        fallback = method;
                    }
                }
            }
            return methods[(type, name, count)] = found ?? fallback;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, methodName = methodName };
            coroutine.stack.Push(routine);
            Advance(coroutine);
            if (!coroutine.done)
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                coroutine.done |= match(coroutine);
            }
        }

        internal static void StopInactiveCoroutines() => StopCoroutines(coroutine => !coroutine.owner.gameObject.activeInHierarchy);

        /// <summary>
        /// Whether the coroutine may go on this frame: once a frame, when what it yielded lets it.
        /// </summary>
        static bool Ready(Coroutine coroutine)
        {
            if (coroutine.lastFrame == Time.frameCount)
            {
                return false;
            }
            switch (coroutine.waitingOn)
            {
                case WaitForSeconds _:
                    return coroutine.resumeTime <= Time.time + Slack;
                case Coroutine other:
                    return other.done;
                case CustomYieldInstruction instruction:
                    try
                    {
                        return !instruction.keepWaiting;
                    }
                    catch (Exception exception)
                    {
                        Report(exception);
                        coroutine.done = true;
                        return false;
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// Runs the coroutine to its next yield; a yielded IEnumerator runs nested at once.
        /// </summary>
        static void Advance(Coroutine coroutine)
        {
            coroutine.lastFrame = stepping ? Time.frameCount : Time.frameCount - 1;
            while (!coroutine.done)
            {
                IEnumerator top = coroutine.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception exception)
                {
                    Report(exception);
                    coroutine.done = true;
                    return;
                }
                if (!more)
                {
                    coroutine.stack.Pop();
                    coroutine.done |= coroutine.stack.Count == 0;
                }
                else if (top.Current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                }
                else
                {
                    coroutine.waitingOn = top.Current;
                    if (top.Current is WaitForSeconds wait)
                    {
                        coroutine.resumeTime = Time.time + wait.seconds;
                    }
                    return;
                }
            }
        }

        internal static void QueueDestroy(Object target, float delay) => destroys.Add((target, Time.time + delay));

        static void RunDestroys()
        {
            foreach ((Object target, float time) entry in destroys.ToArray())
            {
                if (entry.time <= Time.time + Slack && destroys.Remove(entry))
                {
                    DestroyNow(entry.target);
                }
            }
        }

        /// <summary>
        /// Destroys an object with its children and components, or a single component, stopping their
        /// coroutines and invokes.
        /// </summary>
        static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in gameObject.components.ToArray())
                {
                    DestroyNow(component);
                }
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                objects.Remove(gameObject);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                StopCoroutines(coroutine => ReferenceEquals(coroutine.owner, component));
                invokes.RemoveAll(invoke => ReferenceEquals(invoke.owner, component));
            }
            target.destroyed = true;
        }

        /// <summary>
        /// Clones the tree of a GameObject (or of a component's object) and returns the original's counterpart;
        /// outside a scene build, a clone in the scene gets Awake at once.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, pair.Value, typeof(Component), map);
                }
            }
            clone.transform.SetParent(parent, false);
            if (placed)
            {
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            else if (parent == null)
            {
                clone.transform.localPosition = source.transform.position;
            }
            if (!building && clone.InScene)
            {
                AwakeTree(clone);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    Component counterpart = (Component)Activator.CreateInstance(component.GetType(), true);
                    copy.Attach(counterpart);
                    map[component] = counterpart;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// Copies the fields that Unity serializes (public or [SerializeField], not [NonSerialized]); all fields
        /// of the engine's own types.
        /// </summary>
        static void CopyFields(object from, object to, Type stop, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != stop; type = type.BaseType)
            {
                bool engine = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool serialized = field.IsPublic || Array.Exists(field.GetCustomAttributes(false), attribute => attribute.GetType().Name == "SerializeField");
                    if (engine || serialized && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly)
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map, engine));
                    }
                }
            }
        }

        /// <summary>
        /// A reference into the cloned tree becomes its counterpart; arrays, lists and [Serializable] classes of
        /// the game are copied; the engine's dictionaries too; anything else is shared.
        /// </summary>
        static object CopyValue(object value, Dictionary<Object, Object> map, bool engine)
        {
            if (value is Object reference)
            {
                return map.TryGetValue(reference, out Object counterpart) ? counterpart : reference;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, engine), i);
                }
                return copy;
            }
            Type type = value?.GetType();
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, engine));
                }
                return copy;
            }
            if (engine && value is IDictionary)
            {
                return Activator.CreateInstance(type, value);
            }
            if (value != null && type.IsClass && type.Assembly == typeof(Object).Assembly && type.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, typeof(object), map);
                return copy;
            }
            return value;
        }
    }
}
