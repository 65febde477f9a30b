// Stand-in members of UnityEngine.Animator, AnimationClip and TextMesh that the UI scripts call (ToggleAnime's
// triggers, UnityExtension's clip events, DOTweenExtension's TextMesh colour) (Unity is not on this machine;
// README, "Stand-ins"). No animation runs: a trigger stays set until reset; the controller lists its clips.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public partial class AnimationEvent
    {
        public float time { get; set; }
    }

    public partial class AnimationClip
    {
        AnimationEvent[] m_UiEvents = new AnimationEvent[0];
        /// <summary>As Unity: a copy of the events; setting null removes them all.</summary>
        public AnimationEvent[] events { get => (AnimationEvent[])m_UiEvents.Clone(); set => m_UiEvents = value ?? new AnimationEvent[0]; }
    }

    public partial class Animator
    {
        readonly HashSet<string> m_UiTriggers = new HashSet<string>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void SetTrigger(string name) => m_UiTriggers.Add(name);
    }

    public partial class TextMesh
    {
        [SerializeField] Color m_UiColor = Color.white;
        public Color color { get => m_UiColor; set => m_UiColor = value; }
    }
}
