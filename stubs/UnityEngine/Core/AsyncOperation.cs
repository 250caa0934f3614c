// Stand-in for UnityEngine.AsyncOperation: an asynchronous scene load, advanced by the host's frames.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }

        // Added after completion, a handler is called at once, as in Unity.
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                    value?.Invoke(this);
                else
                    m_Completed += value;
            }
            remove { m_Completed -= value; }
        }

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
            m_Completed?.Invoke(this);
        }
    }
}
