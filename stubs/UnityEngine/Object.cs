// Stand-in for Unity's Object (no Unity on this machine): names, null-on-destroy, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// The short type name is used, so a GameObject prints as "Cube (GameObject)"; Unity prints
        /// the full name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, (position, rotation)); }

        public static void Destroy(Object obj) { if (obj) EngineLoop.destroyQueue.Add(obj); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var go in EngineLoop.objects.ToArray())
                if (go.activeInHierarchy && !go.IsPrefab)
                {
                    if (go is T g) list.Add(g);
                    foreach (var c in go.components) if (c is T t && !c.destroyed) list.Add(t);
                }
            return list.ToArray();
        }

        // Deep clone of a GameObject hierarchy (or a component's object), copying serialized fields
        // and remapping references inside the hierarchy to the clones.
        static Object Clone(Object original, Transform parent, (Vector3, Quaternion)? pose)
        {
            // Only GameObjects and components can be cloned here: any other Object, such as a
            // Material, fails this cast with InvalidCastException, whereas Unity's Instantiate
            // copies any Object.
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            EngineLoop.deferDepth++;
            var root = CloneGo(src, map);
            root.name = src.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            if (pose != null) { root.transform.position = pose.Value.Item1; root.transform.rotation = pose.Value.Item2; }
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, kv.Value, map);
                    if (c is Behaviour b) ((Behaviour)kv.Value).enabledSelf = b.enabledSelf;
                }
            EngineLoop.deferDepth--;
            EngineLoop.Awaken(root);
            return map[original];
        }

        static GameObject CloneGo(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag; go.activeSelfField = src.activeSelf;
            var st = src.transform; var t = go.transform;
            t.localPos = st.localPos; t.localRot = st.localRot; t.localScl = st.localScl;
            map[src] = go; map[st] = t;
            foreach (var c in src.components)
                if (!(c is Transform)) map[c] = go.AddComponentRaw(c.GetType());
            foreach (var ch in st.children) CloneGo(ch.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static bool Serialized(FieldInfo f, bool engine)
        {
            if (f.IsStatic || f.IsInitOnly && !engine || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            var dt = f.DeclaringType;
            if (dt == typeof(Object) || dt == typeof(Component) || dt == typeof(Behaviour) || dt == typeof(MonoBehaviour)) return false;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField)) || engine) && Serializable(f.FieldType, engine);
        }

        // Which field types Unity would serialize (all of them for the stand-ins' own fields).
        static bool Serializable(Type t, bool engine)
        {
            if (engine || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], false);
            return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, t.Assembly == typeof(Object).Assembly)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            var type = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && type.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var e in l) nl.Add(CopyValue(e, map));
                return nl;
            }
            if (v is ICollection) return Activator.CreateInstance(type, v);
            if (type.Assembly == typeof(object).Assembly) return v;
            var n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(v, n, map);
            return n;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
