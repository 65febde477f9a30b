// Stand-in for the members of UnityEngine.ParticleSystem that the battle views call (NBattleUnit,
// BattleScene). Unity is not on this machine (README, "Stand-ins"): no particles are drawn; the system keeps
// whether it is playing, and runs its time while it plays (ParticleSystem.Scene.cs).
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public bool isPlaying { get; private set; }
        public void Play()
        {
            if (!isPlaying) StartPlaying();
            isPlaying = true;
        }
        public void Stop() { isPlaying = false; }
    }
}
