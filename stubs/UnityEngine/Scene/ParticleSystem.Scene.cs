// Stand-in for the members of UnityEngine.ParticleSystem that the world scene calls (SceneManager's camera
// and sky effects, CloudEffectEnd). Unity is not on this machine (README, "Stand-ins"): no particles are
// drawn; the system keeps its main-module settings and the time it was simulated to.
namespace UnityEngine
{
    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }

    public partial class ParticleSystem
    {
        float m_SimulationSpeed = 1f;
        bool m_Loop = true;
        ParticleSystemStopAction m_StopAction;

        public float time { get; set; }

        /// <summary>As Unity: a handle whose setters write through to the system.</summary>
        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public float simulationSpeed { get => m_System.m_SimulationSpeed; set => m_System.m_SimulationSpeed = value; }
            public bool loop { get => m_System.m_Loop; set => m_System.m_Loop = value; }
            public ParticleSystemStopAction stopAction { get => m_System.m_StopAction; set => m_System.m_StopAction = value; }
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
        }
    }
}
