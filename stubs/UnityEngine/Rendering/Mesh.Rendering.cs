// Stands in for the parts of UnityEngine's Mesh, Material, LineRenderer and Graphics that the map engine uses
// (Unity is not on this machine; README, "Stand-ins"). State only: nothing is drawn.
namespace UnityEngine
{
    public partial class Mesh
    {
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Vector2[] uv3 { get; set; } = new Vector2[0];
    }

    public partial class Material
    {
        public bool enableInstancing { get; set; }
    }

    /// <summary>Keeps its points and width; draws nothing.</summary>
    public partial class LineRenderer
    {
        Vector3[] m_Positions = new Vector3[0];
        public int positionCount
        {
            get => m_Positions.Length;
            set { var p = m_Positions; System.Array.Resize(ref p, value); m_Positions = p; }
        }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
    }

    public static partial class Graphics
    {
        public static void CopyTexture(Texture src, Texture dst)
        {
            if (src is Texture2D s && dst is Texture2D d) d.SetPixels(s.GetPixels());
        }
    }
}
