// Stand-in for Unity's Transform (no Unity on this machine): a real parent/child hierarchy, world = parent x local.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal Vector3 localPos, localScl = Vector3.one;
        internal Quaternion localRot = Quaternion.identity;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return rotation * Vector3.Scale(lossyScale, p) + position; }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 pos = position, scl = lossyScale; Quaternion rot = rotation;
            bool wasActive = go.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(ps.x == 0 ? 0 : scl.x / ps.x, ps.y == 0 ? 0 : scl.y / ps.y, ps.z == 0 ? 0 : scl.z / ps.z);
            }
            if (wasActive != go.activeInHierarchy) EngineLoop.Awaken(go);
        }

        public Transform Find(string n)
        {
            // Only direct children whose name matches exactly; Unity's Transform.Find also takes a
            // path such as "Arm/Hand".
            foreach (var c in children) if (c.name == n) return c;
            return null;
        }

        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d); }
    }
}
