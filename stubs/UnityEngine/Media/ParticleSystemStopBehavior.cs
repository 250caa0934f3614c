// Stand-in for UnityEngine.ParticleSystemStopBehavior: whether Stop also clears live particles.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1,
    }
}
