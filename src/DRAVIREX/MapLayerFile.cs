/*
 * Saves a layered 2D map to disk and loads it back. On disk it is a JSON index file that lists the
 * layer files and the path lines, one JSON file per layer, and one JSON file per layer resource
 * inside a folder named after the layer, all under ResPath. Save walks the MapLayerManager
 * singleton's layers and calls SaveLayer for each; SaveResource is called separately for each
 * resource. Load reads the index, then LoadLayer and LoadResource rebuild layers, resources,
 * elements and resource projections through that singleton. LoadBinaray is a coroutine that reads
 * a packed binary form of the same data, yielding between slices and reporting progress.
 */
using ET;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace DRAVIREX
{
    public static class MapLayerFile
    {
        /// <summary>
        /// 当前版本号
        /// </summary>
        private static int Version = 1;
        /// <summary>
        /// Root folder for every file this class saves and loads. Load replaces it with the folder
        /// of the index file it opens, so later LoadLayer, LoadResource and save calls resolve
        /// against that folder.
        /// </summary>
        public static string ResPath = Application.persistentDataPath + "/Assets/SGResources/MapGraphics";
        /// <summary>
        /// 保存层
        /// </summary>
        /// <param name="layer"></param>
        public static void SaveLayer(MapLayer layer)
        {
            // The layer file sits directly in ResPath, so layer "Ground" becomes ResPath +
            // "/Ground.json". Backslashes become forward slashes so the prefix stripping below
            // lines up with dir. Nothing here creates the folder, so ResPath must already exist,
            // which Save ensures before calling this.
            string filePath = Path.Combine(ResPath, layer.Name + ".json");
            filePath = filePath.Replace("\\", "/");
            string dir = Path.GetDirectoryName(filePath);

            LayerDef def = new LayerDef();
            def.version = Version;
            def.name = layer.Name;
            def.layerType = layer.PosType.ToString();
            def.visible = layer.Visible;
            def.blend = layer.IsBlendLayer;
            def.index = layer.Index;
            // Only the resource file names are recorded here; the resource files themselves are
            // written by SaveResource.
            MapLayerResources[] resList = layer.GetAllRes();
            List<MapLayerResources> resSet = new List<MapLayerResources>(resList);
            def.layerResNames = new string[resList.Length];
            for (int i = 0; i < resList.Length; ++i)
            {
                // Each name is made relative to ResPath. With dir = ResPath, layer "Ground" and
                // resource "Tree", the full path is dir + "/Ground/Tree.json", and cutting dir
                // plus one slash leaves "Ground/Tree.json". LoadLayer joins this back onto
                // ResPath.
                string resPath = Path.Combine(dir, layer.Name, resList[i].Name + ".json");
                resPath = resPath.Replace("\\", "/");
                def.layerResNames[i] = resPath.Substring(dir.Length + 1);
            }

            // Elements refer to their resource by name only. On load, LoadLayer looks each name up
            // in the rebuilt layer and drops any element whose resource is not found.
            MapLayerElement[] elelist = layer.Renderer.RegElements;
            def.layerElements = new LayerElementDef[elelist.Length];
            for (int i = 0; i < elelist.Length; ++i)
            {
                LayerElementDef elementdef = new LayerElementDef();
                elementdef.resName = elelist[i].Resource.Name;
                elementdef.position = elelist[i].GetPosition();
                elementdef.zorder = elelist[i].ZBias;
                elementdef.rotate = elelist[i].Rotate;
                def.layerElements[i] = elementdef;
            }

            // The resource projection table has one entry per type byte, holding that type's
            // resource name and data name. LoadLayer re-registers these entries only when the
            // dynamic byte data below is also present.
            byte[] typelist = layer.GetAllResProj();
            def.resTypeList = new DynamicLayerResType[typelist.Length];
            for (int i = 0; i < typelist.Length; ++i)
            {
                DynamicLayerResType elementdef = new DynamicLayerResType();
                elementdef.type = typelist[i];
                elementdef.resName = layer.GetResProj(elementdef.type);
                elementdef.dataName = layer.GetResProjDataName(elementdef.type);
                def.resTypeList[i] = elementdef;
            }

            List<DynamicLayerRes> datalist = new List<DynamicLayerRes>();
            // The layer's dynamicProjs bytes are copied into def.resList, so the JSON holds a
            // snapshot. When the array is null, resList keeps its default, and LoadLayer's length
            // check then decides not to restore any projections.
            if(layer.dynamicProjs != null)
            {
                byte[] dynamicdata = layer.dynamicProjs;
                DynamicLayerRes res = new DynamicLayerRes();
                res.data = new byte[dynamicdata.Length];
                System.Array.Copy(dynamicdata, res.data, dynamicdata.Length);
                datalist.Add(res);
                def.resList = res;
            }

            // Pretty-printed JSON; any existing file at this path is overwritten.
            string jsonStr = JsonUtility.ToJson(def, true);
            File.WriteAllText(filePath, jsonStr);
        }
        /// <summary>
        /// 保存地图数据
        /// </summary>
        /// <param name="SaveLayers"></param>
        public static void Save( bool SaveLayers = true )
        {
            // CreateDirectory makes ResPath and any missing parents, and does nothing if the
            // folder exists. This is the step that guarantees SaveLayer's target folder exists.
            string filePath = ResPath;
            Directory.CreateDirectory(filePath);

            LayerList list = new LayerList();
            list.version = Version;
            list.mapSize = MapPositionHelper.MapSize;
            // Layer file names are stored in the manager's index order, which LoadLayer later
            // follows. With SaveLayers false only the index is rewritten, and the layer files
            // already on disk are used as they are.
            int layerCount = MonoSingleton<MapLayerManager>.Instance.GetLayerNum();
            list.layerFileNames = new string[layerCount];
            for (int i = 0; i < layerCount; ++i)
            {
                list.layerFileNames[i] = MonoSingleton<MapLayerManager>.Instance.GetLayer(i).Name + ".json";
                list.layerFileNames[i] = list.layerFileNames[i].Replace("\\", "/");

                if (SaveLayers)
                    SaveLayer(MonoSingleton<MapLayerManager>.Instance.GetLayer(i));
            }

            // Path lines are stored inline in the index file rather than in separate files.
            MapPathPoints[] paths = MonoSingleton<MapLayerManager>.Instance.PathList;
            list.pathLines = new PathLine[paths.Length];
            for (int i = 0; i < paths.Length; i++)
            {
                list.pathLines[i] = new PathLine();
                list.pathLines[i].name = paths[i].Name;
                list.pathLines[i].linePoints = paths[i].Points;
            }

            string jsonStr = JsonUtility.ToJson(list, true);
            // The index file is named after the last folder of ResPath. For the default path,
            // GetFileNameWithoutExtension(".../MapGraphics") returns "MapGraphics", so the file
            // written is MapGraphics.json inside that folder.
            File.WriteAllText(Path.Combine(filePath, Path.GetFileNameWithoutExtension(filePath) + ".json"), jsonStr);
        }
        /// <summary>
        /// 保存资源
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="res"></param>
        public static void SaveResource(MapLayer layer, MapLayerResources res)
        {
            // The resource file goes into a subfolder named after its layer, matching the relative
            // names SaveLayer records. The folder is created here because SaveLayer only writes
            // the name.
            string filePath = Path.Combine(ResPath, layer.Name, res.Name + ".json");
            filePath = filePath.Replace("\\", "/");
            string dir = Path.GetDirectoryName(filePath);
            Directory.CreateDirectory(dir);

            LayerResource da = new LayerResource();
            da.Version = Version;
            da.resName = res.Name;
            da.type = res.ResType.ToString();
            da.blend = res.blend;
            // Only these three types fill type-specific fields; any other ResType saves just the
            // common fields. Each `as` cast assumes ResType matches the concrete resource class.
            switch (res.ResType)
            {
                case MapLayer.LayerResType.LayerRes_Static:
                    {
                        MapLayerResourcesStatic sres = res as MapLayerResourcesStatic;
                        da.spritePath = sres.Path;
                        da.spriteGUID = sres.GUID;
                        // The sprite's float pixelsPerUnit is truncated to an int, so 100.7 is
                        // stored as 100.
                        da.pixelsPerUnit = (int)sres.GetSprite().pixelsPerUnit;
                        da.packName = sres.PackName;
                        break;
                    }
                case MapLayer.LayerResType.LayerRes_Animate:
                    {
                        MapLayerResourcesAnimate anim = res as MapLayerResourcesAnimate;
                        da.spritePath = anim.Path;
                        da.spriteGUID = anim.GUID;
                        da.pixelsPerUnit = anim.pixelsPerUnit;
                        da.shadow = anim.shadow;
                        da.shadowPos = anim.shadowPos;
                        da.frameCount = anim.frameCount;
                        da.frameSize = anim.FrameSize;
                        da.texSize = anim.TexSize;
                        da.startFrame = anim.startFrame;
                        da.packName = anim.PackName;
                        break;
                    }
                case MapLayer.LayerResType.LayerRes_Group:
                    {
                        MapLayerResourcesGroup gres = res as MapLayerResourcesGroup;
                        da.animLength = gres.animLength;
                        // Each sub-resource is saved by name together with the transform at the
                        // same index, so subResTrans must have at least as many entries as
                        // subResources.
                        da.subResources = new LayerSubResource[gres.subResources.Count];
                        da.packName = gres.PackName;
                        for (int i = 0; i < gres.subResources.Count; ++i)
                        {
                            da.subResources[i] = new LayerSubResource();
                            da.subResources[i].resName = gres.subResources[i].Name;
                            da.subResources[i].position = gres.subResTrans[i].position;
                            da.subResources[i].scale = gres.subResTrans[i].scale;
                            da.subResources[i].zOrder = gres.subResTrans[i].zOrder;
                            da.subResources[i].frameBias = gres.subResTrans[i].frameBias;
                            // A keyframe list is copied only when it is non-null; otherwise that
                            // array field is left unset in the struct before serialization.
                            if (gres.subResTrans[i].poskeyframes != null)
                                da.subResources[i].posKeyframes = gres.subResTrans[i].poskeyframes.ToArray();
                            if (gres.subResTrans[i].scalekeyframes != null)
                                da.subResources[i].scaleKeyframes = gres.subResTrans[i].scalekeyframes.ToArray();
                            if (gres.subResTrans[i].zkeyframes != null)
                                da.subResources[i].zOrderKeyframes = gres.subResTrans[i].zkeyframes.ToArray();
                            if (gres.subResTrans[i].viskeyframes != null)
                                da.subResources[i].visibleKeyframes = gres.subResTrans[i].viskeyframes.ToArray();
                        }
                        break;
                    }
            }

            string jsonStr = JsonUtility.ToJson(da, true);
            File.WriteAllText(filePath, jsonStr);
        }
        /// <summary>
        /// 加载地图数据
        /// </summary>
        /// <param name="path"></param>
        public static void Load(string path)
        {
            // A missing index file only logs an error and leaves the manager unchanged.
            if (File.Exists(path))
            {
                // ResPath is reassigned before any layer is read so that the relative layer and
                // resource names resolve against this index's folder.
                ResPath = Path.GetDirectoryName(path);
                LayerList list = JsonUtility.FromJson<LayerList>(File.ReadAllText(path));
                MapPositionHelper.MapSize = list.mapSize;
                // Layers are added through the manager in the order the index lists them.
                foreach(string layerfilename in list.layerFileNames)
                {
                    LoadLayer(Path.Combine(ResPath , layerfilename));
                }

                if (list.pathLines != null)
                {
                    foreach(var pathline in list.pathLines)
                    {
                        // Each stored line becomes a new path on the manager, with its points
                        // added one at a time in stored order.
                        MapPathPoints newpath = MonoSingleton<MapLayerManager>.Instance.NewPath();
                        newpath.Name = pathline.name;
                        foreach (var linepoint in pathline.linePoints)
                        {
                            newpath.AddPoint(linepoint);
                        }
                    }
                }

                // Called once, after all layers and paths are in place.
                MonoSingleton<MapLayerManager>.Instance.UpdateCamera(false);

                Debug.Log("加载完成");
            }
            else
            {
                Debug.LogError("加载失败！" + path);
            }
        }
        /// <summary>
        /// 加载层
        /// </summary>
        /// <param name="path"></param>
        private static void LoadLayer(string path)
        {
            if (File.Exists(path))
            {
                LayerDef def = JsonUtility.FromJson<LayerDef>(File.ReadAllText(path));
                MapLayer layer = null;
                // layerType holds the enum member name that SaveLayer wrote with ToString, so
                // matching is by exact string. A renamed enum member would no longer match files
                // saved earlier.
                if(def.layerType == MapLayer.LayerType.Layer_FreePosition.ToString())
                {
                    layer = MonoSingleton<MapLayerManager>.Instance.AddLayer(def.name, MapLayer.LayerType.Layer_FreePosition);
                }
                else if (def.layerType == MapLayer.LayerType.Layer_Tile.ToString())
                {
                    layer = MonoSingleton<MapLayerManager>.Instance.AddLayer(def.name, MapLayer.LayerType.Layer_Tile);
                }
                else if (def.layerType == MapLayer.LayerType.Layer_TileBias.ToString())
                {
                    layer = MonoSingleton<MapLayerManager>.Instance.AddLayer(def.name, MapLayer.LayerType.Layer_TileBias);
                }

                layer.Index = def.index;
                layer.Visible = def.visible;
                layer.IsBlendLayer = def.blend;
                // LoadResource runs here with loadSub false, so each group resource gets null
                // placeholders for its sub-resources. A group may name resources that are listed
                // after it.
                foreach (var respath in def.layerResNames)
                {
                    LoadResource(layer, Path.Combine(ResPath, respath));
                }



                // This second pass runs once every resource of the layer exists. Each group's
                // placeholders are replaced by position using subResourceNames. This works because
                // LoadResource added exactly one null per name, keeping the two lists
                // index-aligned.
                foreach(var thisres in layer.GetAllRes())
                {
                    if(thisres.ResType == MapLayer.LayerResType.LayerRes_Group)
                    {
                        MapLayerResourcesGroup thisgroup = thisres as MapLayerResourcesGroup;
                        for (int j = 0; j < thisgroup.subResourceNames.Count; j++)
                        {
                            thisgroup.subResources[j] = layer.GetRes(thisgroup.subResourceNames[j]);
                        }
                    }
                }

                // Elements are created only after the groups are resolved. An element whose
                // resource name is not found in the layer is skipped.
                foreach (var layerele in def.layerElements)
                {
                    MapLayerResources res = layer.GetRes(layerele.resName);
                    if (res != null)
                    {
                        MapLayerElement ele = layer.Renderer.NewElement(res, layerele.position);
                        ele.ZBias = layerele.zorder;
                        ele.Rotate = layerele.rotate;
                        layer.Renderer.RegElement(ele);
                    }
                }

                // Projections are restored only when both the dynamic bytes and the type table are
                // non-empty. Otherwise dynamicProjs is cleared to null and no AddResProj calls are
                // made.
                if(def.resList.data.Length != 0 && def.resTypeList.Length != 0)
                {
                    foreach (var layerele in def.resTypeList)
                    {
                        layer.AddResProj(layerele.type, layerele.resName , layerele.dataName);
                    }
                    // The layer receives its own copy of the bytes rather than the deserialized
                    // array.
                    layer.dynamicProjs = new byte[def.resList.data.Length];
                    System.Array.Copy(def.resList.data, layer.dynamicProjs, def.resList.data.Length);
                }
                else
                {
                    layer.dynamicProjs = null;
                }

                Debug.Log("层加载完成");
            }
            else
            {
                Debug.LogError("层加载失败！" + path);
            }
        }
        /// <summary>
        /// 加载资源
        /// </summary>
        /// <param name="path"></param>
        private static void LoadResource(MapLayer layer, string path , bool loadSub = false)
        {
            // A missing resource file logs an error and adds nothing to the layer; loading of the
            // other resources continues in LoadLayer.
            if (File.Exists(path))
            {
                LayerResource da = JsonUtility.FromJson<LayerResource>(File.ReadAllText(path));
                // The stored type name is matched as a string against the enum names. An
                // unrecognized type creates no resource but still reaches the completion log.
                if (da.type == MapLayer.LayerResType.LayerRes_Static.ToString())
                {
                    MapLayerResourcesStatic res = layer.NewRes(da.resName, MapLayer.LayerResType.LayerRes_Static) as MapLayerResourcesStatic;
                    // The sprite path is relative to ResPath. The image is read from disk now
                    // through LoadSpriteByIO, using the saved pixels per unit and a bottom-centre
                    // pivot.
                    res.SetSprite(da.spritePath,  LoadSpriteByIO(Path.Combine(ResPath, da.spritePath) , da.pixelsPerUnit));
                    res.GUID = da.spriteGUID;
                    // A resource saved with an empty GUID gets a fresh random one on each load.
                    if (string.IsNullOrEmpty(res.GUID))
                        res.GUID = System.Guid.NewGuid().ToString();
                    res.PackName = da.packName;
                    res.blend = da.blend;
                }
                else if (da.type == MapLayer.LayerResType.LayerRes_Animate.ToString())
                {
                    MapLayerResourcesAnimate res = layer.NewRes(da.resName, MapLayer.LayerResType.LayerRes_Animate) as MapLayerResourcesAnimate;
                    res.GUID = da.spriteGUID;
                    if (string.IsNullOrEmpty(res.GUID))
                        res.GUID = System.Guid.NewGuid().ToString();
                    res.shadow = da.shadow;
                    res.shadowPos = da.shadowPos;
                    res.startFrame = da.startFrame;
                    res.frameCount = da.frameCount;
                    res.PackName = da.packName;
                    res.pixelsPerUnit = da.pixelsPerUnit;
                    // The raw texture is loaded from disk and handed over with the saved frame
                    // size and full texture size.
                    res.SetTex(da.spritePath, LoadTexByIO(Path.Combine(ResPath , da.spritePath)), da.frameSize, da.texSize);
                    res.blend = da.blend;
                }
                else if (da.type == MapLayer.LayerResType.LayerRes_Group.ToString())
                {
                    MapLayerResourcesGroup res = layer.NewRes(da.resName, MapLayer.LayerResType.LayerRes_Group) as MapLayerResourcesGroup;
                    res.PackName = da.packName;
                    res.animLength = da.animLength;
                    // With loadSub true, each sub-resource is looked up at once, which relies on
                    // it already being in the layer. With loadSub false, a null is added instead.
                    // Either way, every name adds one slot, keeping subResources, subResourceNames
                    // and subResTrans at equal lengths.
                    foreach (var s in da.subResources)
                    {
                        if (loadSub)
                            res.subResources.Add(layer.GetRes(s.resName));
                        else
                            res.subResources.Add(null);
                        res.subResourceNames.Add(s.resName);
                        MapLayerResourcesGroup.ResTrans trans = new MapLayerResourcesGroup.ResTrans();
                        trans.position = s.position;
                        trans.scale = s.scale;
                        trans.zOrder = s.zOrder;
                        trans.frameBias = s.frameBias;
                        // new List<T>(array) copies the saved keyframes, and requires each
                        // keyframe array to be non-null.
                        trans.poskeyframes = new List<MapLayerResourcesGroup.PosKeyframe>(s.posKeyframes);
                        trans.scalekeyframes = new List<MapLayerResourcesGroup.ScaleKeyframe>(s.scaleKeyframes);
                        trans.zkeyframes = new List<MapLayerResourcesGroup.ZOrderKeyframe>(s.zOrderKeyframes);
                        trans.viskeyframes = new List<MapLayerResourcesGroup.VisibleKeyframe>(s.visibleKeyframes);
                        res.subResTrans.Add(trans);
                    }
                    res.blend = da.blend;
                }

                Debug.Log("资源加载完成");
            }
            else
            {
                Debug.LogError("资源加载失败！" + path);
            }
        }
        public static Texture2D LoadTexByIO(string path)
        {
            // The whole file is read into memory before decoding; the stream is closed as soon as
            // the bytes are in hand.
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            fileStream.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, (int)fileStream.Length);
            fileStream.Close();
            fileStream.Dispose();
            fileStream = null;

            // This starting size is replaced: Texture2D.LoadImage resizes the texture to the
            // decoded image's own dimensions.
            int width = 300, height = 372;
            // Created without mipmaps and with linear colour space.
            Texture2D originTex = new Texture2D(width, height, TextureFormat.ARGB32, false, true);
            originTex.LoadImage(bytes);   //载入图片
            originTex.filterMode = FilterMode.Trilinear;

            // A second texture with the decoded size and format receives a copy through
            // Graphics.CopyTexture. The decoding texture is then destroyed, and only the copy is
            // returned.
            Texture2D resultTex = new Texture2D(originTex.width, originTex.height, originTex.format, false, true);
            resultTex.filterMode = FilterMode.Trilinear;
            Graphics.CopyTexture(originTex, resultTex);
            GameObject.Destroy(originTex);

            return resultTex;
        }
        public static Sprite LoadSpriteByIO(string path , int pixelPerUnit = 100)
        {
            Texture2D tex = LoadTexByIO(path);
            // The sprite covers the whole texture, with its pivot at the bottom centre (0.5, 0),
            // no extrusion and a full-rect mesh.
            Sprite thisSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0), pixelPerUnit, 0, SpriteMeshType.FullRect);
            return thisSprite;
        }
        public static System.Collections.IEnumerator LoadBinaray(byte[] buf, string basePath, System.Action<int,int> callback)
        {
            // Data comes from the manager's mapDataReader, and basePath prefixes every
            // Resources.Load path. Every field must be read in exactly the order and type it was
            // written; one wrong read shifts all later values.
            BinaryReader stream = MonoSingleton<MapLayerManager>.Instance.mapDataReader;

            int version = stream.ReadInt32();
            int fps = Application.targetFrameRate;
            // A targetFrameRate of -1 means the platform default, which this code treats as 60.
            if (fps == -1) fps = 60;
            // Bytes to read between yields: stream length / 250, divided by min(fps / 60, 1). For
            // a 500,000-byte stream at 60 fps this gives 2000 bytes; at 30 fps it gives 4000, so
            // slower targets read bigger slices per frame.
            long sliceCount = (long)(((stream.BaseStream.Length * 1f / 250f) / System.Math.Min((fps * 1f / 60f), 1f)));
            long currentPos = 0;
            // The version is the first int in the stream. A stream newer than Version ends the
            // coroutine before anything is built and without any callback.
            if (version > Version)
            {
                Debug.LogError("地图版本不匹配！！！");
                yield break;
            }

            int width = stream.ReadInt32();
            int height = stream.ReadInt32();
            MapPositionHelper.MapSize = new Vector2Int(width, height);

            int layerCount = stream.ReadInt32();
            if (callback != null)
                callback(0, (int)stream.BaseStream.Length / 1024);
            yield return Awaiters.FixedUpdate;
            //读取所有层
            for (int i = 0; i < layerCount; ++i)
            {
                string layername = stream.ReadString();
                int index = stream.ReadInt32();
                byte layertype = stream.ReadByte();
                bool visible = stream.ReadBoolean();
                bool blend = stream.ReadBoolean();
                MapLayer layer = null;
                // Type bytes 0, 1 and 2 map to FreePosition, Tile and TileBias.
                if (layertype == 0)
                {
                    layer = MonoSingleton<MapLayerManager>.Instance.AddLayer(layername, MapLayer.LayerType.Layer_FreePosition);
                }
                else if (layertype == 1)
                {
                    layer = MonoSingleton<MapLayerManager>.Instance.AddLayer(layername, MapLayer.LayerType.Layer_Tile);
                }
                else if (layertype == 2)
                {
                    layer = MonoSingleton<MapLayerManager>.Instance.AddLayer(layername, MapLayer.LayerType.Layer_TileBias);
                }

                layer.Index = index;
                layer.Visible = visible;
                layer.IsBlendLayer = blend;
                // Resource, element and projection sections are read only for visible layers, and
                // nothing is skipped for hidden ones. The stream must therefore carry those
                // sections only for layers flagged visible, or every later read would shift.
                if (layer.Visible)
                {
                    List<MapLayerResourcesGroup> groupres = new List<MapLayerResourcesGroup>();
                    int layerResNamesLen = stream.ReadInt32();
                    float startTimer = Time.realtimeSinceStartup;
                    for (int j = 0; j < layerResNamesLen; ++j)
                    {
                        // Each resource record starts with a name, a type byte, a blend flag and
                        // two floats, followed by the fields for that type.
                        string name = stream.ReadString();
                        byte type = stream.ReadByte();
                        bool resblend = stream.ReadBoolean();
                        Vector2 scale = Vector2.one;
                        scale.x = stream.ReadSingle();
                        scale.y = stream.ReadSingle();

                        float ltimer1 = Time.realtimeSinceStartup;
                        if (type == 0)
                        {
                            string pathname = stream.ReadString();
                            int unit = stream.ReadInt32();
                            string packname = stream.ReadString();
                            MapLayerResourcesStatic res = layer.NewRes(name, MapLayer.LayerResType.LayerRes_Static) as MapLayerResourcesStatic;
                            res.PackName = packname;
                            res.blend = resblend;

                            // The extension is stripped because Resources.Load takes asset paths
                            // without one, so "Maps/tree.png" becomes "Maps/tree". The path must
                            // contain a '.'; otherwise LastIndexOf returns -1 and Remove throws.
                            pathname = pathname.Remove(pathname.LastIndexOf('.'));
                            // The sprite is loaded from Resources under basePath rather than from
                            // disk as the JSON path does.
                            UnityEngine.Object o = Resources.Load(basePath + pathname, typeof(Sprite));
                            res.SetSprite(pathname, o as Sprite);
                        }
                        else if (type == 1)
                        {
                            string pathname = stream.ReadString();
                            // For this type the record is: path string, pixels-per-unit int, pack
                            // name, shadow flag, shadow x and y, start frame, frame count, frame
                            // size, then texture size.
                            pathname = pathname.Remove(pathname.LastIndexOf('.'));
                            int unit = stream.ReadInt32();
                            string packname = stream.ReadString();
                            MapLayerResourcesAnimate res = layer.NewRes(name, MapLayer.LayerResType.LayerRes_Animate) as MapLayerResourcesAnimate;
                            res.PackName = packname;
                            res.blend = resblend;
                            res.shadow = stream.ReadBoolean();
                            res.shadowPos.x = stream.ReadSingle();
                            res.shadowPos.y = stream.ReadSingle();
                            res.startFrame = stream.ReadInt32();
                            res.frameCount = stream.ReadInt32();
                            Vector2Int size = new Vector2Int();
                            size.x = stream.ReadInt32();
                            size.y = stream.ReadInt32();
                            Vector2Int texsize = new Vector2Int();
                            texsize.x = stream.ReadInt32();
                            texsize.y = stream.ReadInt32();
                            UnityEngine.Object o = Resources.Load(basePath + pathname, typeof(Sprite));
                            res.pixelsPerUnit = unit;
                            // The animation uses the texture behind the loaded sprite, along with
                            // the frame and texture sizes read above.
                            res.SetTex(pathname, (o as Sprite).texture, size, texsize);
                        }
                        else if (type == 2)
                        {
                            string packname = stream.ReadString();
                            MapLayerResourcesGroup res = layer.NewRes(name, MapLayer.LayerResType.LayerRes_Group) as MapLayerResourcesGroup;
                            res.PackName = packname;
                            res.blend = resblend;
                            res.animLength = stream.ReadSingle();
                            // Groups are collected so that their sub-resources can be resolved
                            // after every resource of this layer has been read.
                            groupres.Add(res);
                            int subResNum = stream.ReadInt32();
                            for (int t = 0; t < subResNum; ++t)
                            {
                                string subresname = stream.ReadString();
                                res.subResourceNames.Add(subresname);
                                MapLayerResourcesGroup.ResTrans trans = new MapLayerResourcesGroup.ResTrans();
                                trans.position.x = stream.ReadSingle();
                                trans.position.y = stream.ReadSingle();
                                trans.scale.x = stream.ReadSingle();
                                trans.scale.y = stream.ReadSingle();
                                trans.zOrder = stream.ReadSingle();
                                trans.frameBias = stream.ReadInt32();
                                int posKeyNum = stream.ReadInt32();
                                // The list is created only for a non-zero count. For zero it keeps
                                // the ResTrans default, which SaveResource's null checks also
                                // allow for.
                                if (posKeyNum > 0)
                                    trans.poskeyframes = new List<MapLayerResourcesGroup.PosKeyframe>();
                                for (int y = 0; y < posKeyNum; ++y)
                                {
                                    MapLayerResourcesGroup.PosKeyframe p = new MapLayerResourcesGroup.PosKeyframe();
                                    p.time = stream.ReadSingle();
                                    p.position.x = stream.ReadSingle();
                                    p.position.y = stream.ReadSingle();
                                    trans.poskeyframes.Add(p);
                                    // The slice check also runs inside each keyframe loop, so a
                                    // long run of keyframes still yields within the frame budget.
                                    if (stream.BaseStream.Position - currentPos > sliceCount)
                                    {
                                        currentPos = stream.BaseStream.Position;
                                        if (callback != null)
                                            callback((int)stream.BaseStream.Position / 1024, (int)stream.BaseStream.Length / 1024);
                                        yield return Awaiters.NextFrame;
                                    }
                                }
                                int scaleKeyNum = stream.ReadInt32();
                                if (scaleKeyNum > 0)
                                    trans.scalekeyframes = new List<MapLayerResourcesGroup.ScaleKeyframe>();
                                for (int y = 0; y < scaleKeyNum; ++y)
                                {
                                    MapLayerResourcesGroup.ScaleKeyframe p = new MapLayerResourcesGroup.ScaleKeyframe();
                                    p.time = stream.ReadSingle();
                                    p.scale.x = stream.ReadSingle();
                                    p.scale.y = stream.ReadSingle();
                                    trans.scalekeyframes.Add(p);
                                    if (stream.BaseStream.Position - currentPos > sliceCount)
                                    {
                                        currentPos = stream.BaseStream.Position;
                                        if (callback != null)
                                            callback((int)stream.BaseStream.Position / 1024, (int)stream.BaseStream.Length / 1024);
                                        yield return Awaiters.NextFrame;
                                    }
                                }
                                int zKeyNum = stream.ReadInt32();
                                if (zKeyNum > 0)
                                    trans.zkeyframes = new List<MapLayerResourcesGroup.ZOrderKeyframe>();
                                for (int y = 0; y < zKeyNum; ++y)
                                {
                                    MapLayerResourcesGroup.ZOrderKeyframe p = new MapLayerResourcesGroup.ZOrderKeyframe();
                                    p.time = stream.ReadSingle();
                                    p.zOrder = stream.ReadSingle();
                                    trans.zkeyframes.Add(p);
                                    if (stream.BaseStream.Position - currentPos > sliceCount)
                                    {
                                        currentPos = stream.BaseStream.Position;
                                        if (callback != null)
                                            callback((int)stream.BaseStream.Position / 1024, (int)stream.BaseStream.Length / 1024);
                                        yield return Awaiters.NextFrame;
                                    }
                                }
                                int vKeyNum = stream.ReadInt32();
                                if (vKeyNum > 0)
                                    trans.viskeyframes = new List<MapLayerResourcesGroup.VisibleKeyframe>();
                                for (int y = 0; y < vKeyNum; ++y)
                                {
                                    MapLayerResourcesGroup.VisibleKeyframe p = new MapLayerResourcesGroup.VisibleKeyframe();
                                    p.time = stream.ReadSingle();
                                    p.visible = stream.ReadBoolean();
                                    trans.viskeyframes.Add(p);
                                    if (stream.BaseStream.Position - currentPos > sliceCount)
                                    {
                                        currentPos = stream.BaseStream.Position;
                                        if (callback != null)
                                            callback((int)stream.BaseStream.Position / 1024, (int)stream.BaseStream.Length / 1024);
                                        yield return Awaiters.NextFrame;
                                    }
                                }
                                res.subResTrans.Add(trans);
                            }
                        }
                        // After each resource record, the coroutine yields once more than
                        // sliceCount bytes have been read since the last yield.
                        if (stream.BaseStream.Position - currentPos > sliceCount)
                        {
                            currentPos = stream.BaseStream.Position;
                            if (callback != null)
                                callback((int)stream.BaseStream.Position / 1024, (int)stream.BaseStream.Length / 1024);
                            yield return Awaiters.NextFrame;
                        }
                    }
                    // Sub-resources are appended by name in stored order once the layer's
                    // resources are all read, so each entry lines up with its subResTrans index.
                    foreach (var tempdata in groupres)
                    {
                        foreach (string n in tempdata.subResourceNames)
                        {
                            tempdata.subResources.Add(layer.GetRes(n));
                        }
                    }

                    int layerEleNum = stream.ReadInt32();
                    for (int j = 0; j < layerEleNum; ++j)
                    {
                        string name = stream.ReadString();
                        float tempfloatx = stream.ReadSingle();
                        float tempfloaty = stream.ReadSingle();
                        Vector2 pos = new Vector2(tempfloatx, tempfloaty);
                        float zbias = stream.ReadSingle();
                        float rotate = stream.ReadSingle();
                        // Each element record is: resource name, x, y, z bias, then rotation.
                        MapLayerElement ele = layer.Renderer.NewElement(layer.GetRes(name), pos);
                        ele.ZBias = zbias;
                        ele.Rotate = rotate;
                        layer.Renderer.RegElement(ele);
                        if (stream.BaseStream.Position - currentPos > sliceCount)
                        {
                            currentPos = stream.BaseStream.Position;
                            if (callback != null)
                                callback((int)stream.BaseStream.Position / 1024, (int)stream.BaseStream.Length / 1024);
                            yield return Awaiters.NextFrame;
                        }
                    }

                    // Projection records are: type byte, resource name, then data name.
                    int regNum = stream.ReadInt32();
                    for (int j = 0; j < regNum; ++j)
                    {
                        byte regnum = stream.ReadByte();
                        string regres = stream.ReadString();
                        string regdataname = stream.ReadString();
                        layer.AddResProj(regnum, regres , regdataname);
                        if (stream.BaseStream.Position - currentPos > sliceCount)
                        {
                            currentPos = stream.BaseStream.Position;
                            if (callback != null)
                                callback((int)stream.BaseStream.Position / 1024, (int)stream.BaseStream.Length / 1024);
                            yield return Awaiters.NextFrame;
                        }
                    }

                    // A final slice check runs at the end of each visible layer.
                    if (stream.BaseStream.Position - currentPos > sliceCount)
                    {
                        currentPos = stream.BaseStream.Position;
                        if (callback != null)
                            callback((int)stream.BaseStream.Position / 1024, (int)stream.BaseStream.Length / 1024);
                        yield return Awaiters.NextFrame;
                    }
                }
                layer = null;
            }

            // Called once, after every layer has been added.
            MonoSingleton<MapLayerManager>.Instance.FixIndex();

            // Path lines follow all layers: a count, then for each path its name, a point count
            // and x/y float pairs.
            int pathnum = stream.ReadInt32();
            for (int i = 0; i < pathnum; i++)
            {
                MapPathPoints pathline = MonoSingleton<MapLayerManager>.Instance.NewPath();
                pathline.Name = stream.ReadString();
                int num = stream.ReadInt32();
                for (int j = 0; j < num; j++)
                {
                    Vector2 newpoint;
                    newpoint.x = stream.ReadSingle();
                    newpoint.y = stream.ReadSingle();
                    pathline.AddPoint(newpoint);

                    if (stream.BaseStream.Position - currentPos > sliceCount)
                    {
                        currentPos = stream.BaseStream.Position;
                        if (callback != null)
                            callback((int)stream.BaseStream.Position / 1024, (int)stream.BaseStream.Length / 1024);
                        yield return Awaiters.NextFrame;
                    }
                }
            }

            // The final report passes equal done and total values, layerCount * 4 for both, rather
            // than kilobytes.
            if (callback != null)
                callback(layerCount * 4, layerCount * 4);

            // After one more frame, the manager's mapDataStream is closed and disposed; the reader
            // is not used again after this.
            yield return Awaiters.NextFrame;
            MonoSingleton<MapLayerManager>.Instance.mapDataStream.Close();
            MonoSingleton<MapLayerManager>.Instance.mapDataStream.Dispose();
        }
        /// <summary>
        /// Shape of the JSON index file. JsonUtility reads and writes public fields by name, so
        /// renaming a field stops older files from filling it.
        /// </summary>
        [System.Serializable]
        public struct LayerList
        {
            public int version;
            /// <summary>
            /// On load this is copied into MapPositionHelper.MapSize.
            /// </summary>
            public Vector2Int mapSize;
            /// <summary>
            /// Names relative to the index file's folder, in layer order, such as "Ground.json".
            /// </summary>
            public string[] layerFileNames;
            public PathLine[] pathLines;
        }
        [System.Serializable]
        public struct PathLine
        {
            public string name;
            public Vector2[] linePoints;
        }
        [System.Serializable]
        public struct DynamicLayer
        {
            public int version;
            public string layerName;
        }
        [System.Serializable]
        public struct DynamicLayerRes
        {
            public byte[] data;
        }
        [System.Serializable]
        public struct DynamicLayerResType
        {
            public byte type;
            public string resName;
            public string dataName;
        }
        [System.Serializable]
        public struct LayerDef
        {
            public int version;
            public string name;
            public string layerType;
            public bool visible;
            public bool blend;
            public int index;
            public string[] layerResNames;
            public LayerElementDef[] layerElements;
            public DynamicLayerResType[] resTypeList;
            public DynamicLayerRes resList;
        }
        [System.Serializable]
        public struct LayerElementDef
        {
            public string resName;
            public Vector2 position;
            public float zorder;
            public float rotate;
        }
        [System.Serializable]
        public struct LayerResource
        {
            public int Version;
            public string resName;
            public string type;
            public bool blend;
            public Vector2 scale;
            public string spritePath;
            public string spriteGUID;
            //sprite
            public int pixelsPerUnit;
            public string packName;
            //anim
            public Vector2Int frameSize;
            public Vector2Int texSize;
            public int startFrame;
            public int frameCount;
            public bool shadow;
            public Vector2 shadowPos;
            //group
            public float animLength;
            public LayerSubResource[] subResources;
        }
        [System.Serializable]
        public struct LayerSubResource
        {
            public string resName;
            public Vector2 position;
            public Vector2 scale;
            public float zOrder;
            public int frameBias;
            public MapLayerResourcesGroup.PosKeyframe[] posKeyframes;
            public MapLayerResourcesGroup.ScaleKeyframe[] scaleKeyframes;
            public MapLayerResourcesGroup.ZOrderKeyframe[] zOrderKeyframes;
            public MapLayerResourcesGroup.VisibleKeyframe[] visibleKeyframes;
        }
        [System.Serializable]
        public struct PosKeyframe
        {
            public float time;
            public Vector2 position;
        }
        [System.Serializable]
        public struct ScaleKeyframe
        {
            public float time;
            public Vector2 scale;
        }
        [System.Serializable]
        public struct VisibleKeyframe
        {
            public float time;
            public bool visible;
        }
        [System.Serializable]
        public struct ZOrderKeyframe
        {
            public float time;
            public float zOrder;
        }

        /// <summary>
        /// Static float shared across all callers, starting at zero.
        /// </summary>
        public static float startTimer = 0.0f;




    }
}
