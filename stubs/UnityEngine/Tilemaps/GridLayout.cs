// Stand-in for UnityEngine.GridLayout and UnityEngine.Grid (Unity's 2D grid; Unity is not on this machine;
// README, "Stand-ins"). Cell/local/world conversions are computed as Unity does for the Rectangle, Isometric
// and IsometricZAsY layouts (cell size plus gap is the stride; Isometric cells are diamonds whose bottom corner
// is CellToLocal(cell)); world points go through the object's Transform. The swizzle is taken as XYZ; the
// Hexagon layout is not computed (nothing in src uses it). A Tilemap takes its layout from its parent Grid.
using System;

namespace UnityEngine
{
    public partial class GridLayout : Behaviour
    {
        public enum CellLayout { Rectangle = 0, Hexagon = 1, Isometric = 2, IsometricZAsY = 3 }
        public enum CellSwizzle { XYZ = 0, XZY = 1, YXZ = 2, YZX = 3, ZXY = 4, ZYX = 5 }

        public Vector3 cellSize => Layout.size;
        public Vector3 cellGap => Layout.gap;
        public CellLayout cellLayout => Layout.layout;

        /// <summary>The grid settings this object lays out by: its own (Grid) or its parent Grid's (Tilemap).</summary>
        internal virtual (Vector3 size, Vector3 gap, CellLayout layout, CellSwizzle swizzle) Layout =>
            (new Vector3(1f, 1f, 0f), Vector3.zero, CellLayout.Rectangle, CellSwizzle.XYZ);

        public Vector3 WorldToLocal(Vector3 worldPosition) => transform.InverseTransformPoint(worldPosition);
        public Vector3 LocalToWorld(Vector3 localPosition) => transform.TransformPoint(localPosition);
        public Vector3Int WorldToCell(Vector3 worldPosition) => LocalToCell(WorldToLocal(worldPosition));
        public Vector3 CellToWorld(Vector3Int cellPosition) => LocalToWorld(CellToLocal(cellPosition));
        public Vector3 CellToLocal(Vector3Int cellPosition) => CellToLocalInterpolated(cellPosition);
        public Vector3Int LocalToCell(Vector3 localPosition) => Vector3Int.FloorToInt(LocalToCellInterpolated(localPosition));

        /// <summary>The local point of a fractional cell position.</summary>
        public Vector3 CellToLocalInterpolated(Vector3 cell)
        {
            Vector3 s = cellSize + cellGap;
            switch (cellLayout)
            {
                case CellLayout.Rectangle:
                    return new Vector3(cell.x * s.x, cell.y * s.y, cell.z * s.z);
                case CellLayout.Isometric:
                    return new Vector3((cell.x - cell.y) * s.x * 0.5f, (cell.x + cell.y) * s.y * 0.5f, cell.z * s.z);
                case CellLayout.IsometricZAsY:
                    return new Vector3((cell.x - cell.y) * s.x * 0.5f, (cell.x + cell.y) * s.y * 0.5f + cell.z * s.z, 0f);
                default:
                    throw new NotSupportedException("The grid stand-in does not compute the " + cellLayout + " layout.");
            }
        }

        /// <summary>The fractional cell position of a local point (the inverse of CellToLocalInterpolated).</summary>
        public Vector3 LocalToCellInterpolated(Vector3 local)
        {
            Vector3 s = cellSize + cellGap;
            float z = s.z == 0f ? 0f : local.z / s.z;
            switch (cellLayout)
            {
                case CellLayout.Rectangle:
                    return new Vector3(local.x / s.x, local.y / s.y, z);
                case CellLayout.Isometric:
                case CellLayout.IsometricZAsY:
                {
                    float u = local.x / (s.x * 0.5f), v = local.y / (s.y * 0.5f);
                    return new Vector3((u + v) * 0.5f, (v - u) * 0.5f, cellLayout == CellLayout.Isometric ? z : 0f);
                }
                default:
                    throw new NotSupportedException("The grid stand-in does not compute the " + cellLayout + " layout.");
            }
        }
    }

    public sealed partial class Grid : GridLayout
    {
        [SerializeField] Vector3 m_CellSize = new Vector3(1f, 1f, 0f);
        [SerializeField] Vector3 m_CellGap = Vector3.zero;
        [SerializeField] CellLayout m_CellLayout = CellLayout.Rectangle;
        [SerializeField] CellSwizzle m_CellSwizzle = CellSwizzle.XYZ;

        internal override (Vector3 size, Vector3 gap, CellLayout layout, CellSwizzle swizzle) Layout =>
            (m_CellSize, m_CellGap, m_CellLayout, m_CellSwizzle);
    }
}
