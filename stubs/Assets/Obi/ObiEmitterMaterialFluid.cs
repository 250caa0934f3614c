// Stand-in for Obi.ObiEmitterMaterialFluid: the fluid settings asset an ObiEmitter is given,
// loaded through Resources; it carries no settings, as none are read.
using UnityEngine;

namespace Obi
{
    public class ObiEmitterMaterialFluid : ScriptableObject
    {
    }
}
