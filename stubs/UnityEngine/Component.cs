// Stand-in for Unity's Component, Behaviour and MonoBehaviour (no Unity on this machine).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws a
        /// UnityException when a tag not defined in the project is assigned.
        /// </summary>
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true, awoken, started, live;
        public bool enabled
        {
            get { return enabledSelf; }
            set { if (enabledSelf == value) return; enabledSelf = value; EngineLoop.Sync(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 }); }
        /// <summary>
        /// A repeatRate of zero or less turns this into a one-shot call here (RunInvokes repeats
        /// only when rate &gt; 0), unlike Unity, which throws for so small a rate.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return EngineLoop.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(string methodName) { EngineLoop.coroutines.ForEach(c => { if (c.owner == (object)this && c.method == methodName) c.done = true; }); }
    }

    // A running coroutine: every yield waits one frame.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string method;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
    }
}
