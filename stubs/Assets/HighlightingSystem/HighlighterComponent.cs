// Stand-in for HighlightingSystem.Highlighter: an object's outline glow as state (steady "constant"
// glow in constantColor, pulsing "tween" glow, overlay); the glow fades and pulses frame by frame.
// Nothing is drawn.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        /// <summary>Seconds the constant glow takes to fade fully in or out.</summary>
        const float ConstantFadeTime = 0.1f;
        /// <summary>Seconds of one pulse of the tween glow, up and down.</summary>
        const float TweenPeriod = 1f;

        /// <summary>Glow drawn over occluding objects rather than hidden by them.</summary>
        public bool overlay;
        public bool constant;
        public bool tween;
        public Color constantColor = Color.yellow;

        float m_ConstantIntensity;
        float m_TweenTime;

        /// <summary>The glow as it stands this frame: constantColor, its alpha scaled by the
        /// stronger of the constant fade and the tween pulse.</summary>
        public Color glowColor { get; private set; }

        void Update()
        {
            float step = Time.deltaTime / ConstantFadeTime;
            m_ConstantIntensity = Mathf.MoveTowards(m_ConstantIntensity, constant ? 1f : 0f, step);

            float pulse = 0f;
            if (tween)
            {
                m_TweenTime += Time.deltaTime;
                pulse = Mathf.PingPong(m_TweenTime * 2f / TweenPeriod, 1f);
            }
            else
            {
                m_TweenTime = 0f;
            }

            float intensity = Mathf.Max(m_ConstantIntensity, pulse);
            Color c = constantColor;
            c.a *= intensity;
            glowColor = c;
        }

        void OnDisable()
        {
            m_ConstantIntensity = 0f;
            m_TweenTime = 0f;
            glowColor = Color.clear;
        }
    }
}
