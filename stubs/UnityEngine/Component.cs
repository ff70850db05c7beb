// Stand-in for Unity's Component, Behaviour and MonoBehaviour (no Unity on this machine).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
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
        public bool isActiveAndEnabled { get { return live; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return EngineLoop.invokes.Exists(i => i.owner == (object)this && i.method == methodName); }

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
        public void StopCoroutine(IEnumerator routine) { EngineLoop.coroutines.ForEach(c => { if (c.owner == (object)this && c.stack.Contains(routine)) c.done = true; }); }
        public void StopAllCoroutines() { EngineLoop.coroutines.ForEach(c => { if (c.owner == (object)this) c.done = true; }); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal bool done;
        internal float waitUntil;
        internal Coroutine waitFor;
        internal int frame;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
