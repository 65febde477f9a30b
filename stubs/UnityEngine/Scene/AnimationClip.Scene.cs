// Stand-in for the AnimationClip member that the world scene's battle-result effects read (SceneManager).
// Unity is not on this machine (README, "Stand-ins"): nothing is animated; a clip lasts one second.
namespace UnityEngine
{
    public partial class AnimationClip
    {
        public float averageDuration { get; set; } = 1f;
    }
}
