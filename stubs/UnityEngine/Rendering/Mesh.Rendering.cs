// Stands in for the parts of UnityEngine's Mesh, Material, LineRenderer and Graphics that the map engine uses
// (Unity is not on this machine; README, "Stand-ins"). State only: nothing is drawn.
using System.Collections.Generic;
using System.Linq;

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
        public bool loop { get; set; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color endColor { get; set; } = Color.white;
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];
    }

    public static partial class Graphics
    {
        public static void CopyTexture(Texture src, Texture dst)
        {
            if (src is Texture2D s && dst is Texture2D d) d.SetPixels(s.GetPixels());
        }
        public static void ExecuteCommandBuffer(Rendering.CommandBuffer buffer) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count) { }
    }
}
