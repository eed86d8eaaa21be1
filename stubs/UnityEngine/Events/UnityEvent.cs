// Stands in for Unity's UnityEvent family and UnityAction delegates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>Listeners added at run time; a clone of the owner starts with none, as in Unity.</summary>
    [Serializable]
    public abstract class UnityEventBase<TAction> where TAction : Delegate
    {
        [NonSerialized] List<TAction> listeners;

        public void AddListener(TAction call) => (listeners ??= new List<TAction>()).Add(call);
        /// <summary>
        /// Removes one added copy of call, while Unity's RemoveListener removes every copy of a
        /// listener that was added more than once.
        /// </summary>
        public void RemoveListener(TAction call) => listeners?.Remove(call);
        protected List<TAction> Snapshot() => listeners == null ? new List<TAction>() : new List<TAction>(listeners);
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (var call in Snapshot()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (var call in Snapshot()) call(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase<UnityAction<T0, T1, T2>>
    {
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (var call in Snapshot()) call(arg0, arg1, arg2); }
    }
}
