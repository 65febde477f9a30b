/*
 * Manages the map's rendering layers, camera-driven tile visibility, path overlays and export
 * drawing as one scene component. Awake builds the quadtree over the map extent and the shared
 * meshes, and Start opens a binary reader over MapData and preloads assets. UpdateCamera
 * recomputes the visible world rectangle and feeds it to the quadtree; when the camera has moved
 * enough, or a refresh is forced, it calls OnCameraChanged. That method diffs the visible tile IDs
 * against the previous set, raises UpdateNewTiles and ViewPortChanged, and pushes per-tile
 * resources to layers that have dynamicProjs. Render draws the reference quad, each visible layer
 * and the paths through command buffers, in list order kept by FixIndex.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

namespace DRAVIREX {
    public class MapLayerManager : MonoSingleton<MapLayerManager>
    {
        /// <summary>
        /// Returns the same rect as ScreenArea; it holds the rect last computed by UpdateCamera and
        /// is empty before the first call.
        /// </summary>
        public Rect ScreenAreaSize { get { return screenarea; } }

        /// <summary>
        /// Visible tile IDs from the latest OnCameraChanged; null until that method first runs.
        /// </summary>
        List<int> tiles;
        Rect screenarea;

        public Rect ScreenArea
        {
            get
            {
                return screenarea;
            }
        }
        /// <summary>
        /// Counts how many half-tile widths fit across the visible rect, rounded up. For example, a
        /// width of 10 with a half-tile width of 1.6 gives ceil(6.25) = 7.
        /// </summary>
        public int ScreenTileSize
        {
            get { return Mathf.CeilToInt(screenarea.width / MapPositionHelper.HalfTileSize.x); }
        }

        /// <summary>
        /// Returns the live list rather than a copy, and oldTiles refers to the same list, so a
        /// caller that changes it also changes the next diff.
        /// </summary>
        public List<int> VisibleTiles { get { return tiles; } }
        /// <summary>
        /// Copies the IDs that left view in the last OnCameraChanged, in hash-set order.
        /// </summary>
        public int[] DisappearTiles { get { return disappear?.ToArray(); } }

        public Camera MainCamera;
        
        /// <summary>
        /// Tile type tables for each layer, chosen by layer name in GetDynamicProjs.
        /// </summary>
        public TextAsset ResourceDynamicProjs;
        public TextAsset ColorDynamicProjs;
        public TextAsset GroundDynamicProjs;
        public TextAsset huafenDynamicProjs;
        public TextAsset JunDynamicProjs;
        public TextAsset LandBaseDynamicProjs;
        public TextAsset RiverBaseDynamicProjs;
        public TextAsset ShadowDynamicProjs;
        public TextAsset TerrainDynamicProjs;
        public TextAsset WireDynamicProjs;
        public TextAsset ZhouDynamicProjs;
        public TextAsset MapData;
        /// <summary>
        /// The stream and reader are created in Start only when MapData is assigned; otherwise they
        /// stay null.
        /// </summary>
        public MemoryStream mapDataStream;
        public  BinaryReader mapDataReader;
        void Awake()
        {
            var wid = MapPositionHelper.MapSize.x;
            var hei = MapPositionHelper.MapSize.y;
            // The quadtree rect is scaled by 3.2 and padded by 50. For example, wid 100 and hei 50
            // give x -160, y -160, width 370 and height 210.
            var quadRect = new Rect(
                    -wid / 2f * 3.2f, 
                    -hei * 3.2f,
                    wid * 3.2f + 50f, 
                    hei * 3.2f + 50f);
            QuadtreeMap.Instance.CreateTree(quadRect, 7);
            QuadtreeMap.Instance.Update(new Rect(0,1000,1,1));
            cankao = new UnityEngine.Mesh();
            // A default Bounds is a zero-size box at the origin, so Encapsulate keeps (0,0,0)
            // inside along with the four corner tile positions.
            var bounds = new Bounds();
            bounds.Encapsulate(MapPositionHelper.CaulculateTilePos(new Vector2Int(0, 0)));
            bounds.Encapsulate(MapPositionHelper.CaulculateTilePos(new Vector2Int(0, MapPositionHelper.MapSize.y)));
            bounds.Encapsulate(MapPositionHelper.CaulculateTilePos(new Vector2Int(MapPositionHelper.MapSize.x, 0)));
            bounds.Encapsulate(MapPositionHelper.CaulculateTilePos(new Vector2Int(MapPositionHelper.MapSize.x, MapPositionHelper.MapSize.y)));
            // The vertex order min, top-left, bottom-right, max matches the UVs zero, up, right,
            // one, so the texture stretches over the whole bounds, and triangles 0,1,2 and 2,1,3
            // cover the quad.
            var verts = new Vector3[] {
                bounds.min,
                new Vector3(bounds.min.x, bounds.max.y),
                new Vector3(bounds.max.x, bounds.min.y),
                bounds.max
            };
            var uvs = new Vector2[] {
                Vector2.zero,
                Vector2.up,
                Vector2.right,
                Vector2.one
            };
            var tris = new int[] {
                0,1,2,2,1,3
            };
            cankao.vertices = verts;
            cankao.uv = uvs;
            cankao.triangles = tris;
            exportMesh = new UnityEngine.Mesh();
            // Diamond with left, bottom, top and right points, 3.2 wide and 1.6 tall;
            // GetExportMesh clones it and exportTris is reused for the point meshes.
            var exportVerts = new Vector3[]
            {
                new Vector3(-1.6f, 0),
                new Vector3(0, -0.8f),
                new Vector3(0, 0.8f),
                new Vector3(1.6f, 0),
            };
            var exportTris = new int[]
            {
                0,2,1,1,2,3
            };
            exportMesh.vertices = exportVerts;
            exportMesh.triangles = exportTris;
            // A 0.2 square used for path points; the white and red copies differ only in vertex
            // colors.
            var vertexPoints = new Vector3[]
            {
                new Vector3(-0.1f, -0.1f, 0),
                new Vector3(-0.1f, 0.1f, 0),
                new Vector3(0.1f, -0.1f, 0),
                new Vector3(0.1f, 0.1f, 0)
            };
            PointMesh = new UnityEngine.Mesh();
            PointMeshRed = new UnityEngine.Mesh();
            PointMesh.vertices = vertexPoints;
            PointMeshRed.vertices = vertexPoints;
            PointMesh.triangles = exportTris;
            PointMeshRed.triangles = exportTris;
            PointMesh.colors = new Color[] { Color.white, Color.white, Color.white, Color.white };
            PointMeshRed.colors = new Color[] { Color.red, Color.red, Color.red, Color.red };
        }

        private void Start()
        {
            // Asset preloading is also skipped when no MapData is assigned.
            if (MapData != null)
            {
                byte[] mapData = MapData.bytes;
                mapDataStream = new MemoryStream(mapData);
                mapDataReader = new BinaryReader(mapDataStream);
                GameScene.SceneManager.Instance.PreloadAssets();
            }
        }

        /// <summary>
        /// The new layer's Index equals the count before adding, so it goes last. A tile table is
        /// attached only when the name matches a case in GetDynamicProjs exactly, whereas GetLayer
        /// ignores case.
        /// </summary>
        public MapLayer AddLayer(string _name, MapLayer.LayerType _type)
        {
            var newLayer = MapLayer.CreateNewLayer(_name, _type);
            newLayer.Index = layers.Count;
            var dyp =  GetDynamicProjs(_name);
            if (dyp != null)
            {
                newLayer.dynamicProjs =dyp;
            }
                
            layers.Add(newLayer);
            return newLayer;
        }

        /// <summary>
        /// Maps a layer name to the bytes of its assigned TextAsset with a case-sensitive match;
        /// any other name returns null.
        /// </summary>
        public byte[] GetDynamicProjs(string name)
        {
            switch (name)
            {
                case "Color": return ColorDynamicProjs.bytes;
                case "Ground_Ghange": return GroundDynamicProjs.bytes;
                case "huafen": return huafenDynamicProjs.bytes;
                case "Jun": return JunDynamicProjs.bytes;
                case "LandBase": return LandBaseDynamicProjs.bytes;
                case "Resource": return ResourceDynamicProjs.bytes;
                case "RiverBase": return RiverBaseDynamicProjs.bytes;
                case "Shadow": return ShadowDynamicProjs.bytes;
                case "Terrain": return TerrainDynamicProjs.bytes;
                case "Wire": return WireDynamicProjs.bytes;
                case "Zhou": return ZhouDynamicProjs.bytes;
            }

            return null;
        }

        /// <summary>
        /// Linear scan returning the first layer whose name matches, ignoring case under the
        /// invariant culture, or null if none does.
        /// </summary>
        public MapLayer GetLayer(string _name)
        {
            foreach (var layer in layers)
            {
                if (string.Compare(layer.Name, _name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    return layer;
            }
            return null;
        }
        public int GetLayerNum()
        {
            return layers.Count;
        }
        /// <summary>
        /// Out-of-range ids return null instead of throwing.
        /// </summary>
        public MapLayer GetLayer(int id)
        {
            if (id < 0 || id >= layers.Count) return null;

            return layers[id];
        }
        /// <summary>
        /// After removal FixIndex renumbers the rest. For example, indices 0,1,2 with 1 removed
        /// become 0,2 and then 0,1.
        /// </summary>
        public void RemoveLayer(MapLayer layer)
        {
            layers.Remove(layer);
            layer.Destroy();
            FixIndex();
        }
        public void FixIndex()
        {
            // Orders the list by existing Index, with Math.Sign reducing the difference to -1, 0
            // or 1. List.Sort is not stable, so layers with equal Index may swap.
            layers.Sort((a, b) => {
                return Math.Sign(a.Index - b.Index);
            });
            for (var i = 0; i < layers.Count; ++i)
                layers[i].Index = i;
        }
        /// <summary>
        /// Layers currently marked static are ignored. The table is allocated as MapSize.x times
        /// MapSize.y zeros before the id range check, so even a rejected id leaves the layer with a
        /// table, and OnCameraChanged then treats the layer as dynamic.
        /// </summary>
        public void SetDynamicObject(string layerName, int id, byte type)
        {
            var layer = GetLayer(layerName);
            if (layer == null) return;
            if (layer.Renderer.IsStaticLayer) return;
            if (layer.dynamicProjs == null)
                layer.dynamicProjs = new byte[MapPositionHelper.MapSize.x * MapPositionHelper.MapSize.y];
            if (id < 0 || id >= MapPositionHelper.MapSize.x * MapPositionHelper.MapSize.y) return;
            layer.dynamicProjs[id] = type;
        }



        /// <summary>
        /// Reused by each OnCameraChanged: disappear holds tiles that left view, and oldTiles holds
        /// the previous visible list.
        /// </summary>
        private HashSet<int> disappear = new HashSet<int>();
        private List<int> oldTiles = new List<int>();
        
        private List<MapLayer> layers = new List<MapLayer>();
        private List<MapPathPoints> pathList = new List<MapPathPoints>();
        public bool Visible = true;
        /// <summary>
        /// Clones the pathLineRenderer template under this object when one is assigned, shares the
        /// point meshes, and registers the path so Render draws it.
        /// </summary>
        public MapPathPoints NewPath()
        {
            var path = new MapPathPoints();
            if (pathLineRenderer)
            {
                path.lineRenderer = GameObject.Instantiate(pathLineRenderer.gameObject, base.transform).GetComponent<LineRenderer>();
                path.lineRenderer.gameObject.SetActive(true);
            }
            path.PointMesh = this.PointMesh;
            path.PointMeshRed = this.PointMeshRed;
            pathList.Add(path);
            return path;
        }

        /// <summary>
        /// Destroys the path's line renderer object, then unregisters the path.
        /// </summary>
        public void RemovePath(MapPathPoints path)
        {
            GameObject.Destroy(path.lineRenderer.gameObject);
            pathList.Remove(path);
        }

        /// <summary>
        /// Returns a snapshot array, so adding or removing paths later does not affect it.
        /// </summary>
        public MapPathPoints[] PathList { get { return pathList.ToArray(); } }

        /// <summary>
        /// 2·tan(fov/2)·|z| is the view height at the z = 0 plane. For example, fov 60 at z -10
        /// gives about 11.55, and aspect 16:9 gives a width of about 20.5. Both are then scaled by
        /// 1.2 and centred on the world point under the screen centre.
        /// </summary>
        public void UpdateCamera(bool forceUpdate = false)
        {
            var distance = Mathf.Abs(MainCamera.transform.position.z);
            var height = Mathf.Tan(MainCamera.fieldOfView * Mathf.Deg2Rad / 2) * 2 * distance;
            var width = height * MainCamera.aspect;
            screenarea = new Rect(0, 0, width * 1.2f, height * 1.2f);
            screenarea.center = MapPositionHelper.ScreenPosToWorldPos(new Vector2(Screen.width / 2f, Screen.height / 2f), new Vector2(Screen.width, Screen.height));
            QuadtreeMap.Instance.Update(screenarea);
            var mapPos = MapPositionHelper.SelectMapPosHalfUp(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
            // Refreshes only when forced or when the camera is more than 0.25 from the last stored
            // centre.
            if (forceUpdate || Vector3.Distance(lastCenter, MainCamera.transform.position) > 0.25f)
            {
                cameraChanged = true;
                OnCameraChanged();
            }
            lastZ = MainCamera.transform.position.z;
            lastCenter = MainCamera.transform.position;
        }
        bool cameraChanged = false;
        float lastZ = 0;
        Vector2 lastCenter = new Vector2(0, 0);
        /// <summary>
        /// Each frame updates the renderers of visible layers; tile visibility changes only through
        /// UpdateCamera or OnCameraChanged.
        /// </summary>
        void Update()
        {
            if (!MainCamera) return;
            foreach (var layer in layers)
            {
                if (layer.Visible)
                {
                    layer.Renderer.Update();
                }
            }
        }

        public void OnCameraChanged()
        {
            var mapPos = MapPositionHelper.SelectMapPosHalfUp(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
            // The tile range passed in is based on 1.5 times the visible width, divided by the
            // half-tile width and rounded up.
            tiles = MapPositionHelper.GetScreenTileIDs(mapPos, Mathf.CeilToInt((screenarea.width * 1.5f) / MapPositionHelper.HalfTileSize.x));

            disappear.Clear();
            var newTileIDs = new List<int>();


            // Diffs the old and new lists. For example, old {1,2,3} and new {2,3,4} give
            // newTileIDs [4] and disappear {1}. After ResetTiles empties oldTiles, every visible
            // tile counts as new.
            foreach (var id in oldTiles)
            {
                disappear.Add(id);
            }
            foreach (var id in tiles)
            {
                if (!disappear.Contains(id))
                {
                    newTileIDs.Add(id);
                }
            }
            foreach (var id in tiles)
            {
                disappear.Remove(id);
            }

            oldTiles = tiles;
            foreach (var id in newTileIDs)
            {
                // Raised once for each newly visible tile, before ViewPortChanged.
                UpdateNewTiles?.Invoke(id);
            }
            ViewPortChanged?.Invoke(disappear, tiles);
            foreach (var layer in layers)
            {
                if (!layer.Visible) continue;
                // A layer with a tile table is marked dynamic and one without is marked static,
                // which also makes SetDynamicObject ignore it.
                if (layer.dynamicProjs != null)
                {
                    layer.Renderer.IsStaticLayer = false;
                    var resList = new List<MapLayerResources>();
                    var newPosList = new List<int>();
                    var removePosList = new List<int>();
                    // Removals start with the tiles that left view, plus visible tiles whose type
                    // names a resource that GetRes does not return. Tiles whose type gives an
                    // empty name are neither added nor removed. Every visible tile ID must index
                    // into dynamicProjs.
                    removePosList.AddRange(disappear);

                    foreach (var tileId in tiles)
                    {
                        var rtype = layer.dynamicProjs[tileId];
                        var name = layer.GetResProj(rtype);
                        if (!string.IsNullOrEmpty(name))
                        {
                            var res = layer.GetRes(name);
                            if (res != null)
                            {
                                newPosList.Add(tileId);
                                resList.Add(res);
                            }
                            else
                            {
                                removePosList.Add(tileId);
                            }
                        }
                    }

                    layer.Renderer.UpdateDynamicElements(removePosList.ToArray(), newPosList.ToArray(), resList.ToArray());
                }
                else
                {
                    layer.Renderer.IsStaticLayer = true;
                }
            }
            cameraChanged = false;
        }

        /// <summary>
        /// Called with the layer name and that layer's command buffer, just before and just after
        /// layer.Render writes into it.
        /// </summary>
        public Action<string, CommandBuffer> BeforeLayerRenderCallback;
        public Action<string, CommandBuffer> AfterLayerRenderCallback;


        public Action<HashSet<int>, List<int>> ViewPortChanged;

        /// <summary>
        /// 这里注册的函数禁止再调用一个UpdateNewTiles 会死循环
        /// </summary>
        public static Action<int, int> SetGridInfo;
        public static Action<int> UpdateNewTiles;

        /// <summary>
        /// Does nothing if grid info already exists for the key; otherwise passes the key and the
        /// scene's resource ID to SetGridInfo.
        /// </summary>
        public void InitGridInfo(int key)
        {
            GameScene.GridInfo gridInfo;
            GameScene.UnitManager.GetGridInfo(key, out gridInfo);
            if (gridInfo != null) return;

            var terrainType = GameScene.SceneManager.Instance.GetResID(key);
            SetGridInfo?.Invoke(key, terrainType);
        }

        /// <summary>
        /// Draws nothing while Visible is false or MainCamera is unset. The reference quad is drawn
        /// first, only when its material has a texture. Each visible layer gets its own named
        /// buffer, executed and released at once. Paths share one buffer, drawn only when a
        /// template is assigned.
        /// </summary>
        public void Render(ScriptableRenderContext context)
        {
            if (!Visible) return;
            if (MainCamera)
            {
                if(cankeMat && cankeMat.mainTexture)
                {
                    var camb = new CommandBuffer();
                    camb.DrawMesh(cankao, Matrix4x4.identity, cankeMat);
                    context.ExecuteCommandBuffer(camb);
                    camb.Release();
                }
                foreach (var layer in layers)
                {
                    if (layer.Visible)
                    {
                        var buf = new CommandBuffer();
                        buf.name = layer.Name;
                        BeforeLayerRenderCallback?.Invoke(layer.Name, buf);
                        layer.Render(buf);
                        AfterLayerRenderCallback?.Invoke(layer.Name, buf);
                        context.ExecuteCommandBuffer(buf);
                        buf.Release();
                    }
                }

                if (pathLineRenderer)
                {
                    var buf = new CommandBuffer();
                    buf.name = "<PathPoints>";
                    foreach (var p in pathList)
                    {
                        p.RenderPath(screenarea, buf);
                    }
                    context.ExecuteCommandBuffer(buf);
                    buf.Release();
                }
            }
        }
        public LineRenderer pathLineRenderer;
        Mesh cankao = null;
        public Material cankeMat;
        /// <summary>
        /// Empties the previous tile list so that the next OnCameraChanged reports every visible
        /// tile as new.
        /// </summary>
        public void ResetTiles()
        {
            oldTiles.Clear();
        }

        public Material exportMaterial;
        Mesh exportMesh;
        Mesh PointMesh;
        Mesh PointMeshRed;
        /// <summary>
        /// Caches one coloured copy of the export diamond per Color, with all four vertex colors
        /// set to it.
        /// </summary>
        Dictionary<Color, Mesh> exportMeshes = new Dictionary<Color, Mesh>();
        private Mesh GetExportMesh(Color color)
        {
            Mesh mesh;
            if (!exportMeshes.TryGetValue(color, out mesh))
            {
                mesh = UnityEngine.Object.Instantiate(exportMesh);
                mesh.colors = new Color[] { color, color, color, color };
                exportMeshes[color] = mesh;
            }
            return mesh;
        }
        /// <summary>
        /// Scans the whole table in row-major order, mapping index i to (i % MapSize.x, i /
        /// MapSize.x). For example, with x 200, i 450 gives (50, 2). Matrices are drawn in batches
        /// of 1000, below Unity's 1023 instancing limit, and the final call flushes the remainder
        /// using the count passed in.
        /// </summary>
        public void DrawExportMap(string type, Color color, MapLayer layer, CommandBuffer buf)
        {
            if (layer.dynamicProjs == null) return;
            var mesh = GetExportMesh(color);
            var matrixes = new Matrix4x4[1000];
            var matindex = 0;
            for (int i = 0; i < layer.dynamicProjs.Length; ++i)
            {
                var nowType = layer.dynamicProjs[i];
                var nowTypeName = layer.GetResProjDataName(nowType);
                if (nowTypeName != type) continue;
                var pos = new Vector2Int(i % MapPositionHelper.MapSize.x, (i / MapPositionHelper.MapSize.x));
                var mat = Matrix4x4.Translate(MapPositionHelper.CaulculateTilePos(pos));
                matrixes[matindex++] = mat;
                if (matindex >= 1000)
                {
                    buf.DrawMeshInstanced(mesh, 0, exportMaterial, 0, matrixes, matindex);
                    matindex = 0;
                }

            }
            buf.DrawMeshInstanced(mesh, 0, exportMaterial, 0, matrixes, matindex);
        }

        /// <summary>
        /// A tile is drawn only when the mask layer's type name at the same index equals maskType
        /// and this layer's equals type. The mask table is indexed by this layer's positions, so it
        /// must be at least as long.
        /// </summary>
        public void DrawExportMapMaskLayer(string type, Color color, MapLayer layer, MapLayer maskLayer, string maskType, CommandBuffer buf)
        {
            if (layer.dynamicProjs == null) return;
            var mesh = GetExportMesh(color);
            var matrixes = new Matrix4x4[1000];
            var matindex = 0;
            for (int i = 0; i < layer.dynamicProjs.Length; ++i)
            {
                var nowType = layer.dynamicProjs[i];
                var maskTypename = maskLayer.GetResProjDataName(maskLayer.dynamicProjs[i]);
                if (maskTypename != maskType) continue;
                var nowTypeName = layer.GetResProjDataName(nowType);
                if (nowTypeName != type) continue;
                var pos = new Vector2Int(i % MapPositionHelper.MapSize.x, (i / MapPositionHelper.MapSize.x));
                var mat = Matrix4x4.Translate(MapPositionHelper.CaulculateTilePos(pos));
                matrixes[matindex++] = mat;
                if (matindex >= 1000)
                {
                    buf.DrawMeshInstanced(mesh, 0, exportMaterial, 0, matrixes, matindex);
                    matindex = 0;
                }

            }
            buf.DrawMeshInstanced(mesh, 0, exportMaterial, 0, matrixes, matindex);
        }
    }
}
