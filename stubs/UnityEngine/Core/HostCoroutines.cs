// Part of UnityEngine.Host (see Host.cs): coroutines and Invoke. A coroutine runs at once
// up to its first yield; then the frame loop resumes it when what it waits on is over: null or anything
// else the next frame, WaitForSeconds when game time reaches it, WaitForFixedUpdate after a fixed step,
// WaitForEndOfFrame at the end of the frame, a Coroutine when it finishes, an AsyncOperation when done.
// A yielded IEnumerator runs nested inside the coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class Host
    {
        sealed class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!owner.m_GameObject.activeInHierarchy || owner.m_GameObject.m_IsAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            owner.m_Coroutines.Add(co);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs a coroutine until it yields something to wait on, or ends.
        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co, false);
                    return;
                }
                if (co.m_Done)
                    return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        Finish(co, true);
                        return;
                    }
                    continue;
                }
                var yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                if (yielded is Coroutine other)
                {
                    if (other.m_Done)
                        continue;
                    (other.m_Waiters ?? (other.m_Waiters = new List<Coroutine>())).Add(co);
                }
                co.m_Wait = yielded;
                co.m_WaitFrame = Time.s_FrameCount;
                if (yielded is WaitForSeconds w)
                    co.m_WaitUntil = Time.s_Time + w.m_Seconds;
                return;
            }
        }

        // Ends a coroutine; one that ran to its end resumes the coroutines that yielded it.
        static void Finish(Coroutine co, bool completed)
        {
            co.m_Done = true;
            co.m_Stack.Clear();
            co.m_Owner.m_Coroutines.Remove(co);
            var waiters = co.m_Waiters;
            co.m_Waiters = null;
            if (completed && waiters != null)
                foreach (var w in waiters)
                    if (!w.m_Done)
                        Resume(w);
        }

        static void Resume(Coroutine co)
        {
            co.m_Wait = null;
            Advance(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var co in owner.m_Coroutines.ToArray())
                if (match(co))
                    Finish(co, false);
        }

        static bool IsDue(Coroutine co)
        {
            switch (co.m_Wait)
            {
                case WaitForEndOfFrame _:
                case WaitForFixedUpdate _:
                case Coroutine _:
                    return false;
                case WaitForSeconds _:
                    return Time.s_FrameCount > co.m_WaitFrame && Time.s_Time + kTimeEpsilon >= co.m_WaitUntil;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return Time.s_FrameCount > co.m_WaitFrame;
            }
        }

        // The coroutine step of the frame, or (endOfFrame) the WaitForEndOfFrame step.
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (!co.m_Done && (endOfFrame ? co.m_Wait is WaitForEndOfFrame : IsDue(co)))
                    Resume(co);
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        static void RunFixedCoroutines()
        {
            foreach (var co in s_Coroutines.ToArray())
                if (!co.m_Done && co.m_Wait is WaitForFixedUpdate)
                    Resume(co);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            s_Invokes.Add(new InvokeCall { target = target, method = method, due = Time.s_Time + time });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(c => c.target == target && (method == null || c.method == method));
        }

        // Calls the due Invokes in the order of their due time.
        static void RunInvokes()
        {
            var due = s_Invokes.FindAll(c => c.due <= Time.s_Time + kTimeEpsilon).OrderBy(c => c.due).ToList();
            foreach (var call in due)
            {
                if (!s_Invokes.Contains(call))
                    continue;   // cancelled meanwhile
                if (call.target.m_Destroyed)
                {
                    s_Invokes.Remove(call);
                    continue;
                }
                s_Invokes.Remove(call);
                if (!Messages.Send(call.target, call.method))
                    Debug.LogError("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called.");
            }
        }
    }
}
