// Stand-in for the UnityEngine.LineRenderer members that MapCamManager calls (Unity is not on this machine;
// README, "Stand-ins"). Written here because the map stand-in's LineRenderer had not landed; it keeps the
// points and widths and draws nothing. Dedupe with the map area's LineRenderer file when both are merged.
using System;

namespace UnityEngine
{
    public partial class LineRenderer
    {
        Vector3[] m_Positions = new Vector3[0];
        public int positionCount
        {
            get => m_Positions.Length;
            set { var p = m_Positions; Array.Resize(ref p, Math.Max(0, value)); m_Positions = p; }
        }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
    }
}
