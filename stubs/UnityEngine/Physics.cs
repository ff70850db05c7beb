// Stand-in for Unity's physics (no Unity on this machine): box colliders giving trigger messages, and a plain Rigidbody.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        /// <summary>
        /// Every collider here is a box with center and size; in Unity only BoxCollider has these,
        /// and other shapes collide by their own geometry.
        /// </summary>
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }

        // World-space axis-aligned box around the collider.
        public Bounds bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(center), e = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    var a = Axis(i);
                    e += new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z)) * Half(i);
                }
                return new Bounds(c, e * 2);
            }
        }

        internal Vector3 Axis(int i) { return transform.rotation * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward); }
        internal float Half(int i) { var s = Vector3.Scale(transform.lossyScale, size); return Mathf.Abs(i == 0 ? s.x : i == 1 ? s.y : s.z) / 2; }

        // Separating-axis test of the two oriented boxes.
        internal bool Overlaps(Collider o)
        {
            var d = o.transform.TransformPoint(o.center) - transform.TransformPoint(center);
            var axes = new List<Vector3>();
            for (int i = 0; i < 3; i++) { axes.Add(Axis(i)); axes.Add(o.Axis(i)); }
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) axes.Add(Vector3.Cross(Axis(i), o.Axis(j)));
            foreach (var ax in axes)
            {
                if (ax.sqrMagnitude < 1e-8f) continue;
                float ra = 0, rb = 0;
                for (int i = 0; i < 3; i++) { ra += Half(i) * Mathf.Abs(Vector3.Dot(Axis(i), ax)); rb += o.Half(i) * Mathf.Abs(Vector3.Dot(o.Axis(i), ax)); }
                if (Mathf.Abs(Vector3.Dot(d, ax)) > ra + rb) return false;
            }
            return true;
        }
    }

    public class BoxCollider : Collider { }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Intersects(Bounds b)
        {
            Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void MovePosition(Vector3 position) { transform.position = position; }
        /// <summary>
        /// Mass is ignored, as if it were 1, and nothing applies gravity, while Unity divides force
        /// by mass and adds gravity when useGravity is on.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime : force; }

        internal static void Integrate()
        {
            foreach (var go in EngineLoop.objects.ToArray())
                if (go.activeInHierarchy && !go.IsPrefab)
                    foreach (var r in go.GetComponents<Rigidbody>())
                        if (!r.isKinematic && r.velocity != Vector3.zero) r.transform.position += r.velocity * Time.fixedDeltaTime;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Each fixed step: overlaps with at least one trigger give Enter, Stay and Exit to both sides.
        internal static void Step()
        {
            var cols = new List<Collider>();
            foreach (var go in EngineLoop.objects)
                if (go.activeInHierarchy && !go.IsPrefab)
                    foreach (var c in go.components) if (c is Collider col && col.enabled) cols.Add(col);
            var boxes = cols.ConvertAll(c => c.bounds);
            var now = new HashSet<(Collider, Collider)>();
            // No Rigidbody is needed here; Unity sends trigger messages only when one of the pair
            // has one. Non-trigger pairs get no collision messages or response, unlike Unity.
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if ((cols[i].isTrigger || cols[j].isTrigger) && boxes[i].Intersects(boxes[j]) && cols[i].Overlaps(cols[j])) now.Add((cols[i], cols[j]));
            var old = touching;
            touching = now;
            foreach (var p in now) Both(p, old.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in old)
                if (!now.Contains(p) && Live(p.Item1) && Live(p.Item2)) Both(p, "OnTriggerExit");
        }

        static bool Live(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

        static void Both((Collider a, Collider b) p, string message)
        {
            Tell(p.a, p.b, message);
            Tell(p.b, p.a, message);
        }

        static void Tell(Collider self, Collider other, string message)
        {
            if (!Live(self) || !Live(other)) return;
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (var go in targets)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.awoken) EngineLoop.Send(b, message, other);
        }

        internal static void Reset() { touching.Clear(); }
    }
}
