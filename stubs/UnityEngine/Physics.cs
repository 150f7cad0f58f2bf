// Stand-in for the Unity engine (UnityEngine): box colliders, contacts and the physics step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Overlap tests on axis-aligned boxes stand in for the physics engine. Step compares each live
    /// box pair against the previous step's touching set and sends only enter messages, never the
    /// stay or exit ones that Unity sends. Rigidbody settings move nothing here.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// The box ignores the transform's rotation, unlike Unity's oriented BoxCollider.
        /// </summary>
        internal Vector3 Min { get { return transform.TransformPoint(center) - Half; } }
        internal Vector3 Max { get { return transform.TransformPoint(center) + Half; } }

        Vector3 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Vector3.Scale(size / 2f, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider?.transform; } }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void Clear() { touching.Clear(); }

        static List<BoxCollider> Live() { return Engine.colliders.FindAll(c => c.enabled && c.gameObject.activeInHierarchy); }

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody rb = t.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    return rb;
                }
            }
            return null;
        }

        internal static void Step()
        {
            List<BoxCollider> boxes = Live();
            var mins = boxes.ConvertAll(b => b.Min);
            var maxs = boxes.ConvertAll(b => b.Max);
            var bodies = boxes.ConvertAll(Body);
            var now = new HashSet<(int, int)>();
            var entered = new List<(int, int, Vector3)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j])
                    {
                        continue;
                    }
                    Vector3 overlap = new Vector3(
                        Math.Min(maxs[i].x, maxs[j].x) - Math.Max(mins[i].x, mins[j].x),
                        Math.Min(maxs[i].y, maxs[j].y) - Math.Max(mins[i].y, mins[j].y),
                        Math.Min(maxs[i].z, maxs[j].z) - Math.Max(mins[i].z, mins[j].z));
                    if (overlap.x <= 0 || overlap.y <= 0 || overlap.z <= 0)
                    {
                        continue;
                    }
                    var key = boxes[i].id < boxes[j].id ? (boxes[i].id, boxes[j].id) : (boxes[j].id, boxes[i].id);
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        entered.Add((i, j, overlap));
                    }
                }
            }
            touching = now;
            foreach (var (i, j, overlap) in entered)
            {
                if (boxes[i].isTrigger || boxes[j].isTrigger)
                {
                    Engine.SendMessage(boxes[i].gameObject, "OnTriggerEnter", boxes[j], false);
                    Engine.SendMessage(boxes[j].gameObject, "OnTriggerEnter", boxes[i], false);
                }
                else
                {
                    int axis = overlap.x <= overlap.y && overlap.x <= overlap.z ? 0 : overlap.y <= overlap.z ? 1 : 2;
                    Engine.SendMessage(boxes[i].gameObject, "OnCollisionEnter", Contact(boxes[j], axis, mins[i], maxs[i], mins[j], maxs[j]), false);
                    Engine.SendMessage(boxes[j].gameObject, "OnCollisionEnter", Contact(boxes[i], axis, mins[j], maxs[j], mins[i], maxs[i]), false);
                }
            }
        }

        // The collision as seen by the box (min, max); the other box is (omin, omax).
        static Collision Contact(Collider other, int axis, Vector3 min, Vector3 max, Vector3 omin, Vector3 omax)
        {
            float[] point = new float[3];
            float[] normal = new float[3];
            for (int k = 0; k < 3; k++)
            {
                float lo = Math.Max(Get(min, k), Get(omin, k));
                float hi = Math.Min(Get(max, k), Get(omax, k));
                point[k] = (lo + hi) / 2f;
            }
            float centre = Get(min, axis) + Get(max, axis);
            float otherCentre = Get(omin, axis) + Get(omax, axis);
            normal[axis] = centre >= otherCentre ? 1f : -1f;
            point[axis] = normal[axis] > 0 ? Get(omax, axis) : Get(omin, axis);
            var contact = new ContactPoint
            {
                point = new Vector3(point[0], point[1], point[2]),
                normal = new Vector3(normal[0], normal[1], normal[2]),
            };
            return new Collision { collider = other, contacts = new[] { contact } };
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        /// <summary>
        /// Ignores direction and sweeps only straight down. A box is hit when the origin's x and z
        /// lie within radius of it and its top is below origin.y; for example, an origin at y 5
        /// over a top at 2 gives distance 3. Results come sorted by distance.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit>();
            foreach (BoxCollider box in Live())
            {
                Vector3 min = box.Min;
                Vector3 max = box.Max;
                float x = Mathf.Clamp(origin.x, min.x, max.x);
                float z = Mathf.Clamp(origin.z, min.z, max.z);
                float dx = origin.x - x;
                float dz = origin.z - z;
                float distance = origin.y - max.y;
                if (dx * dx + dz * dz <= radius * radius && distance > 0 && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = box, point = new Vector3(x, max.y, z), distance = distance });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
