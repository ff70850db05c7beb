// Stand-in for Unity's UnityEvent (no Unity on this machine): a list of callbacks run by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}
