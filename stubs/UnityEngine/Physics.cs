// Stand-in for the Unity engine: box colliders, their trigger and collision messages, raycasts and layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A collider; only boxes exist here.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 Min => transform.position;

        internal virtual Vector3 Max => transform.position;
    }

    /// <summary>
    /// A box at transform.position + center of that size (no rotation or scale).
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Min => transform.position + center - size / 2;

        internal override Vector3 Max => transform.position + center + size / 2;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    /// <summary>
    /// What OnCollisionEnter and OnCollisionStay receive: the other object and the middle of the overlap.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform => collider.transform;
    }

    /// <summary>
    /// The layers by name: Default 0, TransparentFX 1, Ignore Raycast 2, Water 4, UI 5, Shootable 8.
    /// </summary>
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Shootable" };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                mask |= NameToLayer(layerName) < 0 ? 0 : 1 << NameToLayer(layerName);
            }
            return mask;
        }
    }

    /// <summary>
    /// Overlaps of enabled colliders after LateUpdate, and raycasts.
    /// </summary>
    public static class Physics
    {
        /// <summary>
        /// The pairs that overlapped in the last frame.
        /// </summary>
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static float Axis(Vector3 vector, int axis) => axis == 0 ? vector.x : axis == 1 ? vector.y : vector.z;

        /// <summary>
        /// The nearest enabled collider (triggers too) on a layer of the mask that the ray enters within the
        /// distance; a ray starting inside a box does not hit it.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 direction = ray.direction / ray.direction.magnitude;
            foreach (Collider collider in Live())
            {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = Axis(ray.origin, axis), step = Axis(direction, axis), low = Axis(collider.Min, axis), high = Axis(collider.Max, axis);
                    if (Math.Abs(step) < 1e-9f)
                    {
                        enter = origin < low || origin > high ? float.PositiveInfinity : enter;
                        continue;
                    }
                    enter = Math.Max(enter, Math.Min((low - origin) / step, (high - origin) / step));
                    exit = Math.Min(exit, Math.Max((low - origin) / step, (high - origin) / step));
                }
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && enter >= 0 && enter <= exit && enter <= maxDistance)
                {
                    maxDistance = enter;
                    hitInfo = new RaycastHit { point = ray.origin + direction * enter, distance = enter, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// The enabled colliders on active objects of the scene.
        /// </summary>
        static List<Collider> Live() => Engine.Live<Collider>().FindAll(collider => collider.enabled && collider.gameObject.activeInHierarchy);

        /// <summary>
        /// Sends OnTriggerEnter (when either is a trigger) or OnCollisionEnter to both objects of a pair from
        /// different root trees that starts to overlap, and OnCollisionStay while a solid pair stays.
        /// </summary>
        internal static void Simulate()
        {
            List<(Collider collider, Vector3 min, Vector3 max, GameObject root)> boxes = Live().ConvertAll(collider => (collider, collider.Min, collider.Max, collider.gameObject.Root));
            List<(Collider, Collider)> overlapping = new List<(Collider, Collider)>();
            List<(GameObject, string, object)> messages = new List<(GameObject, string, object)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = 0; j < i; j++)
                {
                    (Collider first, Vector3 min, Vector3 max, GameObject root) = boxes[i];
                    Collider second = boxes[j].collider;
                    Vector3 low = new Vector3(Math.Max(min.x, boxes[j].min.x), Math.Max(min.y, boxes[j].min.y), Math.Max(min.z, boxes[j].min.z));
                    Vector3 high = new Vector3(Math.Min(max.x, boxes[j].max.x), Math.Min(max.y, boxes[j].max.y), Math.Min(max.z, boxes[j].max.z));
                    if (root == boxes[j].root || low.x >= high.x || low.y >= high.y || low.z >= high.z)
                    {
                        continue;
                    }
                    overlapping.Add((first, second));
                    bool entered = !contacts.Contains((first, second));
                    if (entered && (first.isTrigger || second.isTrigger))
                    {
                        messages.Add((first.gameObject, "OnTriggerEnter", second));
                        messages.Add((second.gameObject, "OnTriggerEnter", first));
                    }
                    else if (!first.isTrigger && !second.isTrigger)
                    {
                        string message = entered ? "OnCollisionEnter" : "OnCollisionStay";
                        messages.Add((first.gameObject, message, Hit(second, (low + high) / 2)));
                        messages.Add((second.gameObject, message, Hit(first, (low + high) / 2)));
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(overlapping);
            messages.ForEach(message => Engine.Send(message.Item1, message.Item2, new[] { message.Item3 }));
        }

        static Collision Hit(Collider other, Vector3 point) => new Collision { gameObject = other.gameObject, collider = other, contacts = new[] { new ContactPoint { point = point } } };
    }
}
