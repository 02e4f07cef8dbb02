// Stand-in for the engine's UnityEvent and UnityAction: the calls a scene or prefab holds (persistent calls, laid out
// from the host's table), then the listeners added in code, called in order by Invoke.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal readonly List<(Object target, MethodInfo method, object[] args)> persistent = new List<(Object, MethodInfo, object[])>();
        protected void InvokePersistent()
        {
            foreach (var (target, method, args) in persistent.ToArray())
            {
                // An instance method laid out by its type alone is called on the scene's object of that type.
                var to = method.IsStatic ? null : target ?? Object.FindObjectOfType(method.DeclaringType);
                if (method.IsStatic || !Object.IsNull(to))
                    try { method.Invoke(to, args); }
                    catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            }
        }
        public abstract void RemoveAllListeners();
    }

    public class ListenerList<D> : UnityEventBase where D : Delegate
    {
        readonly List<D> listeners = new List<D>();
        public void AddListener(D call) { if (call != null) listeners.Add(call); }
        public void RemoveListener(D call) { int i = listeners.LastIndexOf(call); if (i >= 0) listeners.RemoveAt(i); }
        public override void RemoveAllListeners() => listeners.Clear();
        protected D[] Snapshot() => listeners.ToArray();
    }

    [Serializable] public class UnityEvent : ListenerList<UnityAction> { public void Invoke() { InvokePersistent(); foreach (var l in Snapshot()) l(); } }
    [Serializable] public class UnityEvent<T0> : ListenerList<UnityAction<T0>> { public void Invoke(T0 a) { InvokePersistent(); foreach (var l in Snapshot()) l(a); } }
}
