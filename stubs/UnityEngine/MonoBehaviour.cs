// Stands in for Unity's MonoBehaviour: the script base class, with Invoke/InvokeRepeating/CancelInvoke and coroutines (run by the Scheduler below, driven by EngineLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        public static void print(object message) { Debug.Log(message); }

        // ---- Invoke ----

        public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 1E-05f && repeatRate != 0f)
            {
                throw new UnityException("Invoke repeat rate has to be larger than 0.00001F)");
            }
            Scheduler.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Scheduler.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            // Only an argument-less method is found here, searched from the script's class up to
            // but not including MonoBehaviour; Unity's string form also takes an optional argument
            // for a coroutine method with one parameter.
            MethodInfo m = Messages.Find(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, null);
            return Scheduler.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, c => c.m_Root == routine); }
        public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Scheduler.Stop(this, c => c.m_MethodName == methodName); }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    // Invoke timers and coroutines, in the order they were started.
    internal static class Scheduler
    {
        private class InvokeEntry
        {
            public MonoBehaviour target;
            public string name;
            public MethodInfo method;
            public double due;
            public float repeat;
            public bool done;
        }

        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        internal static void Reset()
        {
            s_Invokes.Clear();
            s_Coroutines.Clear();
        }

        internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
        {
            MethodInfo m = Messages.Find(target.GetType(), name, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new InvokeEntry { target = target, name = name, method = m, due = Time.s_Time + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string name)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (ReferenceEquals(e.target, target) && (name == null || e.name == name)) e.done = true;
            }
            s_Invokes.RemoveAll(e => e.done);
        }

        // Due invokes run once each per frame; a repeating one is rescheduled by its rate.
        internal static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.done) continue;
                if (e.target.m_Destroyed) { e.done = true; continue; }
                if (e.due > Time.s_Time + 1E-6) continue;
                if (e.repeat > 0f) e.due += e.repeat; else e.done = true;
                Messages.Invoke(e.target, e.method, null);
            }
            s_Invokes.RemoveAll(e => e.done);
        }

        // ---- coroutines ----

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if (ReferenceEquals(c.m_Owner, owner) && which(c)) c.m_Done = true;
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

        // phase: Wait.Frame (after Update), Wait.Fixed (after each physics step), Wait.EndOfFrame.
        internal static void Resume(Coroutine.Wait phase)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed) { c.m_Done = true; continue; }
                bool ready;
                switch (c.m_Wait)
                {
                    case Coroutine.Wait.Frame: ready = phase == Coroutine.Wait.Frame && Time.frameCount >= c.m_ResumeFrame; break;
                    case Coroutine.Wait.Seconds: ready = phase == Coroutine.Wait.Frame && Time.s_Time + 1E-6 >= c.m_ResumeTime; break;
                    case Coroutine.Wait.Nested: ready = phase == Coroutine.Wait.Frame && c.m_Nested.m_Done; break;
                    default: ready = c.m_Wait == phase; break;
                }
                if (ready) Step(c);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // Runs the routine up to its next yield and records what it waits for.
        private static void Step(Coroutine c)
        {
            while (c.m_Stack.Count > 0)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.m_Owner);
                    c.m_Done = true;
                    return;
                }
                if (c.m_Done) return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other)
                {
                    if (other.m_Done) continue;
                    c.m_Wait = Coroutine.Wait.Nested;
                    c.m_Nested = other;
                }
                else if (y is WaitForSeconds w)
                {
                    c.m_Wait = Coroutine.Wait.Seconds;
                    c.m_ResumeTime = Time.s_Time + w.m_Seconds;
                }
                else if (y is WaitForFixedUpdate)
                {
                    c.m_Wait = Coroutine.Wait.Fixed;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c.m_Wait = Coroutine.Wait.EndOfFrame;
                }
                else
                {
                    c.m_Wait = Coroutine.Wait.Frame;
                    c.m_ResumeFrame = Time.frameCount + 1;
                }
                return;
            }
            c.m_Done = true;
        }
    }
}
