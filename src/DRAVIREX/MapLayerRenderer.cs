/*
 * Keeps the drawable elements of one map layer and turns them into command-buffer draw calls.
 * NewElement picks an element class by the exact resource type. ShowElement files an element by
 * resource in currentRender and, if asked, in updateList, and HideElement undoes both. Tile-keyed
 * elements live in dynamics: UpdateDynamicElements and AddElement turn a flattened tile index into
 * a world position, then create and show the element. Update advances the elements in updateList
 * each frame, and the Render overloads batch the shown elements per resource, dropping those whose
 * resource is flagged destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

namespace DRAVIREX
{

    public class MapLayerRenderer
    {
        private MapLayer layer; public MapLayer Layer { get { return layer; } }
        /// <summary>
        /// Registry filled by RegElement and read through RegElements; rendering never reads it,
        /// and Reset clears it without destroying its members.
        /// </summary>
        private HashSet<MapLayerElement> layerElements = new HashSet<MapLayerElement>();

        /// <summary>
        /// Shown elements grouped by resource, so each resource's mesh and material can be drawn in
        /// instanced batches; a resource key stays here with an empty set after its elements are
        /// hidden.
        /// </summary>
        private Dictionary<MapLayerResources, HashSet<MapLayerElement>> currentRender = new Dictionary<MapLayerResources, HashSet<MapLayerElement>>();
        /// <summary>
        /// Elements advanced by Update every frame; filled by ShowElement when withupdate is true
        /// and emptied by HideElement.
        /// </summary>
        private HashSet<MapLayerElement> updateList = new HashSet<MapLayerElement>(); 
        /// <summary>
        /// Tile-keyed elements, the key being y * MapSize.x + x as decoded in UpdateDynamicElements
        /// and AddElement; at most one element per key.
        /// </summary>
        private Dictionary<int, MapLayerElement> dynamics = new Dictionary<int, MapLayerElement>();

        protected bool isStaticLayer = true;
        /// <summary>
        /// Staging buffers for one instanced batch, capped at 1000 entries per DrawMeshInstanced
        /// call; being static, every renderer instance writes the same arrays, so their contents
        /// only hold for the batch being built.
        /// </summary>
        private static Matrix4x4[] mats = new Matrix4x4[1000];
        private static MapLayerElement[] eles = new MapLayerElement[1000];
        /// <summary>
        /// Reused for every instanced batch in Render(int, CommandBuffer); SetProps rewrites its
        /// arrays before each draw.
        /// </summary>
        MaterialPropertyBlock props = new MaterialPropertyBlock();

        //缓存数组，当大量元素更新时避免lock掉HashSet
        MapLayerElement[] cache = new MapLayerElement[1];

        public MapLayerRenderer(MapLayer _layer)
        {
            layer = _layer;
        }

        public bool IsStaticLayer 
        {
            get{return isStaticLayer;}
            internal set
            {
                isStaticLayer = value;
            }
        }

        /// <summary>
        /// Tells whether a tile key currently has a dynamic element, whatever its resource.
        /// </summary>
        public bool isRender(int key)
        {
            return dynamics.ContainsKey(key);
        }

        //根据key来更新最新的动态绘制对象，会自动对比之前和之后的的更新，重复的不会创建销毁，差异的才会创建销毁
        public void UpdateDynamicElements(int[] disappears, int[] newPosList, MapLayerResources[] newResList)
        {
            // Removals run before additions, so a key listed in both arrays ends up with a fresh
            // element; unknown keys in disappears are ignored.
            foreach (var resKey in disappears)
            {
                if (dynamics.ContainsKey(resKey))
                {
                    HideElement(dynamics[resKey]);
                    dynamics[resKey].Destroy();
                    dynamics.Remove(resKey);
                }
            }
            // newResList is read by the same index as newPosList, so it must be at least as long.
            // A key that already exists is kept as is even if newResList names another resource;
            // AddElement is the method that swaps resources.
            for (int i = 0; i < newPosList.Length; i++)
            {
                if (!dynamics.ContainsKey(newPosList[i]))
                {
                    // Row-major decode: with MapSize.x = 100, key 305 gives tile (5, 3).
                    Vector2Int tilePos = new Vector2Int(newPosList[i] % MapPositionHelper.MapSize.x, newPosList[i] / MapPositionHelper.MapSize.x);
                    Vector2 pos = Vector2.zero;
                    // Bias layers use the biased tile position; other layers lift the tile
                    // position by half a tile height.
                    if (layer.PosType == MapLayer.LayerType.Layer_TileBias)
                    {
                        pos = MapPositionHelper.CaulculateTilePosBias(tilePos);
                    }
                    else
                    {
                        pos = MapPositionHelper.CaulculateTilePos(tilePos) + new Vector2(0, MapPositionHelper.HalfTileSize.y);
                    }
                    var newElement = NewElement(newResList[i], pos);
                    dynamics.Add(newPosList[i], newElement);
                    ShowElement(newElement, true);
                }
            }
        }

        /// <summary>
        /// Hides, destroys and forgets the dynamic element at a key; does nothing for an unknown
        /// key.
        /// </summary>
        public void RemoveElement(int key)
        {
            MapLayerElement element;
            if (dynamics.TryGetValue(key, out element))
            {
                HideElement(element);
                element.Destroy();
                dynamics.Remove(key);
            }
        }
        public void AddElement(int key, MapLayerResources res)
        {
            // Rebuilds only when the key is new or maps to a different resource; the same resource
            // leaves the element untouched. When the lookup fails, element is null and the
            // short-circuit skips reading its Resource.
            if (!dynamics.TryGetValue(key, out var element) || element.Resource != res)
            {
                // An existing element with another resource is hidden and destroyed before it is
                // replaced.
                if (element!=null)
                {
                    HideElement(element);
                    element.Destroy();
                }
                Vector2Int tilePos = new Vector2Int(key % MapPositionHelper.MapSize.x, key / MapPositionHelper.MapSize.x);
                Vector2 pos = Vector2.zero;
                if (layer.PosType == MapLayer.LayerType.Layer_TileBias)
                {
                    pos = MapPositionHelper.CaulculateTilePosBias(tilePos);
                }
                else
                {
                    pos = MapPositionHelper.CaulculateTilePos(tilePos) + new Vector2(0, MapPositionHelper.HalfTileSize.y);
                }
                var newElement = NewElement(res, pos);
                // Indexer assignment, not Add, because the key may already be present.
                dynamics[key] = newElement;
                ShowElement(newElement, true);
            }
        }

        /// <summary>
        /// If the layer returns null for the name, NewElement logs and returns null.
        /// </summary>
        public MapLayerElement NewLayerElement(string res, Vector2 worldPos)
        {
            var aRes = layer.GetRes(res);
            return NewElement(aRes, worldPos);
        }

        /// <summary>
        /// The element class is chosen by the resource's exact runtime type, so a subclass of any
        /// of the three types falls through to null. Elements are created but not shown; callers
        /// hand them to ShowElement.
        /// </summary>
        public MapLayerElement NewElement<T>(T res, Vector2 worldPos) where T : MapLayerResources
        {
            if (res == null)
            {
                UnityEngine.Debug.Log("res == null");
                return null;
            }
            if (res.GetType() == typeof(MapLayerResourcesStatic))
            {
                var e3 = new MapLayerElement<T>();
                e3.Init(res, this);
                e3.SetPosition(worldPos, res.size);
                return e3;
            }
            else if (res.GetType() == typeof(MapLayerResourcesAnimate))
            {
                // Animated and group elements are placed with SetPositionDirect, groups with a
                // zero size.
                var e2 = new MapLayerElementAnimate();
                e2.Init(res as MapLayerResourcesAnimate, this);
                e2.SetPositionDirect(worldPos, res.size);
                return e2;
            }
            else if (res.GetType() == typeof(MapLayerResourcesGroup))
            {
                var e = new MapLayerElementGroup();
                e.Init(res as MapLayerResourcesGroup, this);
                e.SetPositionDirect(worldPos, Vector2.zero);
                return e;
            }
            return null;
        }

        //移除指定的元素
        public void RemoveElement(MapLayerElement ele)
        {
            // Only hides and destroys; a dynamic element removed this way keeps its key in
            // dynamics, and its entry in layerElements is untouched.
            if (ele == null) return;
            HideElement(ele);
            ele.Destroy();
        }

        public List<MapLayerElement> SelectElements(Vector3 worldPos)
        {
            // Hit test against shown elements only, returned in hash-set order; Rect.Contains with
            // a Vector3 uses only x and y.
            var eles = new List<MapLayerElement>();
            foreach (var kv in currentRender)
            {
                foreach (var e in kv.Value)
                {
                    var r = e.GetBoundingRect();
                    if (r.Contains(worldPos))
                    {
                        eles.Add(e);
                    }
                }
            }
            return eles;
        }

        public void Reset()
        {
            // Clears the registry, hides and destroys every dynamic element, then destroys
            // whatever remains shown and drops all render and update bookkeeping.
            layerElements.Clear();
            // Passing every key as disappearing, with empty addition arrays, empties dynamics
            // through the normal hide-and-destroy path.
            UpdateDynamicElements(dynamics.Keys.ToArray(), new int[0] { }, new MapLayerResources[0] { });
            foreach (var kv in currentRender)
            {
                foreach (var e in kv.Value)
                {
                    // These are destroyed without HideElement, so OnHide is not called; the Clear
                    // below drops their sets.
                    e.Destroy();
                }
            }
            currentRender.Clear();
            updateList.Clear();
        }

        public void ResetDynamics()
        {
            // Same removal as in Reset, limited to dynamics.
            UpdateDynamicElements(dynamics.Keys.ToArray(), new int[0] { }, new MapLayerResources[0] { });
        }

        public void Update()
        {
            // Snapshots updateList into cache so an element's Update can show or hide elements,
            // changing the set, without breaking iteration; an element hidden mid-loop is still
            // updated this frame. The cache only grows: with 5 entries and length 1 it is resized
            // to 5 and kept.
            var updateCount = updateList.Count;
            if (updateCount > cache.Length)
            {
                Array.Resize(ref cache, updateList.Count);
            }
            updateList.CopyTo(cache);
            // Slots past updateCount hold stale entries from earlier frames and are not read.
            for (int i = 0; i < updateCount; i++)
            {
                cache[i].Update(Time.time, Matrix4x4.identity, false);
            }
        }

        /// <summary>
        /// Draws static-mesh resources one element at a time with RenderMaterail2, ordered by
        /// height.
        /// </summary>
        public void Render(CommandBuffer cbuffer)
        {
            List<MapLayerElement> staticMaterialElements = new List<MapLayerElement>();
            foreach (var kv in currentRender)
            {
                // Elements of a destroyed resource are copied to a list first because HideElement
                // removes them from the very set being enumerated.
                if (kv.Key.Destroied)
                {
                    var destroieds = new List<MapLayerElement>();
                    foreach (var es in kv.Value)
                    {
                        destroieds.Add(es);
                    }
                    foreach (var es in destroieds)
                    {
                        HideElement(es);
                        es.Destroy();
                    }
                    continue;
                }
                // A Mesh converts to true only when it is a live Unity object.
                if(kv.Key.StaticMesh)
                {
                    staticMaterialElements.AddRange(kv.Value.ToArray());
                }
            }
            // Descending by y + ZBias: an element at 5 is drawn before one at 2, so lower elements
            // are drawn over higher ones.
            staticMaterialElements.Sort((a, b) => { return (b.GetRenderingPos().y + b.ZBias).CompareTo(a.GetRenderingPos().y + a.ZBias); });
            var prop = new MaterialPropertyBlock();

            foreach (var e in staticMaterialElements)
            {
                // Each element gets its own SetProps call with count 1 and zorder 0 on a fresh
                // block.
                e.Resource.SetProps(prop, new MapLayerElement[1] { e }, 1, 0);
                cbuffer.DrawMesh(e.Resource.StaticMesh, e.Trans, e.Resource.RenderMaterail2, 0, 0, prop);
            }
        }

        /// <summary>
        /// Four passes over currentRender: non-blend, non-animated resources; non-blend resources
        /// whose ResType is not the enum default; blend static resources; then blend animated
        /// resources. Non-blend passes use RenderMaterail, blend passes RenderMaterail2.
        /// </summary>
        public void Render(int zorder, CommandBuffer cbuffer)
        {
            foreach (var kv in currentRender)
            {
                if (kv.Key.ResType == MapLayer.LayerResType.LayerRes_Animate)
                    continue;
                if (kv.Key.Destroied)
                {
                    var destroieds = new List<MapLayerElement>();
                    foreach (var es in kv.Value)
                    {
                        destroieds.Add(es);
                    }
                    foreach (var es in destroieds)
                    {
                        HideElement(es);
                        es.Destroy();
                    }
                    continue;
                }

                // Batches of up to 1000 instances: 2500 elements draw as 1000, 1000 and 500.
                // SetProps reads the same eles slots that the matrices were written to.
                if (kv.Key.StaticMesh && !kv.Key.blend)
                {
                    int count = 0;
                    foreach (var es in kv.Value)
                    {
                        mats[count] = es.Trans;
                        eles[count] = es;
                        count++;
                        if (count >= 1000)
                        {
                            kv.Key.SetProps(props, eles, 1000, zorder);
                            cbuffer.DrawMeshInstanced(kv.Key.StaticMesh, 0, kv.Key.RenderMaterail, 0, mats, 1000, props);
                            count = 0;
                        }
                    }
                    // Flushes the remainder that did not fill a batch.
                    if (count > 0 && kv.Key.StaticMesh)
                    {
                        kv.Key.SetProps(props, eles, count, zorder);
                        cbuffer.DrawMeshInstanced(kv.Key.StaticMesh, 0, kv.Key.RenderMaterail, 0, mats, count, props);
                    }
                }
            }

            foreach (var kv in currentRender)
            {
                // This pass filters on the enum's default ResType rather than on the animated
                // type.
                if (kv.Key.ResType == default(MapLayer.LayerResType))
                    continue;
                if (kv.Key.Destroied)
                {
                    var destroieds = new List<MapLayerElement>();
                    foreach (var es in kv.Value)
                    {
                        destroieds.Add(es);
                    }
                    foreach (var es in destroieds)
                    {
                        HideElement(es);
                        es.Destroy();
                    }
                    continue;
                }
                if (kv.Key.StaticMesh && !kv.Key.blend)
                {
                    int count = 0;
                    foreach (var es in kv.Value)
                    {
                        mats[count] = es.Trans;
                        eles[count] = es;
                        count++;
                        if (count >= 1000)
                        {
                            kv.Key.SetProps(props, eles, 1000, zorder);
                            cbuffer.DrawMeshInstanced(kv.Key.StaticMesh, 0, kv.Key.RenderMaterail, 0, mats, 1000, props);
                            count = 0;
                        }
                    }
                    if (count > 0 && kv.Key.StaticMesh)
                    {
                        kv.Key.SetProps(props, eles, count, zorder);
                        cbuffer.DrawMeshInstanced(kv.Key.StaticMesh, 0, kv.Key.RenderMaterail, 0, mats, count, props);
                    }
                }
            }

            foreach (var kv in currentRender)
            {
                // Blend resources are drawn after all non-blend ones, static before animated.
                if (!kv.Key.blend) continue;
                if (kv.Key is MapLayerResourcesStatic)
                {
                    int count = 0;
                    foreach (var es in kv.Value)
                    {
                        mats[count] = es.Trans;
                        eles[count] = es;
                        count++;
                        if (count >= 1000)
                        {
                            kv.Key.SetProps(props, eles, 1000, zorder);
                            cbuffer.DrawMeshInstanced(kv.Key.StaticMesh, 0, kv.Key.RenderMaterail2, 0, mats, 1000, props);
                            count = 0;
                        }
                    }
                    if (count > 0 && kv.Key.StaticMesh)
                    {
                        kv.Key.SetProps(props, eles, count, zorder);
                        cbuffer.DrawMeshInstanced(kv.Key.StaticMesh, 0, kv.Key.RenderMaterail2, 0, mats, count, props);
                    }
                }
            }

            foreach (var kv in currentRender)
            {
                if (!kv.Key.blend) continue;
                if (kv.Key is MapLayerResourcesAnimate)
                {
                    int count = 0;
                    foreach (var es in kv.Value)
                    {
                        mats[count] = es.Trans;
                        eles[count] = es;
                        count++;
                        if (count >= 1000)
                        {
                            kv.Key.SetProps(props, eles, 1000, zorder);
                            cbuffer.DrawMeshInstanced(kv.Key.StaticMesh, 0, kv.Key.RenderMaterail2, 0, mats, 1000, props);
                            count = 0;
                        }
                    }
                    if (count > 0 && kv.Key.StaticMesh)
                    {
                        kv.Key.SetProps(props, eles, count, zorder);
                        cbuffer.DrawMeshInstanced(kv.Key.StaticMesh, 0, kv.Key.RenderMaterail2, 0, mats, count, props);
                    }
                }
            }
        }

        public void ShowElement(MapLayerElement element, bool withupdate = true)
        {
            // Elements without a resource are ignored. Adding to the sets is idempotent, but
            // OnShow runs on every call, even for an element already shown.
            if (element.Resource == null)
            {
                return;
            }
            if (!currentRender.ContainsKey(element.Resource))
            {
                currentRender.Add(element.Resource, new HashSet<MapLayerElement>());
            }
            if (!currentRender[element.Resource].Contains(element))
            {
                currentRender[element.Resource].Add(element);
            }
            element.OnShow();
            if (withupdate)
            {
                if (!updateList.Contains(element))
                {
                    updateList.Add(element);
                }
            }
        }

        public void HideElement(MapLayerElement element)
        {
            if (element.Resource == null)
            {
                return;
            }
            // OnHide runs before removal; removing an element that was never in updateList is
            // harmless.
            element.OnHide();
            if (currentRender.ContainsKey(element.Resource))
            {
                currentRender[element.Resource].Remove(element);
            }

            updateList.Remove(element);
        }

        public void RegElement(MapLayerElement element)
        {
            // Null is ignored; a duplicate collapses because the registry is a set.
            if (element == null) return;
            layerElements.Add(element);
        }

        public void UnregElement(MapLayerElement element)
        {
            layerElements.Remove(element);
        }

        /// <summary>
        /// Builds a fresh array on each access, so callers can unregister while iterating it.
        /// </summary>
        public MapLayerElement[] RegElements { get { return layerElements.ToArray(); } }

    }
}
