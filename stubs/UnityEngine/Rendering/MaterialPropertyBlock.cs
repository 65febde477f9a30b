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

        public void SetFloat(string name, float value) => m_Props[Shader.PropertyToID(name)] = value;
        public void SetFloat(int id, float value) => m_Props[id] = value;
        public float GetFloat(string name) => Get<float>(Shader.PropertyToID(name));
        public void SetVector(string name, Vector4 value) => m_Props[Shader.PropertyToID(name)] = value;
        public void SetVector(int id, Vector4 value) => m_Props[id] = value;
        public void SetColor(string name, Color value) => m_Props[Shader.PropertyToID(name)] = value;
        public void SetTexture(string name, Texture value) => m_Props[Shader.PropertyToID(name)] = value;
        public void SetVectorArray(string name, Vector4[] values) => m_Props[Shader.PropertyToID(name)] = (Vector4[])values.Clone();
        public void SetVectorArray(int id, Vector4[] values) => m_Props[id] = (Vector4[])values.Clone();
    }

    public partial class Renderer
    {
        MaterialPropertyBlock m_PropertyBlock;

        /// <summary>Keeps a copy of the block's values, as Unity does.</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties) => m_PropertyBlock = properties;
    }

    public partial class MaterialPropertyBlock
    {
        internal void CopyFrom(MaterialPropertyBlock other)
        {
            m_Props.Clear();
            foreach (var kv in other.m_Props) m_Props[kv.Key] = kv.Value;
        }
    }
}
