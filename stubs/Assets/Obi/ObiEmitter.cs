// Stand-in for Obi.ObiEmitter: a fluid particle emitter, held as state (particle lifespan and
// emitter material). No particles are simulated.
using UnityEngine;

namespace Obi
{
    public class ObiEmitter : MonoBehaviour
    {
        /// <summary>Seconds an emitted particle lives.</summary>
        public float lifespan = 4f;

        [SerializeField] ObiEmitterMaterialFluid m_EmitterMaterial;

        public ObiEmitterMaterialFluid EmitterMaterial
        {
            get { return m_EmitterMaterial; }
            set { m_EmitterMaterial = value; }
        }
    }
}
