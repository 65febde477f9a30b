/*
 * Draws a mask over a staggered tile map and clears it around tracked objects. One MapTile is kept
 * per cell of a tileMapWidth × tileMapHeight grid (1500 × 1500 as set), keyed by row-major index,
 * and each places a mask tile or its alternate on a Tilemap at cell (-tileMapY, -tileMapX).
 * DoUpdate polls the objects registered through AddMarchShadow. Once one of them near the camera
 * moves far enough, DoUpdateAllMask sets a 60-cell window around the camera, marks every cell in
 * it masked, unmarks a diamond of cells around each object and redraws the window. DoRegister must
 * run before DoCreateAllTile or any world-to-cell conversion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

namespace ThreeCountries
{
    /// <summary>
    /// One map cell: its index, its grid coordinates, the Tilemap it draws on, and the isShowMask
    /// flag that decides which mask tile it shows.
    /// </summary>
    public class MapTile
    {
        //单块tile所在index
        private int m_tileMapIndex;
        //单块tile所在图块坐标
        public int tileMapX;
        public int tileMapY;
        public Tile _maskTile;
        public Tile _whiteTile;
        public Tile _cityTile;
        public Tilemap _maskGrid;
        public Tilemap _cityParent;
        private int m_cellSize;
        // 菱形4个顶点
        private List<Vector2> m_vertexList;
        /// <summary>
        /// True selects the masked tile; MapTileManager sets it back to true across the camera
        /// window and to false for cells near tracked objects before redrawing.
        /// </summary>
        public bool isShowMask = true;
        /// <summary>
        /// 初始化菱形块
        /// </summary>
        /// <param name="index">菱形图块位置索引</param>
        public void DoSetBind(int index, Tilemap maskGrid)
        {
            m_tileMapIndex = index;
            this._maskGrid = maskGrid;
            // Splits the row-major index into column and row, e.g. index 1501 with width 1500
            // gives tileMapX 1 and tileMapY 1.
            MapTileManager.DoIndex2Tile(index, out tileMapX, out tileMapY);

        }
        public void DoSetTile(Tile tile,Tile tile1)
        {
            // Chooses by isShowMask and flips the flag at the end, so successive calls alternate
            // between the two tiles.
            Tile t = isShowMask?tile: tile1;
            // Odd columns are drawn shifted left 0.8 and down 0.4, and even columns unshifted; the
            // offset is written onto the Tile object itself, which any other holder of that object
            // shares.
            if (tileMapX%2!=0)
            {
                Matrix4x4 matrix4X4 = t.transform;
                matrix4X4.m03 = -0.8f;
                matrix4X4.m13 = -0.4f;
                t.transform = matrix4X4;
            }
            else
            {
                Matrix4x4 matrix4X4 = t.transform;
                matrix4X4.m03 = 0f;
                matrix4X4.m13 = 0f;
                t.transform = matrix4X4;
            }
            // Cells are addressed with row and column swapped and negated, e.g. tileMapX 3,
            // tileMapY 5 goes to cell (-5, -3, 0).
            _maskGrid.SetTile(new Vector3Int(-tileMapY, -tileMapX, 0), t);
            isShowMask = !isShowMask;
        }


        public void DoShowOrHideMask()
        {
            // Both candidates are the manager's shared tiles, so the transform set below changes
            // the Tile object that every MapTile uses.
            Tile t = isShowMask ? Singleton<MapTileManager>.Instance.testMaskTile : Singleton<MapTileManager>.Instance.testMaskTile1;
            Vector3Int v3i = new Vector3Int(-tileMapY, -tileMapX, 0);
            // Copies the cell's offset so the swap keeps the row stagger (identity for an empty
            // cell).
            t.transform = _maskGrid.GetTransformMatrix(v3i);
            _maskGrid.SetTile(v3i, t);
        }

        public void DoSetCityGrid(Tilemap parent)
        {
            // Only the first call places the city tile; later calls return even when given another
            // parent.
            if (null != this._cityTile)
            {
                return;
            }
            _cityTile = Resources.Load<Tile>("Tile/10000");
            // Works on an instantiated copy, so the transform set below changes this cell's tile
            // and not the asset loaded from Resources.
            _cityTile = GameObject.Instantiate<Tile>(_cityTile);
            // The stagger here uses tileMapX parity, as DoSetTile does.
            if (tileMapX % 2 != 0)
            {
                Matrix4x4 matrix4X4 = _cityTile.transform;
                matrix4X4.m03 = -0.8f;
                matrix4X4.m13 = -0.4f;
                _cityTile.transform = matrix4X4;
            }
            else
            {
                Matrix4x4 matrix4X4 = _cityTile.transform;
                matrix4X4.m03 = 0f;
                matrix4X4.m13 = 0f;
                _cityTile.transform = matrix4X4;
            }

            Vector3Int v3i = new Vector3Int(-tileMapY, -tileMapX, 0);
            parent.SetTile(v3i, _cityTile);

        }

     
    }

    /// <summary>
    /// Owns the cell table, the tracked objects and the camera window used by mask updates, and
    /// converts between world positions, grid cells and cell indices.
    /// </summary>
    public class MapTileManager : Singleton<MapTileManager>
    {

        public Logger _logger;
        /// <summary>
        /// Width and height of the cell grid; DoCreateAllTile builds width × height cells
        /// (2,250,000 at these values), and all index arithmetic assumes rows of tileMapWidth.
        /// </summary>
        public static int tileMapWidth = 1500;
        public static int tileMapHeight = 1500;
        public static int tileInPixelsX = 320;
        public static int tileInPixelsY = 160;
        /// <summary>
        /// Cell index → MapTile, filled by DoCreateAllTile; looking up an index that was never
        /// added throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, MapTile> m_showTileMap;
        /// <summary>
        /// Tracked objects in registration order; each object's list position at registration is
        /// appended to its name.
        /// </summary>
        public List<GameObject> m_selfs;
        /// <summary>
        /// Object name → the position last used for masks, taken 0.8 above the object's pivot.
        /// </summary>
        public Dictionary<string, Vector3> posMap;
        public Camera _camera;
        public Grid _tileGrid;
        public Tilemap _maskGrid;
        public Tilemap _cityGrid;
        public GameObject _selectKuang;
       

        public MapTileManager()
        {
            m_showTileMap = new Dictionary<int, MapTile>();
            m_selfs = new List<GameObject>();
            posMap = new Dictionary<string, Vector3>();
            _offset = new Vector3();
            // Scene references are not set here; DoRegister fills them. The two tiles loaded here
            // are the pair MapTile.DoShowOrHideMask chooses from.
            testMaskTile1 = Resources.Load<Tile>("Tile/tile_mask 1");
            testMaskTile = Resources.Load<Tile>("Tile/tile_mask");
        }


        public void DoClick(Vector3 v3)
        {
            Vector3Int v3i = DoWorld2Tile(v3);
            // Reads m_selfs[0], so at least one object must be registered first.
            Vector3 v31 = m_selfs[0].transform.position - new Vector3(0.8f, 0.4f);
            v3i = DoWorld2Tile(v31);
            
        }


        // 初始化
        public void DoCreateAllTile()
        {
            // Each cell is bound to _maskGrid and drawn once with its flag still true, so the
            // whole map starts masked; a second call throws on the duplicate key in Add.
            for (int i = 0; i < MapTileManager.tileMapWidth * MapTileManager.tileMapHeight; i++)
            {
                MapTile mapTile = new MapTile();
                mapTile.DoSetBind(i, _maskGrid);
                mapTile.DoShowOrHideMask();
                m_showTileMap.Add(i, mapTile);
            }
        }

        public void AddMarchShadow(GameObject obj)
        {
            Vector3 pos;
            // The check uses the name before the suffix is added, so an object is skipped only if
            // it already carries a registered full name.
            if (posMap.TryGetValue(obj.name, out pos))
            {
                return;
            }
            // Example: an object named "qibing", registered while two objects are already tracked,
            // becomes "qibing2".
            obj.name = obj.name + m_selfs.Count; // 重命名下  保证每个都是不同的
            m_selfs.Add(obj);
            posMap.Add(obj.name, obj.transform.position + new Vector3(0, 0.8f, 0));

        }

        /// <summary>
        /// Set only while DoUpdate runs.
        /// </summary>
        private bool isUpdating = false;
        public void DoUpdate()
        {
            //代表正在更新
            if (isUpdating)
            {
                return;
            }
            isUpdating = true;
            // Checks tracked objects in order and handles at most one per call, because
            // DoUpdateAllMask already redraws for every object.
            for (int i = 0; i < m_selfs.Count; i++)
            {
                // Uses the same 0.8 lift as posMap, so current and recorded positions compare like
                // with like.
                Vector3 curr = m_selfs[i].transform.position + new Vector3(0, 0.8f, 0);
                Vector3 cp = curr - _camera.transform.position;
                // Objects 64 or more units across or 32 or more up or down from the camera are
                // skipped, and their recorded positions stay as they were.
                if (Mathf.Abs(cp.x) >=64 || Mathf.Abs(cp.y) >= 32)
                {
                    continue ;
                }
                Vector3 target = posMap[m_selfs[i].name];
                // Redraws after a move of at least 3.2 across or 1.6 up or down, e.g. x going from
                // 10.0 to 13.3; smaller moves add up until they pass the threshold, since the
                // recorded position stays put.
                if (Mathf.Abs(curr.x - target.x)>=3.2f || Mathf.Abs(curr.y - target.y) >= 1.6f)
                {
               
                    posMap[m_selfs[i].name] = curr;
                    DoUpdateAllMask(i);
                    break;
                }
            }
            isUpdating = false;
        }
       

        public void DoUpdateAllMask(int index)
        {
            //做个判断
            if(m_selfs.Count > index)
            {
                // The order matters. The window must be set before the reset, the reset must come
                // before the per-object clearing, and the redraw comes last so it sees the final
                // flags.
                GetCamaraView();
                //先恢复成0
                DoResetMaskState();
                for (int k = 0; k < m_selfs.Count; k++)
                {
                    DoUpdateMask(m_selfs[k]);
                }
                DoShowOrHideMask();
            }
        }

        //更新遮罩
        public bool DoUpdateMask(GameObject obj)
        {
            // Takes the object's cell after the same (-0.8, -0.4) shift, then undoes the swap and
            // negation used for MapTile cells: cell (-5, -3) gives column 3, row 5.
            Vector3Int current = DoWorld2Tile(obj.transform.position- new Vector3(0.8f, 0.4f));
            int x0 = Mathf.Abs(current.y);
            int y0 = Mathf.Abs(current.x);
            // An object outside the window (both edges inclusive) clears nothing and returns true;
            // false means cells were cleared.
            if (_leftRange.x > x0 || _rightRange.x < x0)
            {
                return true;
            }
            if (_leftRange.y > y0 || _rightRange.y < y0)
            {
                return true;
            }
            int x = 0;
            int y = 0;
            // Scans a 5 × 5 block and keeps a diamond. With even x0, the centre column spans rows
            // -2..+2, columns one away span -2..+1 and columns two away span -1..+1, 19 cells in
            // all. With odd x0, the one-away columns span -1..+2 instead.
            int section = 2;
            int offset = 0;
            for (int i = 0; i <= section * 2; i++)
            {
                for (int j = 0; j <= section * 2; j++)
                {
                    x = x0 + i - section;
                    y = y0 + j - section;
                    // Candidates off the map edge are dropped, so objects near an edge clear fewer
                    // cells.
                    if (x >= 0 && y >= 0 && x < tileMapWidth && y < tileMapHeight)
                    {
                       
                        if (x0 % 2 == 0)
                        {
                            offset = Mathf.Abs(x - x0);
                            if (y- y0 < 0)
                            {
                                if (Mathf.Abs(y - y0) > section - offset / 2)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (Mathf.Abs(y - y0) > section - offset / 2 - offset%2)
                                {
                                    continue;
                                }
                            }
                    
                        }
                        else
                        {
                       
                             offset = Mathf.Abs(x - x0);
                            if (y - y0 < 0)
                            {
                                if (Mathf.Abs(y - y0) > section - offset / 2 - offset % 2)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (Mathf.Abs(y - y0) > section - offset / 2)
                                {
                                    continue;
                                }
                            }
                         
                        }
                        // Cleared cells can lie just outside the camera window, while the redraw
                        // covers only the window.
                        int index = DoTile2Index(x, y);
                        m_showTileMap[index].isShowMask = false;
                    }
                }
            }
            return false;
          

        }

        public void DoShowOrHideMask()
        {
            // The upper bounds are exclusive, so with _rightRange = _leftRange + 59 this redraws
            // 59 × 59 = 3481 cells.
            for (int i = _leftRange.x; i < _rightRange.x; i++)
            {
                for (int j = _leftRange.y; j < _rightRange.y; j++)
                {
                    int index = DoTile2Index(i, j);
                    m_showTileMap[index].DoShowOrHideMask();
                }
            }
        }

        public void DoResetMaskState()
        {
            // Uses the same exclusive bounds as DoShowOrHideMask and marks those 3481 cells masked
            // again.
            for (int i = _leftRange.x; i < _rightRange.x; i++)
            {
                for (int j = _leftRange.y; j < _rightRange.y; j++)
                {
                    int index = DoTile2Index(i, j);
                    m_showTileMap[index].isShowMask = true;
                }
            }
        }


        public void GetCamaraView()
        {
            Vector3 centerV3 = _camera.transform.position;
            centerV3.z = 0;

            Vector3Int v3i = DoWorld2Tile(centerV3);

            // The camera's cell is turned into column and row the same way as in DoUpdateMask.
            int x = Mathf.Abs(v3i.y);
            int y = Mathf.Abs(v3i.x);
            // A 60-cell window around the camera, clamped to 0 near the low edge and to width-60
            // near the far edge.
            _leftRange.x = x - 30 > 0 && x + 30 < tileMapWidth ? x - 30 : (x + 30 >= tileMapWidth ? tileMapWidth - 60 : 0);
            // Rows follow the same rule as columns. For columns: 10 gives 0..59, 700 gives
            // 670..729 and 1490 gives 1440..1499; exactly 30 also gives 0, because x - 30 must be
            // strictly positive.
            _leftRange.y = y - 30 > 0 && y + 30 < tileMapHeight ? y - 30 : (y + 30 >= tileMapHeight ? tileMapHeight - 60 : 0);
            // _rightRange is an inclusive corner for DoUpdateMask's check but an exclusive bound
            // for the redraw and reset loops.
            _rightRange.x = _leftRange.x + 59;
            _rightRange.y = _leftRange.y + 59;
        }
        

        //设置相机位置
        public void DoMoveToPos(Vector3 to)
        {
            _to = to;
        }
        private Vector3 _to;
        
        public Vector3 _offset;
        /// <summary>
        /// Lower corner of the camera window in (column, row) terms, set by GetCamaraView.
        /// </summary>
        private Vector3Int _leftRange;
        private Vector3Int _rightRange;

        // 获取坐标位置 在菱形坐标中的XY  世界坐标是XY颠倒的
        public int GetMapTileIndexByTilePos(Vector3Int v3i)
        {
            // Undoes the cell swap and negation, e.g. cell (-5, -3) → column 3, row 5 → index 5 ×
            // 1500 + 3 = 7503.
            return DoTile2Index(Mathf.Abs(v3i.y), Mathf.Abs(v3i.x));
        }

        public void DoRegister()
        {
            // Finds the scene objects by name; MapTile binding and every world-to-cell conversion
            // depend on these being set.
            _camera = GameObject.Find("Main Camera").GetComponent<Camera>();
            _tileGrid = GameObject.Find("Grid").GetComponent<Grid>();
            _maskGrid = GameObject.Find("MaskTileGrid").GetComponent<Tilemap>();
        
        }
        public void DoOutPutLog(string condition, string stackTrace)
        {
        }

        public void DoSetSelectTilePos(Vector3 pos)
        {
          
        }




        public static void DoIndex2Tile(int idx, out int tx, out int ty)
        {

            // Rows are tileMapWidth long.
            tx = idx % tileMapWidth ;
            // Example: index 3001 with width 1500 gives tx 1 and ty 2.
            ty = idx / tileMapWidth ;
        }

        public static int DoTile2Index(int tx, int ty)
        {
           // Row-major: index = ty × tileMapWidth + tx.
           return (ty * tileMapWidth) + tx;
        }

        //世界坐标到图层 
        public Vector3Int DoWorld2Tile(Vector3 v3)
        {
            // The % test is also true for odd negative rows, since C# returns -1 there; such
            // points are moved by (1.6, 0.8) and looked up again.
            Vector3Int v3i = _tileGrid.WorldToCell(v3);
            if (v3i.y % 2 != 0)
            {
                v3.x += 1.6f;
                v3.y += 0.8f;
                v3i = _tileGrid.WorldToCell(v3);
            }
            return v3i;
        }

        //图层坐标到世界  放优化
        public Vector3 DoTile2World(Vector3Int v3i)
        {
            
            // Starts from the cell's local-space position. offset is zero, so odd rows shift by
            // (-0.8, -0.4) and then every result rises 0.8, e.g. local (2, 1) in an odd row
            // becomes (1.2, 1.4).
            Vector3 v3 = _tileGrid.CellToLocal(v3i);
            Vector3 offset = Vector3.zero;
            if (v3i.y % 2 != 0)
            {
                v3.x += offset.x - 0.8f;
                v3.y += offset.y - 0.4f;
            }
            v3.y += 0.8f;
            return v3;
        }

        public Vector3 DoWorldOffset(Vector3 v3)
        {
            // Applies the odd-row (-0.8, -0.4) shift to the point itself without snapping it to
            // the cell.
            Vector3Int v3Int = _tileGrid.WorldToCell(v3);
            if (v3Int.y % 2 != 0)
            {
                v3.x += 0 - 0.8f;
                v3.y += 0 - 0.4f;
            }
            return v3;
        }

        /// <summary>
        /// Shown for cells whose isShowMask is true; testMaskTile1 is shown otherwise.
        /// </summary>
        public Tile testMaskTile;
        public Tile testMaskTile1;
    }
}
