// Stand-in for the members of UnityEngine.ParticleSystem that the world scene calls (SceneManager's camera
// and sky effects, CloudEffectEnd). Unity is not on this machine (README, "Stand-ins"): no particles are
// drawn; the system keeps its main-module settings and the time it was simulated to. As in Unity, Simulate
// leaves it paused, Play goes on from there, and a system that does not loop stops once its time reaches
// main.duration (time runs at simulationSpeed); with the stop action Callback it then sends
// OnParticleSystemStopped to the scripts of its GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }

    public partial class ParticleSystem
    {
        static readonly List<ParticleSystem> s_Playing = new List<ParticleSystem>();
        static ParticleSystemDriver s_Driver;
        float m_SimulationSpeed = 1f;
        const float k_Duration = 5f;     // Unity's default main.duration
        bool m_Loop = true;
        bool m_Paused;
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
            isPlaying = false;
            m_Paused = true;
        }

        void StartPlaying()
        {
            if (!m_Paused) time = 0;
            m_Paused = false;
            if (!s_Driver)
            {
                s_Playing.Clear();
                var go = new GameObject("[ParticleSystems]");
                Object.DontDestroyOnLoad(go);
                s_Driver = go.AddComponent<ParticleSystemDriver>();
            }
            if (!s_Playing.Contains(this)) s_Playing.Add(this);
        }

        /// <summary>The hidden object whose Update runs the playing systems.</summary>
        class ParticleSystemDriver : MonoBehaviour
        {
            void Update()
            {
                foreach (var ps in s_Playing.ToArray())
                {
                    if (!ps || !ps.isPlaying) { s_Playing.Remove(ps); continue; }
                    if (!ps.gameObject.activeInHierarchy) continue;
                    ps.time += Time.deltaTime * ps.m_SimulationSpeed;
                    if (ps.m_Loop || ps.time < k_Duration) continue;
                    ps.Stop();
                    if (ps.m_StopAction == ParticleSystemStopAction.Callback)
                        ps.gameObject.SendMessage("OnParticleSystemStopped", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
