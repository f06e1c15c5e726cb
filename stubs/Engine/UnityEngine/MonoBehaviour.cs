// Stand-in for UnityEngine's MonoBehaviour, Coroutine and WaitForSeconds: lifecycle flags, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;   // live: Awake done, GameObject active and enabled (OnEnable sent)

        /// <summary>
        /// Writes straight to the console, while Unity's print goes through Debug.Log.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (go == null ? "" : go.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Pick(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = Messages.Call(this, m, value) as IEnumerator;
            Coroutine co = StartCoroutine(routine);
            if (co != null) co.methodName = methodName;
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.coroutines)
                if (co.owner == this && co.methodName == methodName) co.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Engine.coroutines)
                if (co.owner == this && co.stack.Count > 0 && co.stack.ToArray()[co.stack.Count - 1] == routine) co.done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines)
                if (co.owner == this) co.done = true;
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.InvokeCall
            {
                owner = this, methodName = methodName, rate = repeatRate,
                due = Time.now + Math.Max(0f, time), frame = Time.frameCount
            });
        }

        public void CancelInvoke()
        {
            foreach (Engine.InvokeCall ic in Engine.invokes) if (ic.owner == this) ic.cancelled = true;
        }

        public void CancelInvoke(string methodName)
        {
            foreach (Engine.InvokeCall ic in Engine.invokes)
                if (ic.owner == this && ic.methodName == methodName) ic.cancelled = true;
        }

        public bool IsInvoking()
        {
            foreach (Engine.InvokeCall ic in Engine.invokes) if (ic.owner == this && !ic.cancelled) return true;
            return false;
        }

        public bool IsInvoking(string methodName)
        {
            foreach (Engine.InvokeCall ic in Engine.invokes)
                if (ic.owner == this && !ic.cancelled && ic.methodName == methodName) return true;
            return false;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of nested iterators and what the top one waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal bool done;
        internal int yieldFrame;
        internal double resumeAt;
        internal WWW waitWWW;
        internal Coroutine waitCoroutine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                return Time.frameCount > yieldFrame && Time.now >= resumeAt - 1e-4
                    && (waitWWW == null || waitWWW.isDone) && (waitCoroutine == null || waitCoroutine.done);
            }
        }

        // Runs the coroutine until its next yield.
        internal void Step()
        {
            waitWWW = null;
            waitCoroutine = null;
            resumeAt = 0;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) Finish();
                    continue;
                }
                object y = top.Current;
                yieldFrame = Time.frameCount;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) resumeAt = Time.now + ((WaitForSeconds)y).seconds;
                else if (y is WWW) waitWWW = (WWW)y;
                else if (y is Coroutine)
                {
                    if (((Coroutine)y).done) continue;
                    waitCoroutine = (Coroutine)y;
                }
                return;
            }
        }

        // Ends the coroutine; those that wait for it go on at once.
        void Finish()
        {
            done = true;
            foreach (Coroutine co in Engine.coroutines.ToArray())
                if (co.waitCoroutine == this && !co.done) co.Step();
        }
    }
}
