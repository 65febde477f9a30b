/*
 * CacheData is a static lookup store: sprites, colors, names and model layer/resource pairs are
 * registered by index or key, with sprites loaded through libx.Assets, and are later applied to UI
 * images and text with bounds checks; it also calls two Lua config modules through XLua. Building
 * renders one map grid. SetVisible(true) picks a model from CacheData, creates a map-layer element
 * and hides the resource points the building covers, while SetVisible(false) restores those
 * points. Update picks a pooled HUD and chooses its info view by grid type and ownership.
 * SetGridInfo must come before the other calls, since they dereference gridInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using Google.Protobuf;
using Net;
using Network;
using Map;
using DRAVIREX;
using Framework;
using msg;
using XLua;
namespace GameScene
{
    public class CacheData
    {
        /// <summary>
        /// In these three tables the first sprite registered for a key wins, because later Set
        /// calls for the same key are ignored.
        /// </summary>
        static private Dictionary<byte, Sprite> tileColors = new Dictionary<byte, Sprite>();
        static private Dictionary<byte, Sprite> unitStates = new Dictionary<byte, Sprite>();
        static private Dictionary<byte, Sprite> armyFlags = new Dictionary<byte, Sprite>();
        /// <summary>
        /// Path entries, unlike the sprite tables, are replaced on every set.
        /// </summary>
        static private Dictionary<long, Vector2Int[]> unitPaths = new Dictionary<long, Vector2Int[]>();
        /// <summary>
        /// Sprite资源
        /// </summary>
        static public void SetTileColor(byte state, Sprite color)
        {
            if(!tileColors.ContainsKey(state))
            {
                tileColors.Add(state, color);
            }
        }
        static public void SetUnitState(byte state, Sprite color)
        {
            if (!unitStates.ContainsKey(state))
            {
                unitStates.Add(state, color);
            }
        }
        static public void SetArmyFlag(byte state, Sprite color)
        {
            if (!armyFlags.ContainsKey(state))
            {
                armyFlags.Add(state, color);
            }
        }
        static public void SetUnitPath(long id, Vector2Int[] paths)
        {
            if (!unitPaths.ContainsKey(id))
            {
                unitPaths.Add(id, paths);
            }
            else
            {
                unitPaths[id] = paths;
            }
        }
        static public void RemovePath(long id)
        {
            unitPaths.Remove(id);
        }
        /// <summary>
        /// Returns null when no sprite is registered for the color.
        /// </summary>
        public static Sprite GetTileColor(byte color)
        {
            Sprite sprite;
            tileColors.TryGetValue(color, out sprite);
            return sprite;
        }
        /// <summary>
        /// The bool reports whether the sprite was assigned; on a miss the renderer keeps its
        /// current sprite.
        /// </summary>
        public static bool SetTileColorTo(SpriteRenderer render,byte color)
        {
            if(tileColors.TryGetValue(color, out Sprite sprite))
            {
                render.sprite = sprite;
                return true;
            }
            return false;
        }

        public static Sprite GetUnitState(byte state)
        {
            Sprite sprite;
            unitStates.TryGetValue(state, out sprite);
            return sprite;
        }
        public static bool SetUnitStateTo(UnityEngine.UI.Image image, byte state)
        {
            if (unitStates.TryGetValue(state, out Sprite sprite))
            {
                image.sprite = sprite;
                return true;
            }
            return false;
        }
        public static Sprite GetArmyType(byte army)
        {
            Sprite sprite;
            armyFlags.TryGetValue(army, out sprite);
            return sprite;
        }
        public static bool SetArmyTypeTo(UnityEngine.UI.Image image, byte army)
        {
            if (armyFlags.TryGetValue(army, out Sprite sprite))
            {
                image.sprite = sprite;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Filled lazily once per key; a failed load stores nothing, so a later call with the same
        /// key loads again.
        /// </summary>
        static Dictionary<int, Sprite> HeadIconSprites = new Dictionary<int, Sprite>(256);
        static public void SetHeadIconSprite(int key, string path)
        {
            if (!HeadIconSprites.ContainsKey(key))
            {
                var loadres = libx.Assets.LoadAsset(path, typeof(Sprite));
                if (loadres.asset != null)
                {
                    HeadIconSprites[key] = loadres.asset as Sprite;
                }
            }
        }
        static public void SetHead(UnityEngine.UI.Image ui, int value)
        {
            // The Unity bool conversion on ui is false for both null and destroyed images.
            if (ui && HeadIconSprites.TryGetValue(value, out Sprite sprite))
            {
                ui.sprite = sprite;
            }
        }
        [BlackList]
        public struct ArmyName
        {
            public string name;
            public int icon;
        }
        static Dictionary<ulong, ArmyName> ArmyNames = new Dictionary<ulong, ArmyName>();
        /// <summary>
        /// Overwrites any earlier entry for the same uid.
        /// </summary>
        public static void SetArmyName(ulong uid, string name, int icon)
        {
            ArmyNames[uid] = new ArmyName { name = name, icon = icon };
        }
        [BlackList]
        public static ArmyName GetArmyName(ulong idx)
        {
            if (ArmyNames.TryGetValue(idx, out ArmyName name))
            {
                return name;
            }
            return default(ArmyName);
        }

        /// <summary>
        /// Seven fixed slots; keys outside 0–6 are ignored on both set and show.
        /// </summary>
        static Sprite[] ArmyTypeSprites = new Sprite[7];
        static public void SetArmyTypeSprite(int key, string path)
        {
            if (key >= 0 && key < 7)
            {
                var loadres = libx.Assets.LoadAsset(path, typeof(Sprite));
                if (loadres.asset != null)
                {
                    ArmyTypeSprites[key] = loadres.asset as Sprite;
                }
            }
        }
        static public void SetArmyType(UnityEngine.UI.Image ui, int value)
        {
            if (value >= 0 && value < 7 && ui && ArmyTypeSprites[value] != null)
            {
                ui.sprite = ArmyTypeSprites[value];
            }
        }

        /// <summary>
        /// 29 slots; on show, an unset slot leaves the image's current sprite in place.
        /// </summary>
        static Sprite[] ArmyStateSprites = new Sprite[29];
        static public void SetArmyStateSprite(int key, string path)
        {
            if (key >= 0 && key < 29)
            {
                var loadres = libx.Assets.LoadAsset(path, typeof(Sprite));
                if (loadres.asset != null)
                {
                    ArmyStateSprites[key] = loadres.asset as Sprite;
                }
            }
        }
        static public void SetArmyState(UnityEngine.UI.Image ui, int value)
        {
            if (value >= 0 && value < 29 && ui && ArmyStateSprites[value])
            {
                ui.sprite = ArmyStateSprites[value];
            }
        }

        /// <summary>
        /// Loaded once per key, with the same retry-on-failed-load behavior as the head icons.
        /// </summary>
        static Dictionary<int, Sprite> BuildingIconSprites = new Dictionary<int, Sprite>(8);
        static public void SetBuildingIconSprite(int key, string path)
        {
            if (!BuildingIconSprites.ContainsKey(key))
            {
                var loadres = libx.Assets.LoadAsset(path, typeof(Sprite));
                if (loadres.asset != null)
                {
                    BuildingIconSprites[key] = loadres.asset as Sprite;
                }
            }
        }
        static public void SetBuildingIcon(UnityEngine.UI.Image ui, int value)
        {
            if (ui && BuildingIconSprites.TryGetValue(value, out Sprite sprite))
            {
                ui.sprite = sprite;
            }
        }
        static Dictionary<string, string> otherShowText = new Dictionary<string, string>();
        public static void SetOtherShowText(string key, string value)
        {
            // Empty keys or values are never stored.
            if (key != "" && value != "" && !otherShowText.TryGetValue(value, out _))
            {
                otherShowText[key] = value;
            }
        }
        public static string GetOtherShowText(string key)
        {
            // A missing key yields an empty string, never null.
            if (otherShowText.TryGetValue(key, out string value))
            {
                return value;
            }
            return "";
        }

        static int fengHuoTaiLevel = 0;
        public static void SetFengHuoTaiLevel(int lv)
        {
            fengHuoTaiLevel = lv;
        }
        public static int GetFengHuoTaiLevel()
        {
            return fengHuoTaiLevel;
        }

        /// <summary>
        /// Only the two keyed sprite dictionaries and the six fixed sprite arrays are emptied; the
        /// other tables here keep their entries.
        /// </summary>
        public static void Reset()
        {
            HeadIconSprites.Clear();
            BuildingIconSprites.Clear();
            ArmyTypeSprites = new Sprite[7];
            ArmyStateSprites = new Sprite[29];
            CityStateTypeSprites = new Sprite[6];
            HudSkineSprites = new Sprite[12];
            NpcCityTypeSprites = new Sprite[14];
            TitleTypeSprites = new Sprite[5];
        }

        static Sprite[] HudSkineSprites = new Sprite[12];
        static Color[] HudSkineColors = new Color[12];
        /// <summary>
        /// The color is stored even when the sprite fails to load; the enum value cast to byte must
        /// be below 12 or the array index throws.
        /// </summary>
        public static void SetFlowHudSkin(PlayerGuildStatus type, string path,Color color)
        {
            var loadres = libx.Assets.LoadAsset(path, typeof(Sprite));
            if (loadres.asset != null)
            {
                HudSkineSprites[(byte)type] = loadres.asset as Sprite;
            }
            HudSkineColors[(byte)type] = color;
        }
        /// <summary>
        /// Types of 12 or more change neither target; txt is used without a null check.
        /// </summary>
        public static void ShowFlowHudSkin(byte type, UnityEngine.UI.Image im, UnityEngine.UI.Graphic txt)
        {
            if (type < 12)
            {
                if (im && HudSkineSprites[type])
                {
                    im.sprite = HudSkineSprites[type];
                }
                txt.color = HudSkineColors[type];
            }
        }

        static Sprite[] NpcCityTypeSprites = new Sprite[14];
        static Sprite[] CityStateTypeSprites = new Sprite[6];
        static string[] CityStateTypeNames = new string[6];
        static Color[] CityStateTypeNamesColor = new Color[6];
        /// <summary>
        /// Name and color are stored even when the sprite load fails; the type value must be below
        /// 6.
        /// </summary>
        public static void SetCityStateType(CityStateType type, string path, string name, Color color)
        {
            var loadres = libx.Assets.LoadAsset(path, typeof(Sprite));
            if (loadres.asset != null)
            {
                CityStateTypeSprites[(byte)type] = loadres.asset as Sprite;
            }
            CityStateTypeNames[(byte)type] = name;
            CityStateTypeNamesColor[(byte)type] = color;
        }
        public static void ShowCityStateType(byte type, UnityEngine.UI.Image im, TMPro.TextMeshProUGUI txt, int cot)
        {
            if (type < 6)
            {
                if (im && CityStateTypeSprites[type])
                {
                    im.sprite = CityStateTypeSprites[type];
                }
                // A positive count is appended to the name, so a name N with cot 3 shows "Nx3".
                if (cot > 0)
                {
                    txt.text = $"{CityStateTypeNames[type]}x{cot}";
                }
                else
                {
                    txt.text = CityStateTypeNames[type];
                }
            }
        }
        /// <summary>
        /// The type must be below 14, the array size.
        /// </summary>
        public static void SetNpcCityType(byte type, string path)
        {
            var loadres = libx.Assets.LoadAsset(path, typeof(Sprite));
            if (loadres.asset != null)
            {
                NpcCityTypeSprites[type] = loadres.asset as Sprite;
            }
        }
        public static void ShowNpcCityType(byte type, UnityEngine.UI.Image im)
        {
            if (type < 14 && im && NpcCityTypeSprites[type])
            {
                im.sprite = NpcCityTypeSprites[type];
            }
        }

        static string[] BuildingStateTypeNames = new string[7];
        public static void SetBuildingStateTypeName(BuildingStateType state, string name)
        {
            BuildingStateTypeNames[(byte)state] = name;
        }
        public static void ShowBuildingState(byte state, TMPro.TextMeshProUGUI txt)
        {
            // States of 7 or more clear the text.
            if (state < 7)
            {
                txt.text = BuildingStateTypeNames[state];
            }
            else
            {
                txt.text = "";
            }
        }

        static Sprite[] TitleTypeSprites = new Sprite[5];
        static string[] TitleTypeNames = new string[5];
        public static void SetTitleType(TitleType type, string path, string name)
        {
            var loadres = libx.Assets.LoadAsset(path, typeof(Sprite));
            if (loadres.asset != null)
            {
                TitleTypeSprites[(byte)type] = loadres.asset as Sprite;
            }
            TitleTypeNames[(byte)type] = name;
        }
        public static void ShowTitleType(byte type, UnityEngine.UI.Image im, TMPro.TextMeshProUGUI txt)
        {
            if (type < 5)
            {
                if (im && TitleTypeSprites[type])
                {
                    im.sprite = TitleTypeSprites[type];
                }
                // An unset or empty name leaves the text as it is.
                if (txt && !string.IsNullOrEmpty(TitleTypeNames[type]))
                {
                    txt.text = TitleTypeNames[type];
                }
            }
        }

        /// <summary>
        /// A layer name and a resource name inside that layer, as resolved by MapLayerManager.
        /// </summary>
        public struct Model
        {
            public string layer;
            public string res;
        }
        static Dictionary<int, Model> NpcCityModel = new Dictionary<int, Model>(10);
        static Dictionary<int, Model> PlayerCityModel = new Dictionary<int, Model>(10);
        static Dictionary<int, Model> AdvBuildModel = new Dictionary<int, Model>(10);
        public static void SetNpcModel(int key, string layer, string res)
        {
            NpcCityModel[key] = new Model { layer = layer, res = res };
        }
        public static bool GetNpcModel(int key, out Model model)
        {
            return NpcCityModel.TryGetValue(key, out model);
        }
        public static void SetPlayerModel(int key, string layer, string res)
        {
            PlayerCityModel[key] = new Model { layer = layer, res = res };
        }
        public static bool GetPlayerModel(int key, out Model model)
        {
            return PlayerCityModel.TryGetValue(key, out model);
        }
        public static void SetAdvBuildModel(int id, int state, string layer, string res)
        {
            // Packs id and state into one key, for example id 12 with state 3 gives 123; a state
            // of 10 or more would collide with the next id, and GetAdvBuild expects the packed
            // key.
            int key = id * 10 + state;
            AdvBuildModel[key] = new Model { layer = layer, res = res };
        }
        public static bool GetAdvBuild(int key, out Model model)
        {
            return AdvBuildModel.TryGetValue(key, out model);
        }

        [CSharpCallLua]
        public delegate LuaTable LuaGetResAddr(int id);
        public static LuaTable GetResAddr(int id)
        {
            // Each call runs require, which returns the module already loaded in the Lua state,
            // and then calls its Get function with the id.
            return (LuaEnvironment.Instance().LuaEnv.DoString("return require('Data/ConfigData/Resources')", "chunk")[0] as LuaTable).Get<LuaGetResAddr>("Get")(id);
        }
        [CSharpCallLua]
        public delegate LuaTable LuaGetCityType(int id);
        public static LuaTable GetNpcCityType(int id)
        {
            return (LuaEnvironment.Instance().LuaEnv.DoString("return require('Data/ConfigData/CityNpc')", "chunk")[0] as LuaTable).Get<LuaGetCityType>("Get")(id);
        }
    }

    public class Building
    {
        /// <summary>
        /// Must be set through SetGridInfo before SetVisible, Update or Render runs.
        /// </summary>
        private GridInfo gridInfo;
        /// <summary>
        /// The map-layer element currently shown, or null.
        /// </summary>
        private MapLayerElement render;
        public int Key
        {
            get
            {
                // -1 marks a building that has no grid yet.
                if(gridInfo != null)
                {
                    return GridInfoMethods.SGetKey(gridInfo.pos.x, gridInfo.pos.y);
                }
                return -1;
            }
        }

        /// <summary>
        /// 1 while visible, 0 after hiding or Destroy.
        /// </summary>
        public short RefCount
        {
            get;
            protected set;
        }
        FlowGameUnitBuilding buidingHud;
        public void SetGridInfo(GridInfo info)
        {
            gridInfo = info;
        }

        public void SetVisible(bool bVisible)
        {
            // Hiding leaves the render element in place and only restores resource points. The
            // points under refGrids are always restored. For type 3 with CityType 0 the method
            // stops there; otherwise type 2 and 3 grids also restore the point at their own
            // position.
            RefCount = (short)(bVisible ? 1 : 0);
            if (bVisible)
            {
                Render();
            }
            else
            {
                if(gridInfo.buildInfo != null)
                {
                    if(gridInfo.buildInfo.refGrids != null && gridInfo.buildInfo.refGrids.Length > 0)
                    {                        
                        foreach (var r in gridInfo.buildInfo.refGrids)
                        {
                            MonoSingleton<SceneManager>.Instance.RestoreResourcePoint(GridInfoMethods.SGetKey2(r));
                        }
                    }
                    if (gridInfo.type == 3 && gridInfo.CityType == 0)
                    {
                        return;
                    }
                    else if(gridInfo.type == 3 || gridInfo.type == 2)
                    {
                        MonoSingleton<SceneManager>.Instance.RestoreResourcePoint(GridInfoMethods.SGetKey2(gridInfo.pos));
                    }
                    
                }                
            }
        }

        private void RemoveRender()
        {
            // The element is hidden and then removed from its renderer, and the reference is
            // cleared even when no renderer is found.
            if(render != null)
            {
                MapLayerRenderer layer = render.Render;
                if(layer != null)
                {
                    layer.HideElement(render);
                    layer.RemoveElement(render);
                }
            }
            render = null;
        }

        public void Destroy()
        {
            RefCount = 0;         
            RemoveRender();  
            buidingHud?.RecycleTemp();
            buidingHud = null;
        }
        
        public void Update(long serverTime)
        {
            // Passed by ref to each Show call, which can therefore change it.
            Vector2 offset = MapPositionHelper.CaulculateTilePosBias(gridInfo.pos);
            
            if(gridInfo.resInfo != null)
            {
                if(buidingHud == null)
                {
                    buidingHud = PoolManager.GetBuildHud(GridInfoMethods.GetOwner(gridInfo));
                    if (buidingHud != null)
                    {
                        buidingHud.SetActive(true);
                    }
                    
                }
                buidingHud.ShowResBuildInfo(gridInfo, ref offset, serverTime);
                buidingHud.ShowState(gridInfo, serverTime);
                buidingHud.ShowTitle(gridInfo);
            }
            else if (gridInfo.type == 4 && 
                (gridInfo.ownerInfo == null || gridInfo.ownerInfo.owner == 0) || gridInfo.type == 3)
            {
                if (buidingHud == null)
                {
                    buidingHud = PoolManager.GetBuildHud(GridInfoMethods.GetOwner(gridInfo));
                    buidingHud.SetActive(true);
                }               
                buidingHud.ShowNpcCityInfo(gridInfo, ref offset, serverTime);
                buidingHud.ShowState(gridInfo, serverTime);
                buidingHud.ShowTitle(gridInfo);
            }
            else
            if (gridInfo.type == 1 || gridInfo.type == 2 || (gridInfo.type == 4 && 
                gridInfo.ownerInfo != null && gridInfo.ownerInfo.owner != 0))
            {
                if (buidingHud == null)
                {
                    buidingHud = PoolManager.GetBuildHud(GridInfoMethods.GetOwner(gridInfo));
                    if(buidingHud != null)
                    buidingHud.SetActive(true);
                }
                
                buidingHud.ShowPlayerInfo(gridInfo, ref offset, serverTime);
                buidingHud.ShowState(gridInfo, serverTime);
                buidingHud.ShowTitle(gridInfo);
            }
            else
            {
                if (buidingHud == null)
                {
                    buidingHud = PoolManager.GetBuildHud(GridInfoMethods.GetOwner(gridInfo));
                    buidingHud.SetActive(true);
                }
                
                buidingHud.ShowOnlyCancel(gridInfo,ref offset, serverTime);
                buidingHud.ShowState(gridInfo, serverTime);
                buidingHud.ShowTitle(gridInfo);
            }
            
        }
                
        /// <summary>
        /// The layer and resource of the last element created; Render compares them so an unchanged
        /// model is not rebuilt.
        /// </summary>
        string currentLayer;
        string currentRes;
        private void NewRender(ref CacheData.Model model, ref Vector2 worldPos)
        {
            // The old element is always removed first, so an empty res leaves the grid with no
            // element.
            RemoveRender();
            if (!string.IsNullOrEmpty(model.res))
            {
                var layer = MonoSingleton<MapLayerManager>.Instance.GetLayer(model.layer);
                if (layer != null)
                {
                    var res = layer.GetRes(model.res);
                    if (res == null)
                    {
                        Debug.LogError("layer.GetRes " + model.res + " failed,at layer: " + layer.Name);
                    }
                    // The element is created even when GetRes returned null, after the error is
                    // logged.
                    render = layer.Renderer.NewElement<MapLayerResources>(res, worldPos);
                    if (render != null)
                    {
                        layer.Renderer.ShowElement(render, true);
                    }
                }
                // Recorded whether or not the layer was found, so the same model is not retried
                // until it changes.
                currentLayer = model.layer;
                currentRes = model.res;
            }
        }

        private void Render()
        {
            CacheData.Model model;
            Vector2 worldPos = MapPositionHelper.CaulculateTilePosBias(gridInfo.pos);
            
            // Type-4 grids, and type-3 grids with no build info or not under construction or
            // upgrade, use the NPC model looked up by resID.
            if (gridInfo.type == 4 ||
                (gridInfo.type == 3 && (gridInfo.buildInfo == null ||
                (gridInfo.buildInfo.buildStateEndTime == 0 && gridInfo.buildInfo.UpGrade == 0))))
            {
                if(CacheData.GetNpcModel(gridInfo.resID, out model) && 
                    (model.layer != currentLayer || model.res != currentRes))
                {
                    NewRender(ref model, ref worldPos);
                }            
            }
            else if(gridInfo.type == 1 || gridInfo.type == 2 || gridInfo.type == 3)
            {
                int model_id = gridInfo.buildInfo.buildingID;
                long end_time = gridInfo.buildInfo.buildStateEndTime;
                long serverTime = Network.GameConnection.Instance().GetServerSeconds();
                // While construction is still running on server time, the fixed "cheng[1]"
                // resource from the Building layer is shown; after that the player model for the
                // building ID is used.
                if (end_time > serverTime)
                {
                    MapLayer layer = MonoSingleton<MapLayerManager>.Instance.GetLayer("Building");
                    var res = layer.GetRes("cheng[1]");
                    if (res != null && (res.Name != currentRes || layer.Name != currentLayer))
                    {
                        model = new CacheData.Model { layer = layer.Name, res = res.Name };
                        NewRender(ref model, ref worldPos);
                    }
                }
                else if(CacheData.GetPlayerModel(model_id,out model))
                {
                    if (model.layer != currentLayer || model.res != currentRes)
                    {
                        NewRender(ref model, ref worldPos);
                    }
                }
            } 
            
            // Hides the resource points the building covers, which SetVisible(false) later
            // restores. For a type-2 grid, or a type-3 grid whose grid config type is at most 2000
            // or whose CityType is 0, the point at the grid's own position is hidden too.
            if(gridInfo.buildInfo != null && gridInfo.type != 0)
            {
                if(gridInfo.buildInfo.refGrids != null && gridInfo.buildInfo.refGrids.Length > 0)
                {
                    foreach(var r in gridInfo.buildInfo.refGrids)
                    {
                        MonoSingleton<SceneManager>.Instance.DestroyReourcePoint(GridInfoMethods.SGetKey2(r));
                    }
                }
                
                int key = GridInfoMethods.SGetKey2(gridInfo.pos);
                var info = MonoSingleton<SceneManager>.Instance.GetGridConfig(key);
                if(gridInfo.type == 2 || (gridInfo.type == 3 &&
                    (info.type <= 2000 || gridInfo.CityType == 0)))
                {
                    MonoSingleton<SceneManager>.Instance.DestroyReourcePoint(GridInfoMethods.SGetKey2(gridInfo.pos));
                }
            }


        }
    }
}
