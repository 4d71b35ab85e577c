// Stands in for Unity's UnityEventBase, UnityEvent, UnityEvent<T0> and UnityEvent<T0,T1> (UnityEngine.Events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            m_Calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        // The listeners as they stand when Invoke starts; one that throws is logged and the others still run.
        protected void InvokeCalls(Action<Delegate> invoke)
        {
            foreach (Delegate call in m_Calls.ToArray())
            {
                try
                {
                    invoke(call);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    /// <summary>
    /// Unlike Unity's UnityEvent, none of these stub events has RemoveListener, so listeners leave
    /// only all together through RemoveAllListeners.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void Invoke()
        {
            InvokeCalls(c => ((UnityAction)c)());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokeCalls(c => ((UnityAction<T0>)c)(arg0));
        }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call)
        {
            AddCall(call);
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            InvokeCalls(c => ((UnityAction<T0, T1>)c)(arg0, arg1));
        }
    }
}
