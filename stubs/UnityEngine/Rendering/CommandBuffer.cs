// Stands in for UnityEngine.Rendering.CommandBuffer and ScriptableRenderContext (Unity is not on this
// machine; README, "Stand-ins"). Nothing is drawn: a buffer records its draw calls so they can be looked at,
// and a context keeps the buffers it was asked to execute.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class CommandBuffer
    {
        /// <summary>One recorded draw: the mesh or renderer, its material and how many instances.</summary>
        public struct Draw
        {
            public Mesh mesh;
            public Renderer renderer;
            public Material material;
            public Matrix4x4 matrix;
            public int count;
        }

        public string name { get; set; } = "";
        public readonly List<Draw> draws = new List<Draw>();

        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material)
            => DrawMesh(mesh, matrix, material, 0, -1, null);
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass, MaterialPropertyBlock properties)
            => draws.Add(new Draw { mesh = mesh, material = material, matrix = matrix, count = 1 });

        public void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, int shaderPass, Matrix4x4[] matrices, int count)
            => DrawMeshInstanced(mesh, submeshIndex, material, shaderPass, matrices, count, null);
        public void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, int shaderPass, Matrix4x4[] matrices, int count, MaterialPropertyBlock properties)
            => draws.Add(new Draw { mesh = mesh, material = material, matrix = count > 0 ? matrices[0] : Matrix4x4.identity, count = count });

        public void DrawRenderer(Renderer renderer, Material material)
            => draws.Add(new Draw { renderer = renderer, material = material, matrix = renderer ? renderer.transform.localToWorldMatrix : Matrix4x4.identity, count = 1 });

        public void Clear() => draws.Clear();
        public void Release() => draws.Clear();
    }

    public struct ScriptableRenderContext
    {
        List<CommandBuffer> m_Executed;
        /// <summary>The buffers executed so far (the stand-in keeps their names and draws).</summary>
        public List<CommandBuffer> executed => m_Executed ??= new List<CommandBuffer>();

        public void ExecuteCommandBuffer(CommandBuffer commandBuffer)
        {
            var copy = new CommandBuffer { name = commandBuffer.name };
            copy.draws.AddRange(commandBuffer.draws);
            executed.Add(copy);
        }
    }
}
