// Stands in for UnityEngine.Rendering.SortingGroup, ShadowCastingMode and UnityEngine.SortingLayer (Unity is
// not on this machine; README, "Stand-ins"). State only.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }

    public class SortingGroup : Behaviour
    {
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }
}

namespace UnityEngine
{
    public struct SortingLayer
    {
        static readonly List<string> s_Names = new List<string> { "Default" };

        /// <summary>Layers are numbered in the order they are first named.</summary>
        public static int NameToID(string name)
        {
            lock (s_Names)
            {
                int i = s_Names.IndexOf(name);
                if (i < 0) { s_Names.Add(name); i = s_Names.Count - 1; }
                return i;
            }
        }
    }

    public partial class Renderer
    {
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }
}
