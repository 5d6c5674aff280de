// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners and the calls wired in the editor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>A call wired in the editor: a public method of a target object, by name, with a fixed argument or
    /// else the event's own. It is serialized, so Instantiate points it at the clone of its target.</summary>
    [Serializable]
    public class PersistentCall
    {
        [SerializeField] Object m_Target;
        [SerializeField] string m_MethodName;
        [SerializeField] object m_Argument;
        [SerializeField] bool m_HasArgument;

        public PersistentCall() { }
        internal PersistentCall(Object target, string methodName, bool hasArgument, object argument)
        {
            m_Target = target; m_MethodName = methodName; m_HasArgument = hasArgument; m_Argument = argument;
        }

        internal void Invoke(object[] eventArgs)
        {
            if (m_Target == null) return;
            MethodInfo[] named = m_Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(x => x.Name == m_MethodName).ToArray();
            MethodInfo m = m_HasArgument ? named.FirstOrDefault(x => x.GetParameters().Length == 1)
                : named.FirstOrDefault(x => x.GetParameters().Length == eventArgs.Length) ?? named.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) throw new MissingMethodException(m_Target.GetType().Name, m_MethodName);
            object[] args = m_HasArgument ? new[] { m_Argument } : m.GetParameters().Length == 0 ? new object[0] : eventArgs;
            try { m.Invoke(m_Target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public abstract int GetListenerCount();
        /// <summary>Removes the runtime listeners; the calls wired in the editor stay.</summary>
        public virtual void RemoveAllListeners() { }
        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        /// <summary>The host's form of wiring a call in the inspector (target.method(), or with the event's argument).</summary>
        public void AddPersistentCall(Object target, string methodName) { m_PersistentCalls.Add(new PersistentCall(target, methodName, false, null)); }
        /// <summary>A wired call with a fixed argument, such as GameObject.SetActive(false).</summary>
        public void AddPersistentCall(Object target, string methodName, object argument) { m_PersistentCalls.Add(new PersistentCall(target, methodName, true, argument)); }

        /// <summary>As Unity does: the wired calls first, then the runtime listeners.</summary>
        protected void InvokePersistent(params object[] eventArgs)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray()) call.Invoke(eventArgs);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
        List<UnityAction> Listeners { get { return listeners ?? (listeners = new List<UnityAction>()); } }
        public void AddListener(UnityAction call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { Listeners.Remove(call); }
        public override void RemoveAllListeners() { Listeners.Clear(); }
        public override int GetListenerCount() { return Listeners.Count; }
        public void Invoke() { InvokePersistent(); foreach (UnityAction a in Listeners.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        List<UnityAction<T0>> Listeners { get { return listeners ?? (listeners = new List<UnityAction<T0>>()); } }
        public void AddListener(UnityAction<T0> call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Listeners.Remove(call); }
        public override void RemoveAllListeners() { Listeners.Clear(); }
        public override int GetListenerCount() { return Listeners.Count; }
        public void Invoke(T0 arg0) { InvokePersistent(arg0); foreach (UnityAction<T0> a in Listeners.ToArray()) a(arg0); }
    }
}
