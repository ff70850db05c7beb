// Stand-in for Unity's GameObject (no Unity on this machine): components, activation, lookup.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, keep, prefab;
        public Transform transform { get; private set; }
        /// <summary>
        /// Any string can be stored as a tag, with no check against the project's tags, unlike
        /// Unity, where assigning an undefined tag throws a UnityException.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponentRaw(typeof(Transform));
            EngineLoop.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy { get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool IsPrefab { get { return transform.root.gameObject.prefab; } }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            EngineLoop.Awaken(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        internal Component AddComponentRaw(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponentRaw(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is Behaviour b) EngineLoop.behaviours.Add(b);
            return c;
        }
        public Component AddComponent(Type type) { var c = AddComponentRaw(type); EngineLoop.Awaken(this); return c; }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in transform.children.ToArray())
                foreach (var g in ch.gameObject.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.gameObject;
                if (!g.activeInHierarchy) continue;
                var c = g.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.IsPrefab);
        }
    }
}
