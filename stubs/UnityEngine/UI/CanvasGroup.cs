// Stand-in for UnityEngine.CanvasGroup: holds the 0..1 alpha applied to a UI subtree (nothing is drawn).
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float m_Alpha = 1.0f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }
    }
}
