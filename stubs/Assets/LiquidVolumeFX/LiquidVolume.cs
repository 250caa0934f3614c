// Stand-in for LiquidVolumeFX.LiquidVolume: the liquid inside a flask, held as state (fill level,
// colour, sloshing, smoke, amount); the surface height follows the level and the transform. Nothing is drawn.
using UnityEngine;

namespace LiquidVolumeFX
{
    public class LiquidVolume : MonoBehaviour
    {
        [SerializeField, Range(0f, 1f)] float m_Level;
        [SerializeField, Range(0f, 1f)] float m_Turbulence;
        [SerializeField, Range(0f, 1f)] float m_Turbulence1;
        [SerializeField, Range(0f, 1f)] float m_Turbulence2;

        public Color liquidColor1 = Color.white;
        public bool smokeEnabled;

        /// <summary>Amount of liquid the flask holds, in the scene's units (ml).</summary>
        public float Capacity;

        /// <summary>Fill fraction of the flask's height, 0 (empty) to 1 (full).</summary>
        public float level
        {
            get { return m_Level; }
            set { m_Level = Mathf.Clamp01(value); }
        }

        public float turbulence
        {
            get { return m_Turbulence; }
            set { m_Turbulence = Mathf.Clamp01(value); }
        }

        public float turbulence1
        {
            get { return m_Turbulence1; }
            set { m_Turbulence1 = Mathf.Clamp01(value); }
        }

        public float turbulence2
        {
            get { return m_Turbulence2; }
            set { m_Turbulence2 = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// World height of the liquid surface: the flask spans its transform's scale around its
        /// position, and the surface sits at level of that height above the bottom.
        /// </summary>
        public float liquidSurfaceYPosition
        {
            get
            {
                float height = transform.lossyScale.y;
                return transform.position.y - height * 0.5f + height * m_Level;
            }
        }
    }
}
