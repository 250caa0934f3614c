// Stand-in for Obi.ObiParticleRenderer: the colour the emitter's particles are drawn in, held as
// state. Nothing is drawn.
using UnityEngine;

namespace Obi
{
    public class ObiParticleRenderer : MonoBehaviour
    {
        public Color particleColor = Color.white;
    }
}
