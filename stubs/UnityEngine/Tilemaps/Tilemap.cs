// Stand-in for UnityEngine.Tilemaps (Unity's 2D Tilemap package; Unity is not on this machine; README,
// "Stand-ins"). Tiles are assets (ScriptableObjects, loaded from JSON like any other). A Tilemap keeps, per
// cell, the tile placed there and the sprite, colour, transform and flags it took from the tile's data when it
// was placed (as Unity does, later edits to the tile asset do not reach cells already set). Nothing is drawn.
// Cell/world conversions come from the parent Grid (GridLayout.cs).
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    [System.Flags]
    public enum TileFlags { None = 0, LockColor = 1, LockTransform = 2, LockAll = 3, InstantiateGameObjectRuntimeOnly = 4 }

    public partial struct TileData
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; }
        public Matrix4x4 transform { get; set; }
        public GameObject gameObject { get; set; }
        public TileFlags flags { get; set; }
    }

    /// <summary>The view of a Tilemap handed to a tile while it gives its data.</summary>
    public partial class ITilemap
    {
        internal Tilemap m_Tilemap;
        public T GetTile<T>(Vector3Int position) where T : TileBase => m_Tilemap.GetTile<T>(position);
    }

    public abstract partial class TileBase : ScriptableObject
    {
        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData) { }
    }

    public partial class Tile : TileBase
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Matrix4x4 m_Transform = Matrix4x4.identity;
        [SerializeField] GameObject m_InstancedGameObject;
        [SerializeField] TileFlags m_Flags = TileFlags.LockColor;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public Matrix4x4 transform { get => m_Transform; set => m_Transform = value; }
        public GameObject gameObject { get => m_InstancedGameObject; set => m_InstancedGameObject = value; }

        public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
            tileData.sprite = m_Sprite;
            tileData.color = m_Color;
            tileData.transform = m_Transform;
            tileData.gameObject = m_InstancedGameObject;
            tileData.flags = m_Flags;
        }
    }

    public sealed partial class Tilemap : GridLayout
    {
        sealed class Cell
        {
            public TileBase tile;
            public TileData data;
        }

        readonly Dictionary<Vector3Int, Cell> m_Cells = new Dictionary<Vector3Int, Cell>();
        ITilemap m_View;

        public Grid layoutGrid => GetComponentInParent<Grid>();
        internal override (Vector3 size, Vector3 gap, CellLayout layout, CellSwizzle swizzle) Layout =>
            layoutGrid is Grid g && g ? g.Layout : base.Layout;

        public Color color { get; set; } = Color.white;

        /// <summary>Places a tile (null clears the cell) and takes its data for the cell.</summary>
        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile is null) { m_Cells.Remove(position); return; }
            var cell = new Cell { tile = tile };
            m_Cells[position] = cell;
            Refresh(position, cell);
        }

        public TileBase GetTile(Vector3Int position) => m_Cells.TryGetValue(position, out var c) ? c.tile : null;
        public T GetTile<T>(Vector3Int position) where T : TileBase => GetTile(position) as T;
        public Matrix4x4 GetTransformMatrix(Vector3Int position) =>
            m_Cells.TryGetValue(position, out var c) ? c.data.transform : Matrix4x4.identity;

        void Refresh(Vector3Int position, Cell cell)
        {
            m_View ??= new ITilemap { m_Tilemap = this };
            var data = new TileData { color = Color.white, transform = Matrix4x4.identity };
            cell.tile.GetTileData(position, m_View, ref data);
            cell.data = data;
        }
    }
}
