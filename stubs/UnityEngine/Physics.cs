// Stands in for Unity's physics as a plain overlap test: colliders are world-aligned boxes (AABBs); each fixed step sends OnTriggerEnter/Stay/Exit for
// overlapping pairs with a trigger on one side and a Rigidbody on one side; Raycast/SphereCast test against the same boxes. Rigidbody moves only by
// MovePosition/position (no gravity or forces are simulated).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// In this stub isKinematic, useGravity and constraints are only stored and change nothing,
        /// while in Unity they decide whether and how the simulation moves the body.
        /// </summary>
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }

        /// <summary>
        /// Here reading and writing go straight to the Transform, so a set shows at once, while
        /// Unity's Rigidbody.position writes the body and the Transform follows only after the next
        /// physics step.
        /// </summary>
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>
        /// Here the Transform jumps at once, while Unity applies MovePosition during the next
        /// physics step, with interpolation for a kinematic body.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public abstract class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

        // The world-aligned box around the collider.
        public Bounds bounds { get { return LocalBox(); } }

        internal abstract Bounds LocalBox();

        // The world box around a local box (center, half size) of this transform.
        internal Bounds WorldBox(Vector3 center, Vector3 half)
        {
            Transform t = transform;
            Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
                b.Encapsulate(t.TransformPoint(center + corner));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds LocalBox() { return WorldBox(center, size * 0.5f); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Bounds LocalBox()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Bounds LocalBox()
        {
            Vector3 half = Vector3.one * radius;
            half[direction] = Math.Max(radius, height * 0.5f);
            return WorldBox(center, half);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        internal override Bounds LocalBox()
        {
            return WorldBox(center, new Vector3(radius, Math.Max(radius, height * 0.5f), radius));
        }
    }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public bool useSpring { get; set; }
        public bool enableCollision { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        /// <summary>
        /// Here this is always the collider's Transform, while Unity gives the Transform of the hit
        /// collider's attached Rigidbody when there is one, which can be on a parent.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        private static Dictionary<(int, int), KeyValuePair<Collider, Collider>> s_Overlaps = new Dictionary<(int, int), KeyValuePair<Collider, Collider>>();

        internal static void ResetState() { s_Overlaps.Clear(); }

        private static bool Live(Collider c)
        {
            return !c.m_Destroyed && c.enabled && c.gameObject.m_ActiveState;
        }

        // Every live collider of the scene, in hierarchy order.
        private static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in EngineLoop.AllObjects)
            {
                if (!go.m_ActiveState) continue;
                foreach (Component c in go.m_Components)
                {
                    if (c is Collider col && Live(col)) list.Add(col);
                }
            }
            return list;
        }

        // The trigger pass of one fixed step.
        internal static void Step()
        {
            List<Collider> cols = LiveColliders();
            Bounds[] boxes = new Bounds[cols.Count];
            Rigidbody[] bodies = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                boxes[i] = cols[i].bounds;
                bodies[i] = cols[i].attachedRigidbody;
            }
            // sweep along x, then the pairs in hierarchy order
            int[] byX = new int[cols.Count];
            for (int i = 0; i < byX.Length; i++) byX[i] = i;
            Array.Sort(byX, (p, q) => boxes[p].min.x != boxes[q].min.x ? boxes[p].min.x.CompareTo(boxes[q].min.x) : p.CompareTo(q));
            var found = new List<(int, int)>();
            for (int a = 0; a < byX.Length; a++)
            {
                int i = byX[a];
                float maxX = boxes[i].max.x;
                for (int b = a + 1; b < byX.Length && boxes[byX[b]].min.x <= maxX; b++)
                {
                    int j = byX[b];
                    // Pairs with no trigger are skipped, so solid colliders neither block each
                    // other nor get OnCollisionEnter/Stay/Exit, while Unity sends collision
                    // messages for such pairs when a non-kinematic Rigidbody is involved.
                    if (!cols[i].isTrigger && !cols[j].isTrigger) continue;
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!boxes[i].Intersects(boxes[j])) continue;
                    found.Add(i < j ? (i, j) : (j, i));
                }
            }
            found.Sort();
            var now = new Dictionary<(int, int), KeyValuePair<Collider, Collider>>();
            var order = new List<(int, int)>();
            foreach (var (i, j) in found)
            {
                var key = (cols[i].GetInstanceID(), cols[j].GetInstanceID());
                now[key] = new KeyValuePair<Collider, Collider>(cols[i], cols[j]);
                order.Add(key);
            }
            foreach (var pair in s_Overlaps)
            {
                if (now.ContainsKey(pair.Key)) continue;
                Send(pair.Value.Key, pair.Value.Value, "OnTriggerExit");
                Send(pair.Value.Value, pair.Value.Key, "OnTriggerExit");
            }
            foreach (var key in order)
            {
                var pair = now[key];
                string message = s_Overlaps.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(pair.Key, pair.Value, message);
                Send(pair.Value, pair.Key, message);
            }
            s_Overlaps = now;
        }

        // To the scripts of the collider's object and of its rigidbody's object (disabled scripts too, as in Unity).
        private static void Send(Collider self, Collider other, string message)
        {
            if (self.m_Destroyed || !self.gameObject.m_ActiveState) return;
            GameObject go = self.gameObject;
            SendTo(go, other, message);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && !ReferenceEquals(rb.gameObject, go) && rb.gameObject.m_ActiveState) SendTo(rb.gameObject, other, message);
        }

        private static void SendTo(GameObject go, Collider other, string message)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed) Messages.SendWithValue(mb, message, other);
            }
        }

        // ---- queries ----

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, 0f, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray.origin, ray.direction, 0f, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask);
        }

        // The nearest box (grown by radius) that the ray enters within maxDistance; a box around the start point is not hit, as in Unity.
        private static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                // Growing the box by radius on every axis gives a square-cornered shape, so near a
                // box's edges and corners this hits where Unity's sweep of a round sphere would
                // pass by, and the hit point and normal are those of a face.
                b.extents += Vector3.one * radius;
                if (SlabTest(origin, dir, b, out float t, out Vector3 normal) && t <= best)
                {
                    best = t;
                    found = true;
                    hitInfo = new RaycastHit { point = origin + dir * t - normal * radius, normal = normal, distance = t, collider = c };
                }
            }
            return found;
        }

        private static bool SlabTest(Vector3 o, Vector3 d, Bounds b, out float tEnter, out Vector3 normal)
        {
            tEnter = float.NegativeInfinity;
            normal = Vector3.zero;
            float tExit = float.PositiveInfinity;
            Vector3 min = b.min, max = b.max;
            for (int k = 0; k < 3; k++)
            {
                if (Math.Abs(d[k]) < 1E-9f)
                {
                    if (o[k] < min[k] || o[k] > max[k]) return false;
                    continue;
                }
                float t1 = (min[k] - o[k]) / d[k];
                float t2 = (max[k] - o[k]) / d[k];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    normal = Vector3.zero;
                    normal[k] = d[k] > 0 ? -1f : 1f;
                }
                tExit = Math.Min(tExit, t2);
                if (tEnter > tExit) return false;
            }
            return tEnter >= 0f;
        }
    }
}
