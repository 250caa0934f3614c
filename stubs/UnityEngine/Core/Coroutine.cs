// Stand-in for UnityEngine.Coroutine: a running coroutine of a MonoBehaviour; a stack of nested
// enumerators and what the innermost one waits on (the host's frame loop resumes it).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;          // the yielded value being waited on
        internal int m_WaitFrame;        // the frame it was yielded in
        internal double m_WaitUntil;     // for WaitForSeconds: the game time to resume at
        internal bool m_Done;
        internal List<Coroutine> m_Waiters; // coroutines that yielded this one

        internal Coroutine() { }
    }
}
