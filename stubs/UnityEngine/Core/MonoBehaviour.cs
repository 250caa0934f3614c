// Stand-in for UnityEngine.MonoBehaviour: the script base; coroutines and delayed calls by method name.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

        /// <summary>
        /// There is no InvokeRepeating or IsInvoking here, unlike Unity's MonoBehaviour.
        /// </summary>
        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }

        public void CancelInvoke() { Host.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName); }
    }
}
