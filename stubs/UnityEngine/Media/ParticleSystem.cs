// Stand-in for UnityEngine.ParticleSystem: play state and the main module's settings; emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_Playing;

        // The main module's values, read and written through MainModule handles.
        private MinMaxCurve m_GravityModifier = 0f;
        private MinMaxCurve m_StartLifetime = 5f;
        private float m_SimulationSpeed = 1f;
        private int m_MaxParticles = 1000;

        public MainModule main { get { return new MainModule(this); } }

        public void Play(bool withChildren = true)
        {
            m_Playing = true;
            if (withChildren) ForChildren(p => p.Play(false));
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            m_Playing = false;
            if (withChildren) ForChildren(p => p.Stop(false, stopBehavior));
        }

        // Removes the live particles; there are none to remove headless.
        public void Clear(bool withChildren = true)
        {
            if (withChildren) ForChildren(p => p.Clear(false));
        }

        private void ForChildren(System.Action<ParticleSystem> action)
        {
            foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
                if (child != this) action(child);
        }

        // A handle onto the system's main settings; writing through a copy changes the system.
        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public MinMaxCurve gravityModifier { get { return m_System.m_GravityModifier; } set { m_System.m_GravityModifier = value; } }
            public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
            public float simulationSpeed { get { return m_System.m_SimulationSpeed; } set { m_System.m_SimulationSpeed = value; } }
            public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = value; } }
        }

        // A value that may vary over a particle's life; the stand-in holds a constant.
        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { this.constant = constant; }

            public float constant { get; set; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }
}
