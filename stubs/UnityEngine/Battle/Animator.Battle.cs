// Stand-in for the members of UnityEngine.Animator, AnimatorStateInfo and AnimatorClipInfo that the battle
// replay calls (NBattleUnit). Unity is not on this machine (README, "Stand-ins"): nothing is drawn. The
// animator keeps the state it was told to play and its time, which runs with Time.deltaTime * speed; a state
// lasts one second and stops at its end (normalizedTime 1), as a state with a one-second clip that does not loop.
namespace UnityEngine
{
    public partial class Animator
    {
        const float StateLength = 1f;
        string m_State = "";
        float m_StateTime;

        public float speed { get; set; } = 1f;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName ?? "";
            m_StateTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime * StateLength;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(m_State, m_StateTime / StateLength, StateLength);

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            new[] { new AnimatorClipInfo(new AnimationClip { name = m_State }) };

        void Update()
        {
            m_StateTime = Mathf.Min(m_StateTime + Time.deltaTime * speed, StateLength);
        }
    }

    public partial struct AnimatorStateInfo
    {
        readonly string m_Name;
        public float normalizedTime { get; }
        public float length { get; }
        internal AnimatorStateInfo(string name, float normalizedTime, float length)
        {
            m_Name = name;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }
    }

    public partial struct AnimatorClipInfo
    {
        public AnimationClip clip { get; }
        internal AnimatorClipInfo(AnimationClip clip) { this.clip = clip; }
    }
}
