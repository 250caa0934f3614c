// Stand-in for UnityEngine.CustomYieldInstruction: keeps a coroutine waiting while keepWaiting is true
// (checked once a frame, as a nested enumerator).
using System.Collections;

namespace UnityEngine
{
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
}
