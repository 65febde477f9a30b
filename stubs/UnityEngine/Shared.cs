// Stand-in declarations of Unity types that several parts of the game use (Unity is not on this machine;
// README, "Stand-ins"). They keep state only; each part of the stand-in adds the members its callers use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator : Behaviour { }
    public partial class Animation : Behaviour { }
    public partial class AnimationClip : Object { }
    public partial class ParticleSystem : Component { }
    public partial class Collider : Component { }
    public partial class Collider2D : Behaviour { }
    public partial class TextMesh : Component { }
    public partial class LineRenderer : Renderer { }
    public partial class Canvas : Behaviour { }
    public partial class CanvasGroup : Behaviour { }
    public static partial class RectTransformUtility { }
    public partial class MaterialPropertyBlock { }

    public partial struct Ray
    {
        public Vector3 origin { get; set; }
        Vector3 m_Direction;
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }
}

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => true;
    }

    /// <summary>One scene: the first one, which the player sets up. Scene assets are not in the repository.</summary>
    public static partial class SceneManager
    {
        public static event Action<Scene, Scene> activeSceneChanged;
    }
}
