// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvents holding runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public abstract class UnityEventBase
    {
        [NonSerialized] List<Delegate> calls;

        List<Delegate> Calls => calls ??= new List<Delegate>();

        protected void Add(Delegate call)
        {
            if (call != null) Calls.Add(call);
        }

        protected void Remove(Delegate call) => Calls.RemoveAll(c => c.Equals(call));

        public void RemoveAllListeners() => Calls.Clear();

        protected void Raise(Action<Delegate> invoke)
        {
            foreach (Delegate call in Calls.ToArray()) invoke(call);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Raise(c => ((UnityAction)c)());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => Raise(c => ((UnityAction<T0>)c)(arg0));
    }
}
