/*
 * Runs the map scene as a singleton. LoadMap streams the binary map data through a coroutine; when
 * progress reaches the total it initialises units, loads the tile marker template and calls
 * LoadFinish. LoadFinish builds the game camera, fetches the named map layers and hooks a callback
 * that draws selection markers into the Army layer's command buffer. Grid and army selection,
 * camera moves, timed effects and per-cell layer queries all share state kept here. That state is
 * the cached effect objects, whose AssetRequests DestroyMap unloads, plus the camera target
 * position and the BackResTypes copy taken in Start.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Proto;
using UnityEngine;
using DRAVIREX;
using libx;
using Map;
using TimeUtils;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

namespace GameScene
{
    public class SceneManager : MonoSingleton<SceneManager>
    {
        /// <summary>
        /// Invoked once per frame from Update; OnStart is invoked once at the end of Start.
        /// </summary>
        public Action OnUpdate;
        public Action OnStart;
        /// <summary>
        /// Called with true when PlayerCameraChangeEffect plays the long-distance transition and
        /// with false for short moves; endChangeCamera receives false after the short 0.2 s wait
        /// and true only from OnCloundEffectEnd.
        /// </summary>
        public Action<bool> startChangeCamera;
        public Action<bool> endChangeCamera;
        public Action<int, int> OnCameraMove;

        /// <summary>
        /// Null until LoadFinish creates the camera, so the camera methods that use it without a
        /// check must wait until isLoaded is true.
        /// </summary>
        public Camera MainCamera;

        /// <summary>
        /// Set by LoadSprites to an inactive instance; GetSelectedRender clones it under the same
        /// parent to fill the marker pool.
        /// </summary>
        public GameObject selectedTile;

        public GameObject selectMatou;

        /// <summary>
        /// Caches indexed by map colour 0..11, filled lazily by LoadSolidLine and LoadDotLine;
        /// entries are components of the prefab asset itself, since those loaders pass instancate
        /// false.
        /// </summary>
        public SpriteRenderer[] solidLine = new SpriteRenderer[12];
        public SpriteRenderer[] dottedLine = new SpriteRenderer[12];

        public GameObject capTip;
        public GameObject zhansheng;
        public GameObject zhanbai;
        public GameObject zhanping;
        public GameObject zhanling;
        public GameObject zhancha;

        /// <summary>
        /// Lazily created highlight instances for LoadSelectedArmy indices 0..2.
        /// </summary>
        public GameObject[] selectedArmy = new GameObject[3];

        /// <summary>
        /// Four lazily created frame instances; index 3 uses the same prefab path as index 0 but
        /// gets its own instance.
        /// </summary>
        public GameObject[] selectedCity = new GameObject[4];

        /// <summary>
        /// Renderers the Army-layer callback draws whenever their GameObject is active; holds
        /// pooled tile markers, the city frames and the template renderer added by LoadSprites.
        /// </summary>
        private List<Renderer> selectMark = new List<Renderer>();
        /// <summary>
        /// Every request made by LoadEffect, including ones whose asset failed to load, so
        /// DestroyMap can unload them all.
        /// </summary>
        private List<AssetRequest> selectedReqs = new List<AssetRequest>();

        public List<AnimeArmyRender> animeArmies = new List<AnimeArmyRender>();

        private AssetRequest lineSpriteReq;
        private AssetRequest lineSpriteReq2;
        private GameObject changeCameraEffect;
        /// <summary>
        /// Created on first use in GetSelectedRender; ClearSelectGrid returns markers to it only
        /// once it exists.
        /// </summary>
        private Pool<Renderer> GridEffectRender;
        private Vector2Int[] current_full_path;
        /// <summary>
        /// Created once in ShowZhengCha and advanced every frame by Update with the server clock.
        /// </summary>
        private ZhengChaAnime zhenChaAnime;
        /// <summary>
        /// All eight layer properties stay null until LoadFinish assigns them.
        /// </summary>
        public MapLayer ResourceLayer { get; protected set; }
        public MapLayer ZhouLayer { get; protected set; }
        public MapLayer JunLayer { get; protected set; }
        public MapLayer TerrainLayer { get; protected set; }
        public MapLayer RoadPointLayer { get; protected set; }
        public MapLayer ColorLayer { get; protected set; }
        public MapLayer ShadowLayer { get; protected set; }
        public MapLayer ArmyLayer { get; protected set; }

        /// <summary>
        /// Cache for LoadSkyEffects; PlayEffect can return the same instance for two rolls.
        /// </summary>
        private GameObject[] skyEffects = new GameObject[3];

        /// <summary>
        /// Goes through the singleton instance, so it shares the solidLine cache; idx must be 0..11
        /// or the array lookup throws.
        /// </summary>
        public static SpriteRenderer GetSolidLine(int idx)
        {
            return Instance.LoadSolidLine(idx);
        }

        /// <summary>
        /// Copy of the resource layer's bytes as loaded, one per cell, indexed y * MapSize.x + x;
        /// used to restore and query original resource types.
        /// </summary>
        private byte[] BackResTypes;
        /// <summary>
        /// Key from GridInfoMethods.SGetKey of the selected cell, reset to 0 whenever the selection
        /// is cleared.
        /// </summary>
        private int curSelectGrid = 0;
        private ulong curSelectArmyKey = 0;
        /// <summary>
        /// Set only while the selected army is moving, see DrawMarchDotLine; ResetCameraFlowUnit
        /// clears it without dropping the selection.
        /// </summary>
        private ulong curFlowArmyKey = 0;
        private SpriteRenderer selectArmyEffect;
        private DottedLineObject selectDotLine;
        /// <summary>
        /// True only when SelectArmy was asked to focus and the army belongs to the main player.
        /// </summary>
        private bool isFocuseSelectArmy = false;

        /// <summary>
        /// Last position passed to SetCameraPosition, recorded even when the camera is not moved;
        /// PlayerCameraChangeEffect measures jump distance from it.
        /// </summary>
        public Vector3 targetCamreaPos;
        /// <summary>
        /// Needs both the focus flag and a matching key; ResetSelectArmy leaves the flag set, but
        /// clearing the key to 0 makes this false for any real army.
        /// </summary>
        public bool IsFocuseArmy(ulong key)
        {
            return isFocuseSelectArmy && key == curSelectArmyKey;
        }

        /// <summary>
        /// Compares only keys, so an argument of 0 matches whenever no army is being followed.
        /// </summary>
        public bool IsFlowArmy(ulong key)
        {
            return key == curFlowArmyKey;
        }

        public ulong CurrentSelectArmy => curSelectArmyKey;

        //清空选中军队
        public void ResetSelectArmy()
        {
            // Hides the highlight but keeps it cached in selectedArmy for reuse, then destroys the
            // march line so the next selection draws a new one.
            curSelectArmyKey = 0;
            curFlowArmyKey = 0;
            if (selectArmyEffect)
                selectArmyEffect.gameObject.SetActive(false);
            selectArmyEffect = null;
            selectDotLine?.Destroy();
            selectDotLine = null;
        }

        /// <summary>
        /// Stops the camera following while keeping the army selected and highlighted.
        /// </summary>
        public void ResetCameraFlowUnit()
        {
            curFlowArmyKey = 0;
        }

        /// <summary>
        /// Always clears the previous selection first, so passing null simply deselects.
        /// </summary>
        public void SelectArmy(Army army, bool bFocuse = false)
        {
            ResetSelectArmy();
            if (army == null)
            {
                return;
            }

            curSelectArmyKey = army.GetKey();
            isFocuseSelectArmy = bFocuse && army.role_uid == UnitManager.mainplayerid;
            // Index 1 is the default; map_color 1 picks index 0, and 2, 4, 5, 6 or 10 pick index
            // 2. For example map_color 4 ends with index 2, though index 1 is still loaded by the
            // first call.
            GameObject effect = LoadSelectedArmy(1);
            if (army.map_color == 1)
                effect = LoadSelectedArmy(0);
            else if (army.map_color == 2 || army.map_color == 4 || army.map_color == 10 || army.map_color == 6 ||
                     army.map_color == 5)
                effect = LoadSelectedArmy(2);
            selectArmyEffect = effect.GetComponent<SpriteRenderer>();
            if (selectArmyEffect)
                selectArmyEffect.gameObject.SetActive(true);
            // Sets the follow key and draws the path line only if the army is currently moving.
            DrawMarchDotLine(army);
        }

        /// <summary>
        /// Selects without focus; an unknown id leaves the current selection untouched.
        /// </summary>
        public void SelectArmyBy(ulong id)
        {
            if (UnitManager.GetArmyInfo(id, out var army))
            {
                SelectArmy(army);
            }
        }

        //选中格子
        public int CurrentSelectGridKey => curSelectGrid;

        /// <summary>
        /// Hides all four city frames, which loads any not yet created, then returns every other
        /// marker to the pool and empties the list so the Army layer callback stops drawing them.
        /// </summary>
        public void ClearSelectGrid()
        {
            curSelectGrid = 0;
            for (var i = 0; i < selectedCity.Length; i++)
            {
                LoadCitySelected(i).SetActive(false);
            }

            foreach (var render in selectMark)
            {
                if (Array.IndexOf(selectedCity, render.gameObject) < 0)
                {
                    GridEffectRender?.Put(render);
                }
            }

            selectMark.Clear();
        }

        private Renderer GetSelectedRender()
        {
            if (GridEffectRender == null)
            {
                // Pool sized 10 whose factory clones the tile marker template; the other two
                // delegates deactivate an item and destroy its GameObject.
                GridEffectRender = new Pool<Renderer>(10, () =>
                {
                    var select = GameObject.Instantiate(selectedTile, selectedTile.transform.parent);
                    return select.GetComponent<SpriteRenderer>();
                }, item => { item.gameObject.SetActive(false); }, item => { GameObject.Destroy(item.gameObject); });
            }

            return GridEffectRender.Get();
        }

        /// <summary>
        /// Clears first, then picks one frame index, a single-tile marker or the garrison tile
        /// markers from the building and NPC city type; type is used only for other grid kinds.
        /// </summary>
        public void SelectGrid(GridInfo gridInfo, int type)
        {
            ClearSelectGrid();
            if (gridInfo == null)
                return;

            curSelectGrid = GridInfoMethods.SGetKey(gridInfo.pos.x, gridInfo.pos.y);
            var iconType = gridInfo.GetBuildType();
            // A main or manor building with UpGrade > 0 or buildStateEndTime > 0 is shown like
            // DouShou, with frame index 1.
            if (iconType == IconType.MainZhou || iconType == IconType.ManorZhou)
            {
                if (gridInfo is { buildInfo: not null })
                {
                    if (gridInfo.buildInfo.UpGrade > 0 || gridInfo.buildInfo.buildStateEndTime > 0)
                    {
                        iconType = IconType.DouShou;
                    }
                }
            }

            if (iconType == IconType.DouShou)
            {
                ShowSelected(1, gridInfo.pos);
            }
            else if (iconType == IconType.NpcCity)
            {
                switch (gridInfo.NpcCityType)
                {
                    //3级外
                    case NpcCityType.Xian: //县 
                    case NpcCityType.Jun:
                    case NpcCityType.FBCity:
                        ShowSelected(1, gridInfo.pos);
                        break;
                    //4级 周 王城 皇城
                    case NpcCityType.Zhou:
                    case NpcCityType.WangCheng:
                    case NpcCityType.HuangCheng:
                        ShowSelected(2, gridInfo.pos);
                        break;
                    //5级关卡
                    case NpcCityType.GuanQia:
                        ShowSelected(0, gridInfo.pos);
                        break;
                    //普通城池
                    case NpcCityType.PuTongChengChi:
                        // SelectGridWith and SelectMulGrid clear the selection again before
                        // setting the key, so the earlier key assignment is simply overwritten.
                        SelectGridWith(gridInfo.pos.x, gridInfo.pos.y);
                        break;
                    default:
                        SelectMulGrid(gridInfo);
                        break;
                }
            }
            else
            {
                // Any other grid uses type directly as a frame index 0..3; a value outside that
                // range, such as -1, falls back to a single pooled marker on the cell.
                if (type >= 0 && type < selectedCity.Length)
                {
                    var effect = LoadCitySelected(type);
                    var render = effect.GetComponent<SpriteRenderer>();
                    effect.SetActive(true);
                    effect.transform.position = MapPositionHelper.CaulculateTilePosBias(gridInfo.pos);
                    if (!selectMark.Contains(render))
                        selectMark.Add(render);
                }
                else
                {
                    SelectGridWith(gridInfo.pos.x, gridInfo.pos.y);
                }
            }
        }

        /// <summary>
        /// 选中城市光框
        /// </summary>
        /// <param name="index"></param>
        /// <param name="pos"></param>
        public void ShowSelected(int index, Vector2Int pos)
        {
            // Does not clear earlier markers, so callers clear first; a frame already in
            // selectMark is just moved, not added twice.
            var effect = LoadCitySelected(index);
            var render = effect.GetComponent<SpriteRenderer>();
            effect.SetActive(true);
            effect.transform.position = MapPositionHelper.CaulculateTilePosBias(pos);
            if (!selectMark.Contains(render))
                selectMark.Add(render);
        }

        /// <summary>
        /// Clears the selection, then shows one pooled marker centred on the tile; the key is
        /// stored even though no GridInfo is involved.
        /// </summary>
        public void SelectGridWith(int x, int y)
        {
            ClearSelectGrid();
            curSelectGrid = GridInfoMethods.SGetKey(x, y);
            var render = GetSelectedRender();
            render.gameObject.SetActive(true);
            render.transform.position = MapPositionHelper.CaulculateTilePosBias(new Vector2Int(x, y));
            if (!selectMark.Contains(render))
                selectMark.Add(render);
        }

        /// <summary>
        /// Clearing comes first, so missing building or garrison data leaves nothing selected and
        /// the key at 0; otherwise one pooled marker is placed on each garrison cell.
        /// </summary>
        public void SelectMulGrid(GridInfo gridInfo)
        {
            ClearSelectGrid();
            if (gridInfo == null || gridInfo.buildInfo == null || gridInfo.buildInfo.garrisonGrids == null)
            {
                return;
            }

            curSelectGrid = GridInfoMethods.SGetKey(gridInfo.pos.x, gridInfo.pos.y);
            foreach (var block in gridInfo.buildInfo.garrisonGrids)
            {
                var render = GetSelectedRender();
                var pos = MapPositionHelper.CaulculateTilePosBias(block);
                render.gameObject.SetActive(true);
                render.transform.position = pos;
                if (!selectMark.Contains(render))
                    selectMark.Add(render);
            }
        }

        /// <summary>
        /// Becomes true at the end of LoadFinish and false again in DestroyMap.
        /// </summary>
        public bool isLoaded
        {
            get { return loaded; }
        }

        /// <summary>
        /// Needs MapLayerManager's resource data before Start runs; the copy takes MapSize.x *
        /// MapSize.y bytes, so a shorter source makes Array.Copy throw.
        /// </summary>
        private void Start()
        {
            BackResTypes = new byte[MapPositionHelper.MapSize.x * MapPositionHelper.MapSize.y];
            Array.Copy(MapLayerManager.Instance.ResourceDynamicProjs.bytes, BackResTypes, BackResTypes.Length);
            OnStart?.Invoke();
        }

        private void LoadSprites()
        {
            // The template is instantiated under this object with its SpriteRenderer disabled and
            // the GameObject inactive, so it stays hidden until a selection activates it.
            selectedTile = LoadEffect("Assets/SGResources/MapGraphics/TileMaps/Prefabs/selectedTile.prefab", true, true);
            selectMark.Add(selectedTile.GetComponent<SpriteRenderer>());
        }

        /// <summary>
        /// Loads synchronously; with instancate false the prefab asset itself is returned and
        /// deactivated. A missing asset returns null, but the request is still recorded for
        /// unloading.
        /// </summary>
        private GameObject LoadEffect(string path, bool instancate = true, bool disabled = false)
        {
            GameObject effect = null;
            var req = Assets.LoadAsset(path, typeof(GameObject));

            if (req.asset)
            {
                effect = req.asset as GameObject;
                if (instancate)
                {
                    effect = GameObject.Instantiate(effect, transform);
                }

                if (disabled)
                {
                    var tmprender = effect.GetComponent<SpriteRenderer>();
                    if (tmprender)
                    {
                        tmprender.enabled = false;
                    }
                }

                effect.SetActive(false);
            }


            selectedReqs.Add(req);
            return effect;
        }

        /// <summary>
        /// Returns the cached renderer if present; otherwise maps colour 0..11 to a prefab path and
        /// caches its SpriteRenderer. Colours 0 and 1 share one path but are cached separately.
        /// </summary>
        private SpriteRenderer LoadSolidLine(int mapColor)
        {
            string[] paths = new[]
            {
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidline.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidline.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineBlue.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineRed.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineYellow.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineYellow.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineCyan.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineFulu.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineRed.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineRed.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineBrown.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/solidlineFulu.prefab"
            };
            // A failed load leaves the slot null, so the next call for the same colour tries
            // again.
            if (solidLine[mapColor] != null)
                return solidLine[mapColor];
            var go = LoadEffect(paths[mapColor], false);
            if (go != null)
            {
                solidLine[mapColor] = go.GetComponent<SpriteRenderer>();
            }

            return solidLine[mapColor];
        }

        /// <summary>
        /// Same lazy cache as LoadSolidLine, filling dottedLine from the dotted prefab paths for
        /// colours 0..11.
        /// </summary>
        private SpriteRenderer LoadDotLine(int mapColor)
        {
            string[] paths = new[]
            {
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedline.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedline.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineBlue.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineRed.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineYellow.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineYellow.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineCyan.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineFulu.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineRed.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineRed.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineBrown.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/line/dottedlineFulu.prefab"
            };
            if (dottedLine[mapColor] != null)
                return dottedLine[mapColor];
            var go = LoadEffect(paths[mapColor], false);
            if (go != null)
            {
                dottedLine[mapColor] = go.GetComponent<SpriteRenderer>();
            }

            return dottedLine[mapColor];
        }

        /// <summary>
        /// Lazily instantiates and caches one highlight per index; index must be 0..2. The
        /// SpriteRenderer starts disabled because it is drawn through the Army layer command
        /// buffer.
        /// </summary>
        private GameObject LoadSelectedArmy(int index)
        {
            string[] paths = new[]
            {
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/selected.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/selectedRed.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/selectedBlue.prefab"
            };
            if (selectedArmy[index] != null)
                return selectedArmy[index];

            selectedArmy[index] = LoadEffect(paths[index], true, true);
            return selectedArmy[index];
        }

        
        
        /// <summary>
        /// Same lazy pattern for the four city frames; any index outside 0..3 throws on the cache
        /// array.
        /// </summary>
        private GameObject LoadCitySelected(int index)
        {
            string[] paths = new[]
            {
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/selectedCity1.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/selectedCity2.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/selectedCity3.prefab",
                "Assets/SGResources/MapGraphics/TileMaps/Prefabs/selectedCity1.prefab"
            };
            if (selectedCity[index] != null)
                return selectedCity[index];

            selectedCity[index] = LoadEffect(paths[index], true, true);
            return selectedCity[index];
        }

        /// <summary>
        /// Unlike the other loaders this keeps the SpriteRenderer state of the prefab, using the
        /// default instantiate arguments.
        /// </summary>
        private GameObject LoadSkyEffects(int index)
        {
            string[] paths =
            {
                "Assets/SGResources/MapGraphics/Effect/TX_feiniao_02.prefab",
                "Assets/SGResources/MapGraphics/Effect/TX_yun01.prefab",
                "Assets/SGResources/MapGraphics/Effect/TX_yun01_3.prefab"
            };
            if (skyEffects[index] != null)
                return skyEffects[index];

            var go = LoadEffect(paths[index]);
            skyEffects[index] = go;
            return go;
        }

        /// <summary>
        /// Returns the asset text, unloading the request only after a successful read; on failure
        /// it logs a warning and returns an empty string.
        /// </summary>
        private string LoadLayer(string path)
        {
            var req = Assets.LoadAsset(path, typeof(TextAsset));
            string text = "";
            // 加载动画图层信息
            var textAsset = req.asset as TextAsset;
            if (textAsset)
            {
                Debug.LogFormat("[Scene Manager]加载动画layer信息{0}", req.url);
                text = textAsset.text;
                Assets.UnloadAsset(req);
            }
            else
            {
                Debug.LogWarningFormat("[Scene Manager]未能加载动画layer信息{0}", req.url);
            }

            return text;
        }

        public void LoadMap()
        {
            Debug.LogFormat("[Scene Manager]场景开始加载");
            loadMapData();
        }

        /// <summary>
        /// The progress callback gets current and total counts; at c &gt;= m it initialises units,
        /// loads the marker template and builds the camera before forwarding progress, so the final
        /// loadCallback tick already sees isLoaded true. The third argument is always 0.
        /// </summary>
        public void loadMapData()
        {
            //加载地图块 
            StartCoroutine(MapLayerFile.LoadBinaray(MapLayerManager.Instance.MapData.bytes, "MapData/",
                (c, m) =>
                {
                    if (c >= m)
                    {
                        UnitManager.Initialize();
                        LoadSprites();
                        LoadFinish();
                    }

                    loadCallback?.Invoke(c, m, 0);
                }));
        }

        private bool loaded;

        public Action<int, int, int> loadCallback;

        private void LoadFinish()
        {
            // Deactivates any existing main camera so the new camera tagged MainCamera becomes the
            // one Camera.main resolves to.
            if (Camera.main)
                Camera.main.gameObject.SetActive(false);
            var go = new GameObject("GameCamera");

            Camera camera = go.AddComponent<Camera>();
            go.transform.SetParent(transform, false);
            // Local position relative to this object; z = -10 keeps the camera in front of the map
            // plane.
            go.transform.localPosition = new Vector3(0, 1000, -10);
            camera.tag = "MainCamera";
            camera.backgroundColor = Color.black;
            camera.clearFlags = CameraClearFlags.SolidColor;
            Camera.SetupCurrent(camera);

            MainCamera = camera;
            // MapLayerManager renders through this camera, so the two must refer to the same
            // object.
            MapLayerManager.Instance.MainCamera = MainCamera;

            targetCamreaPos = MainCamera.transform.position;

            MapLayerManager.Instance.GetLayer("Ground_Ghange");
            ResourceLayer = MapLayerManager.Instance.GetLayer("Resource");
            ZhouLayer = MapLayerManager.Instance.GetLayer("Zhou");
            JunLayer = MapLayerManager.Instance.GetLayer("Jun");
            TerrainLayer = MapLayerManager.Instance.GetLayer("Terrain");
            RoadPointLayer = MapLayerManager.Instance.GetLayer("lujing");
            ColorLayer = MapLayerManager.Instance.GetLayer("Color");
            ShadowLayer = MapLayerManager.Instance.GetLayer("Shadow");
            ArmyLayer = MapLayerManager.Instance.GetLayer("Army");
            // Only Resource is switched on here; Color and Army keep whatever visibility
            // MapLayerManager gave them.
            TerrainLayer.Visible = false;
            ZhouLayer.Visible = false;
            JunLayer.Visible = false;
            RoadPointLayer.Visible = false;
            ShadowLayer.Visible = false;
            ResourceLayer.Visible = true;
            // Before the Army layer renders, draws every active selection marker and the army
            // highlight into its command buffer. The test is GameObject.activeSelf rather than
            // Renderer.enabled, so markers whose SpriteRenderer LoadEffect disabled still reach
            // the buffer.
            MapLayerManager.Instance.BeforeLayerRenderCallback += (name, cbuffer) =>
            {
                if (name == "Army")
                {
                    foreach (var render in selectMark)
                    {
                        if (render.gameObject.activeSelf)
                        {
                            cbuffer.DrawRenderer(render, render.material);
                        }
                    }

                    if (selectArmyEffect != null)
                    {
                        cbuffer.DrawRenderer(selectArmyEffect, selectArmyEffect.material);
                    }
                }
            };
            loaded = true;
            // Forces a collection once, right after the heavy map load, rather than during play.
            GC.Collect();
            Debug.LogFormat("[Scene Manager]场景加载完成！");
        }

        /// <summary>
        /// 预先加载一些用到的Asset
        /// </summary>
        public void PreloadAssets()
        {
            StartCoroutine(ViewManager.PreloadAssets());
        }

        /// <summary>
        /// Removes a resource only when the cell currently has one and originally had one; it
        /// zeroes the byte and removes the rendered element. posid is y * MapSize.x + x.
        /// </summary>
        public void DestroyReourcePoint(int posid)
        {
            var rectLayer = MapLayerManager.Instance.GetLayer("Resource");
            if (rectLayer.dynamicProjs[posid] != 0 && BackResTypes[posid] != 0)
            {
                rectLayer.dynamicProjs[posid] = 0;
                rectLayer.Renderer.RemoveElement(posid);
            }
        }

        /// <summary>
        /// Changes only the byte in dynamicProjs; nothing on screen is added or removed.
        /// SetResourceID does the same for the Resource layer.
        /// </summary>
        public void SetLayerDynamics(string layerName, int posid, byte resId)
        {
            var mapLayer = MapLayerManager.Instance.GetLayer(layerName);
            if (mapLayer.dynamicProjs[posid] != resId)
            {
                mapLayer.dynamicProjs[posid] = resId;
            }
        }

        public void SetResourceID(int posid, byte resourceID)
        {
            var mapLayer = MapLayerManager.Instance.GetLayer("Resource");
            if (mapLayer.dynamicProjs[posid] != resourceID)
            {
                mapLayer.dynamicProjs[posid] = resourceID;
            }
        }

        public byte GetLayerDynamics(string layerName, int posid)
        {
            var mapLayer = MapLayerManager.Instance.GetLayer(layerName);
            return mapLayer.dynamicProjs[posid];
        }

        /// <summary>
        /// Writes the original byte back from BackResTypes, then re-adds the element, or removes it
        /// when that type has no resources. Cells already matching are skipped.
        /// </summary>
        public void RestoreResourcePoint(int posid)
        {
            var rectLayer = MapLayerManager.Instance.GetLayer("Resource");
            if (rectLayer.dynamicProjs[posid] != BackResTypes[posid])
            {
                var resType = BackResTypes[posid];
                rectLayer.dynamicProjs[posid] = resType;
                var projName = rectLayer.GetResProj(resType);
                var mapLayerResources = rectLayer.GetRes(projName);

                if (mapLayerResources == null)
                {
                    rectLayer.Renderer.RemoveElement(posid);
                }
                else
                {
                    rectLayer.Renderer.AddElement(posid, mapLayerResources);
                }
            }
        }

        /// <summary>
        /// type is the resource data name parsed as a short, 0 if parsing fails, plus 1000 when the
        /// terrain byte is 0; otherwise 300 + terrain. Example: name "12" with terrain 0 gives
        /// 1012, while terrain 5 gives 305 whatever the name.
        /// </summary>
        public MapData.GridCell GetGridConfig(int x, int y)
        {
            var zhouLayer = MapLayerManager.Instance.GetLayer("Zhou");
            var junLayer = MapLayerManager.Instance.GetLayer("Jun");
            var resourceLayer = MapLayerManager.Instance.GetLayer("Resource");
            var terrainLayer = MapLayerManager.Instance.GetLayer("Terrain");
            var gridCell = new MapData.GridCell();
            gridCell.state = zhouLayer.dynamicProjs[y * MapPositionHelper.MapSize.x + x];
            gridCell.county = junLayer.dynamicProjs[y * MapPositionHelper.MapSize.x + x];
            short.TryParse(resourceLayer.GetResProjDataName(resourceLayer.dynamicProjs[y * MapPositionHelper.MapSize.x + x]),
                out gridCell.type);
            var terrainResType = terrainLayer.dynamicProjs[y * MapPositionHelper.MapSize.x + x];
            gridCell.type = terrainResType == 0 ? (short) (gridCell.type + 1000) : (short) (300 + terrainResType);
            return gridCell;
        }

        /// <summary>
        /// Same composition as the (x, y) overload, with key already the flat index y * MapSize.x +
        /// x.
        /// </summary>
        public MapData.GridCell GetGridConfig(int key)
        {
            var zhouLayer = MapLayerManager.Instance.GetLayer("Zhou");
            var junLayer = MapLayerManager.Instance.GetLayer("Jun");
            var resourceLayer = MapLayerManager.Instance.GetLayer("Resource");
            var terrainLayer = MapLayerManager.Instance.GetLayer("Terrain");
            var gridCell = new MapData.GridCell();
            gridCell.state = zhouLayer.dynamicProjs[key];
            gridCell.county = junLayer.dynamicProjs[key];
            short.TryParse(resourceLayer.GetResProjDataName(resourceLayer.dynamicProjs[key]),
                out gridCell.type);
            var terrainResType = terrainLayer.dynamicProjs[key];
            gridCell.type = terrainResType == 0 ? (short) (gridCell.type + 1000) : (short) (300 + terrainResType);
            return gridCell;
        }

        /// <summary>
        /// Reports 100 when the resource name parses to 0 or fails to parse; otherwise the parsed
        /// value.
        /// </summary>
        public int GetResID(int key)
        {
            var resourceLayer = MapLayerManager.Instance.GetLayer("Resource");
            short type;
            short.TryParse(resourceLayer.GetResProjDataName(resourceLayer.dynamicProjs[key]),
                out type);
            if (type == 0)
                return 100;
            return type;
        }

        public byte GetState(int key)
        {
            var zhouLayer = MapLayerManager.Instance.GetLayer("Zhou");
            return zhouLayer.dynamicProjs[key];
        }

        public byte GetCounty(int key)
        {
            var junLayer = MapLayerManager.Instance.GetLayer("Jun");
            return junLayer.dynamicProjs[key];
        }

        /// <summary>
        /// Same type rule as GetGridConfig without the state and county fields.
        /// </summary>
        public short GetType(int key)
        {
            var resourceLayer = MapLayerManager.Instance.GetLayer("Resource");
            var terrainLayer = MapLayerManager.Instance.GetLayer("Terrain");
            short type;
            short.TryParse(resourceLayer.GetResProjDataName(resourceLayer.dynamicProjs[key]),
                out type);
            var terrainResType = terrainLayer.dynamicProjs[key];
            type = terrainResType == 0 ? (short) (type + 1000) : (short) (300 + terrainResType);
            return type;
        }

        /// <summary>
        /// Reads the original resource type from BackResTypes, so it ignores later
        /// DestroyReourcePoint or SetResourceID changes.
        /// </summary>
        public short GetResType(int x, int y)
        {
            var resourceLayer = MapLayerManager.Instance.GetLayer("Resource");
            short type;
            short.TryParse(resourceLayer.GetResProjDataName(BackResTypes[y * MapPositionHelper.MapSize.x + x]), out type);
            return type;
        }

        /// <summary>
        /// Always adds 300, so terrain byte 0 gives 300; GetType instead switches to the
        /// resource-based value for terrain 0.
        /// </summary>
        public int GetTerrain(int x, int y)
        {
            var terrainLayer = MapLayerManager.Instance.GetLayer("Terrain");
            return terrainLayer.dynamicProjs[y * MapPositionHelper.MapSize.x + x] + 300;
        }

        /// <summary>
        /// Unloads every recorded request, then resets units, selections and tiles; the cached
        /// GameObjects in the arrays are kept as they are.
        /// </summary>
        public void DestroyMap()
        {
            Debug.LogFormat("[Scene Manager]场景卸载");
            QuadtreeMap.Instance.Destroy();
            Assets.UnloadAsset(lineSpriteReq);
            Assets.UnloadAsset(lineSpriteReq2);
            foreach (var req in selectedReqs)
            {
                Assets.UnloadAsset(req);
            }

            selectedReqs.Clear();
            ResetDynamicObjs();
            loaded = false;
        }

        /// <summary>
        /// Clearing the army and grid selection ensures no stale marker or highlight is drawn after
        /// the tiles reset.
        /// </summary>
        public void ResetDynamicObjs()
        {
            UnitManager.Reset();
            ResetSelectArmy();
            ClearSelectGrid();
            MapLayerManager.Instance.ResetTiles();
        }

        /// <summary>
        /// Uses MainCamera without a null check, so it must only be called after LoadFinish;
        /// ShowScene checks first.
        /// </summary>
        public void HideScene()
        {
            MainCamera.gameObject.SetActive(false);
            MapLayerManager.Instance.Visible = false;
        }

        public void ShowScene()
        {
            if (MainCamera)
            {
                MainCamera.gameObject.SetActive(true);
            }

            MapLayerManager.Instance.Visible = true;
        }

        private bool Running = true;

        /// <summary>
        /// These four properties keep no state here; they read and write the HUD pools held by
        /// PoolManager.
        /// </summary>
        public RecyclePool playerHUDPool
        {
            get => PoolManager.SelfTeamHud;
            set => PoolManager.SetSelfTeamHud(value);
        }

        public RecyclePool otherHUDPool
        {
            get => PoolManager.OtherTeamHud;
            set => PoolManager.SetOtherTeamHud(value);
        }

        public RecyclePool buildingHudPool
        {
            get => PoolManager.SelfBuildHud;
            set => PoolManager.SetSelfBuildHud(value);
        }

        public RecyclePool otherBuildingHudPool
        {
            get => PoolManager.OtherBuildHud;
            set => PoolManager.SetOtherBuildHud(value);
        }

        /// <summary>
        /// Sets the follow key for any moving army, but draws the line only when march data exists
        /// and no line is shown; after SelectArmy's reset the line is always absent.
        /// </summary>
        private void DrawMarchDotLine(Army army)
        {
            if (ArmyMethods.isMoveing(army.state))
            {
                curFlowArmyKey = army.GetKey();
                if (selectDotLine == null && ArmyMethods.isMoveing(army.state) && army.march != null)
                {
                    DrawMarchDotLine2(army, army.march.path);
                }
            }
        }

        private void DrawMarchDotLine2(Army army, Vector2Int[] path)
        {
            selectDotLine?.Destroy();
            selectDotLine = DrawDottedLineDirect(path, army.map_color);
        }

        /// <summary>
        /// Returns null for a null or empty path; otherwise builds a line from the dotted sprite
        /// for colour 0..11 (1 by default) and runs CallCheck(0) on it. The caller owns the result
        /// and must call Destroy.
        /// </summary>
        public DottedLineObject DrawDottedLineDirect(Vector2Int[] path, int Color = 1)
        {
            if (path == null || path.Length < 1)
            {
                return null;
            }

            var sp = LoadDotLine(Color);
            var dl = new DottedLineObject(sp);
            dl.SetLine(path);
            dl.CallCheck(0);
            return dl;
        }

        /// <summary>
        /// Converts the screen point to world space, shifts it down 1.6 world units, then maps it
        /// to a tile.
        /// </summary>
        public Vector2Int SelectMapPos(Vector2 screenPos)
        {
            return MapPositionHelper.ConvertWorldPosToTilePos(MapPositionHelper.ScreenPosToWorldPos(screenPos,new Vector2(Screen.width, Screen.height)) + new Vector2(0, -1.6f), true);
        }

        public void MoveCameraToTile(int x, int y, bool bAnime = false)
        {
            // Keeps the target at least 3 tiles from each edge; with MapSize.x = 100, x is clamped
            // to 3..96.
            x = Mathf.Clamp(x, 3, MapPositionHelper.MapSize.x - 4);
            y = Mathf.Clamp(y, 3, MapPositionHelper.MapSize.y - 4);
            var pos = MapPositionHelper.CaulculateTilePosBias(new Vector2Int(x, y));
            var rot = new Vector3(0, 0, -10);
            // Offsets the tile position by the camera rotation applied to (0, 0, -10), then keeps
            // the camera's current depth.
            var poscamera = MainCamera.transform.rotation * rot + (Vector3) pos;
            poscamera.z = MainCamera.transform.position.z;
            PlayerCameraChangeEffect(poscamera);
        }

        public void SetCameraPosition(Vector3 position, bool bAnime = false)
        {
            // With bAnime true only the target is recorded and the camera is not moved here;
            // otherwise the camera moves and the map layers refresh at once.
            targetCamreaPos = position;
            if (!bAnime)
            {
                MainCamera.transform.position = position;
                UpdateCamera();
            }
        }

        /// <summary>
        /// Returns the zero vector before LoadFinish has created the camera.
        /// </summary>
        public Vector3 GetCameraPosition()
        {
            if (MainCamera)
            {
                return MainCamera.transform.position;
            }

            return Vector3.zero;
        }

        /// <summary>
        /// 城池传送到达时视角变化特效
        /// </summary>
        private async void PlayerCameraChangeEffect(Vector3 poscamera)
        {
            // The transition effect is instantiated once and reparented to the root canvas. Jumps
            // over 60 units, measured against the previous target before SetCameraPosition
            // replaces it, play it with sound; shorter moves just bracket the move with the two
            // callbacks.
            if (changeCameraEffect == null)
            {
                changeCameraEffect = LoadEffect("Assets/SGResources/MapGraphics/Prefab/UI_VisualReset.prefab");
            }

            if (changeCameraEffect && Vector3.Distance(targetCamreaPos, poscamera) > 60f)
            {
                startChangeCamera?.Invoke(true);
                changeCameraEffect.transform.SetParent(UnityExtension.GetRootCanvas().transform, false);
                changeCameraEffect.SetActive(true);
                SetCameraPosition(poscamera);

                MonoSingleton<AudioManager>.Instance.PlayEffect("Assets/SGResources/Audios/sound/chuasong.mp3");
                var particles = changeCameraEffect.GetComponentsInChildren<ParticleSystem>(true);
                foreach (var particle in particles)
                {
                    // Advances each particle system 0.35 s from a restart so they pause partway
                    // in, then play from there after the 0.5 s wait.
                    particle.Simulate(0.35f, false, true);
                }

                await new WaitForSeconds(0.5f);
                foreach (var particle in particles)
                {
                    particle.Play();
                }
            }
            else
            {
                SetCameraPosition(poscamera);
                startChangeCamera?.Invoke(false);
                await new WaitForSeconds(0.2f);
                endChangeCamera?.Invoke(false);
            }
        }

        /// <summary>
        /// 相机切换时播放特效
        /// </summary>
        /// <param name="effect"></param>
        public async void PlayCameraEffect(GameObject effect)
        {
            var particles = effect.GetComponentsInChildren<ParticleSystem>(true);
            foreach (var particle in particles)
            {
                particle.Simulate(0.35f, false, true);
            }

            await new WaitForSeconds(0.5f); //掩盖特效播放
            foreach (var particle in particles)
            {
                particle.Play();
            }
        }

        /// <summary>
        /// Completes the pair begun by startChangeCamera(true); the long-jump path never raises
        /// endChangeCamera itself.
        /// </summary>
        public void OnCloundEffectEnd()
        {
            endChangeCamera?.Invoke(true);
        }

        /// <summary>
        /// Moves the camera immediately, not animated, once time seconds have passed.
        /// </summary>
        private async void DelayMoveCamera(Vector3 pos, float time)
        {
            await new WaitForSeconds(time);
            SetCameraPosition(pos);
        }


        /// <summary>
        /// Fire-and-forget: the callback runs after the delay, and nothing here cancels it if the
        /// scene goes away first.
        /// </summary>
        public static async void DelayCallBack(float time, Action callback)
        {
            await new WaitForSeconds(time);
            callback?.Invoke();
        }

        /// <summary>
        /// Makes two independent rolls through MathEx.PercentageI(50). Effects are loaded even when
        /// a roll fails, and the second random index in 0..2 can reuse the first instance and move
        /// it.
        /// </summary>
        public void PlayEffect()
        {
            // 飞鸟
            var effect = LoadSkyEffects(0);
            if (MathEx.PercentageI(50))
            {
                Vector3 pos = MapPositionHelper.ScreenPosToWorldPos(new Vector2(Screen.width / 2f, Screen.height / 2f),new Vector2(Screen.width,Screen.height));
                // Jitters the screen-centre world position by up to 5 units on each axis; the
                // second effect uses 2.
                var rdpos = new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), 0);
                pos += rdpos;
                effect.transform.position = pos;
                effect.SetActive(true);
                var particle = effect.GetComponentInChildren<ParticleSystem>();
                if (particle)
                {
                    particle.Play();
                }
            }

            effect = LoadSkyEffects(Random.Range(0, 3));
            if (MathEx.PercentageI(50))
            {
                Vector3 pos = MapPositionHelper.ScreenPosToWorldPos(new Vector2(Screen.width / 2f, Screen.height / 2f),new Vector2(Screen.width,Screen.height));
                var rdpos = new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f), 0);
                pos += rdpos;
                effect.transform.position = pos;
                effect.SetActive(true);
                var particles = effect.GetComponentsInChildren<ParticleSystem>();
                foreach (var particle in particles)
                {
                    var main = particle.main;
                    // Slows every particle system of the second effect to 0.3 times normal speed
                    // before playing it.
                    main.simulationSpeed = 0.3f;
                    particle.Play();
                }
            }
        }

        /// <summary>
        /// Writes the id into UnitManager; SelectArmy compares it with the army's role_uid when
        /// deciding focus.
        /// </summary>
        public void SetMainPlayer(ulong playerID)
        {
            UnitManager.mainplayerid = playerID;
        }

        public ulong GetMainPlayer()
        {
            return UnitManager.mainplayerid;
        }

        private void OnDestroy()
        {
            Running = false;
        }

        /// <summary>
        /// Passes false to MapLayerManager.UpdateCamera after each direct camera move.
        /// </summary>
        public void UpdateCamera()
        {
            MapLayerManager.Instance.UpdateCamera(false);
        }


        public  void Update()
        {
            OnUpdate?.Invoke();
            // The reconnaissance animation is advanced with both frame time and the server time in
            // milliseconds.
            zhenChaAnime?.Update(Time.deltaTime, Network.GameConnection.Instance().GetServerMillSeconds());
        }


        public  void FixedUpdate()
        {
        }

        /// <summary>
        /// Copies the render's world x and y and keeps the camera's depth; a null render is
        /// ignored.
        /// </summary>
        public void UpdateCameraFlowArmy(ArmyRender render)
        {
            if (render != null)
            {
                var cpos = MainCamera.transform.position;
                cpos.x = render.worldPos.x;
                cpos.y = render.worldPos.y;
                SetCameraPosition(cpos);
            }
        }

        /// <summary>
        /// 创建战斗动画用军队
        /// </summary>
        /// <param name="info"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public AnimeArmyRender CreateAnimeArmy(Army info, byte dir)
        {
            // Callers must hand the render to DestroyAnimeArmy, since the animeArmies list keeps
            // it otherwise.
            var render = new AnimeArmyRender();
            render.SetArmyInfo(info);
            render.SetArrow(dir);
            animeArmies.Add(render);
            return render;
        }

        /// <summary>
        /// Destroys the render if not null and then drops it from the list.
        /// </summary>
        public void DestroyAnimeArmy(AnimeArmyRender render)
        {
            render?.Destroy();
            animeArmies.Remove(render);
        }

        public void ShowZhengCha(Vector2Int from, Vector2Int to, float time, long endt, bool bAnime = true)
        {
            // The prefab instance and its animation wrapper are created once and reused by every
            // later call.
            if (zhenChaAnime == null)
            {
                if (zhancha == null)
                {
                    zhancha = LoadEffect("Assets/SGResources/MapGraphics/Anim/zhencha.prefab");
                }

                zhenChaAnime = new ZhengChaAnime(zhancha);
            }

            zhenChaAnime?.Show(from, to, time, endt, bAnime);
        }

        public void HideZhenCha()
        {
            // Does nothing before the first ShowZhengCha.
            zhenChaAnime?.Hide();
        }

        public void SetTileFlashTip(int x, int y)
        {
            if (capTip == null)
            {
                capTip = LoadEffect("Assets/SGResources/MapGraphics/TileMaps/Prefabs/capTip.prefab");
            }

            // Each call clones the tip anew and keeps no reference to the clone.
            var tip = GameObject.Instantiate(capTip, transform);
            tip.transform.localPosition =
                MapPositionHelper.CaulculateTilePosBias(new Vector2Int(x, y));
            tip.SetActive(true);
        }

        public async void PlayZhanSheng(int x, int y)
        {
            if (zhansheng == null)
            {
                zhansheng = LoadEffect("Assets/SGResources/MapGraphics/Anim/zhansheng.prefab");
            }

            // Clones the effect at the tile, plays the clip from its start, waits its
            // averageDuration, then destroys the clone. PlayZhanPing and PlayZhanBai follow the
            // same steps with their own prefabs.
            var effect = GameObject.Instantiate(zhansheng, transform);
            effect.transform.localPosition =
                MapPositionHelper.CaulculateTilePosBias(new Vector2Int(x, y));
            effect.SetActive(true);
            var anim = effect.GetComponentInChildren<Animator>();
            anim.Play("zhansheng", 0, 0f);
            await new WaitForSeconds(anim.GetAnimeClip("zhansheng").averageDuration);
            GameObject.Destroy(effect);
        }

        public async void PlayZhanPing(int x, int y)
        {
            if (zhanping == null)
            {
                zhanping = LoadEffect("Assets/SGResources/MapGraphics/Anim/zhanping.prefab");
            }

            var effect = GameObject.Instantiate(zhanping, transform);
            effect.transform.localPosition =
                MapPositionHelper.CaulculateTilePosBias(new Vector2Int(x, y));
            effect.SetActive(true);

            var anim = effect.GetComponentInChildren<Animator>();
            anim.Play("zhanping", 0, 0f);
            await new WaitForSeconds(anim.GetAnimeClip("zhanping").averageDuration);
            GameObject.Destroy(effect);
        }

        public async void PlayZhanBai(int x, int y)
        {
            if (zhanbai == null)
            {
                zhanbai = LoadEffect("Assets/SGResources/MapGraphics/Anim/zhanbai.prefab");
            }

            var effect = GameObject.Instantiate(zhanbai, transform);
            effect.transform.localPosition =
                MapPositionHelper.CaulculateTilePosBias(new Vector2Int(x, y));
            effect.SetActive(true);
            var anim = effect.GetComponentInChildren<Animator>();
            anim.Play("zhanbai", 0, 0f);
            await new WaitForSeconds(anim.GetAnimeClip("zhanbai").averageDuration);
            GameObject.Destroy(effect);
        }
    }
}
