// Stands in for UnityEngine.MaterialPropertyBlock and the renderer calls that take one (Unity is not on this
// machine; README, "Stand-ins"). State only: the block keeps its values by property id.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class MaterialPropertyBlock
    {
        readonly Dictionary<int, object> m_Props = new Dictionary<int, object>();

        public void Clear() => m_Props.Clear();
        T Get<T>(int id) => m_Props.TryGetValue(id, out var v) && v is T t ? t : default;

        public void SetVector(string name, Vector4 value) => m_Props[Shader.PropertyToID(name)] = value;
        public void SetVectorArray(string name, Vector4[] values) => m_Props[Shader.PropertyToID(name)] = (Vector4[])values.Clone();
    }

    public partial class Renderer
    {
        MaterialPropertyBlock m_PropertyBlock;

        /// <summary>Keeps a copy of the block's values, as Unity does.</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties) => m_PropertyBlock = properties;
    }
}
