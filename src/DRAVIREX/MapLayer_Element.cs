/*
 * Holds a map layer that owns named resources, byte-keyed projection entries and a renderer, plus
 * the elements drawn from those resources. MapLayer.CreateNewLayer builds a layer together with
 * its renderer. NewRes creates or reuses resources by name, and Render refreshes every resource
 * before passing the command buffer to the renderer. Elements are bound to a resource and renderer
 * through Init, rebuild their Trans matrix from position, rotation and scale when a property
 * changes, and show or hide themselves through the renderer. Group elements create one child per
 * sub-resource and, on each Update, drive the children's visibility, position, scale and z bias
 * from keyframes sampled at a looping time.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

namespace DRAVIREX {
	public class MapLayer {
		protected int index = 0;
		private string name;
		public string Name {
			get { return name; }
			set { name = value; }
		}
		public int Index {
			get { return index; }
			set { index = value; }
		}

		public enum LayerResType {
			LayerRes_Static = 0,
			LayerRes_Animate = 1,
			LayerRes_Group = 2,
		}

		public enum LayerType {
			Layer_FreePosition = 0,
			Layer_Tile = 1,
			Layer_TileBias = 2,
		}
		protected LayerType type;
		public LayerType PosType {
			get { return type; }
			internal set { type = value; }
		}

		protected bool visible = true;
		public bool Visible {
			get { return visible; }
			set { visible = value; }
		}
		/// <summary>
		/// Resources keyed by their Name; NewRes is the only path shown that fills it, and Reset,
		/// Destroy and RemoveRes call Destroy on an entry before dropping it.
		/// </summary>
		protected Dictionary<string, MapLayerResources> resMap = new Dictionary<string, MapLayerResources>();
		/// <summary>
		/// resProjMaps and resProjDNMaps are kept in step by byte id: AddResProj, SwapResProj and
		/// RemoveResProj change both, while ChangeResProjDataName touches only the data-name map.
		/// </summary>
		protected Dictionary<byte,string> resProjMaps=new Dictionary<byte, string>();
		protected Dictionary<byte, string> resProjDNMaps = new Dictionary<byte, string>();
		public bool IsBlendLayer = false;
		public byte[] dynamicProjs;
		protected MapLayerRenderer layerRenderer;
		public MapLayerRenderer Renderer {
			get { return layerRenderer; }
		}
		/// <summary>
		/// Each resource gets RefreshSub before drawing, so sub-resources are current when the
		/// renderer reads them. Blend layers use the renderer overload without the layer index.
		/// </summary>
		public void Render(UnityEngine.Rendering.CommandBuffer cbuffer) {
			if (!visible) return;
			foreach (var r in resMap) {
				r.Value.RefreshSub();
			}
			if (IsBlendLayer) {
				layerRenderer.Render(cbuffer);
			} else {
				layerRenderer.Render(index, cbuffer);
			}
		}
		/// <summary>
		/// Unlike Destroy, this also empties both projection maps, resets the renderer and drops
		/// dynamicProjs.
		/// </summary>
		public void Reset() {
			foreach (var r in resMap) {
				r.Value.Destroy();
			}
			resMap.Clear();
			resProjMaps.Clear();
			resProjDNMaps.Clear();
			layerRenderer.Reset();
			dynamicProjs = null;
		}

		/// <summary>
		/// An existing name is returned as is when its type matches and yields null when it does
		/// not, so one name never maps to two resource types.
		/// </summary>
		public MapLayerResources NewRes(string name, LayerResType resType) {
			if (resMap.ContainsKey(name)) {
				if (resMap[name].ResType != resType) {
					return null;
				} else {
					return resMap[name];
				}
			}

			MapLayerResources newRes = null;
			switch (resType) {
			case LayerResType.LayerRes_Static:
				newRes = new MapLayerResourcesStatic(name);
				break;

			case LayerResType.LayerRes_Animate:
				newRes = new MapLayerResourcesAnimate(name);
				break;
            case LayerResType.LayerRes_Group:
                newRes = new MapLayerResourcesGroup(name);
                break;
			}
			if (newRes == null) return null;
			resMap.Add(newRes.Name, newRes);
			return newRes;

		}
        /// <summary>
        /// Builds only static resources; other types return null. It does no lookup first, so an
        /// existing name makes Dictionary.Add throw.
        /// </summary>
        protected virtual MapLayerResources NewRes(string name, string defStr, LayerResType resType) {
            MapLayerResources newRes = null;
            switch (resType) {
                case LayerResType.LayerRes_Static:
                    newRes = new MapLayerResourcesStatic(name);
                    break;
            }
            if (newRes == null) return null;
            resMap.Add(newRes.Name, newRes);
            return newRes;
        }
        public MapLayerResources[] GetAllRes() {
            return resMap.Values.ToArray();
        }
		public MapLayerResources GetRes(string name) {
			if (!resMap.ContainsKey(name)) return null;
			return resMap[name];
		}
        public virtual void RemoveRes(string name) {
            if (!resMap.ContainsKey(name)) return;
            resMap[name].Destroy();
            resMap.Remove(name);
        }
		/// <summary>
		/// Clears resources only; projection maps and the renderer are left as they are.
		/// </summary>
		public void Destroy() {
			foreach (var r in resMap) {
				r.Value.Destroy();
			}
			resMap.Clear();
		}

		/// <summary>
		/// Layers must come from here, since Render and Reset call the renderer that is created and
		/// set only in this method.
		/// </summary>
		public static MapLayer CreateNewLayer(string _name, LayerType type) {
			MapLayer ml = new MapLayer();
			ml.PosType = type;
			ml.name = _name;
			ml.layerRenderer = new MapLayerRenderer(ml);
			return ml;
		}

  	    /// <summary>
  	    /// A repeated id is ignored, so the first name and data name stay in place.
  	    /// </summary>
  	    public void AddResProj(byte id, string name, string dataName) {
			if (!resProjMaps.ContainsKey(id)) {
				resProjMaps.Add(id, name);
				resProjDNMaps.Add(id, dataName);
			}
		}

		public void ChangeResProjDataName(byte id, string dataName) {
			if (resProjDNMaps.ContainsKey(id)) {
				resProjDNMaps[id] = dataName;
			}
		}

        /// <summary>
        /// Both ids must exist. Names and data names are exchanged, then every occurrence in
        /// dynamicProjs is rewritten, e.g. {3, 5, 3} becomes {5, 3, 5} when swapping 3 and 5.
        /// </summary>
        public void SwapResProj(byte id, byte target) {
            if (resProjMaps.ContainsKey(id) && resProjMaps.ContainsKey(target)) {
                var temp = resProjMaps[id];
                resProjMaps[id] = resProjMaps[target];
                resProjMaps[target] = temp;
                temp= resProjDNMaps[id];
                resProjDNMaps[id] = resProjDNMaps[target];
                resProjDNMaps[target] = temp;
                byte[] ids = dynamicProjs;
                for (int i = 0; i < ids.Length; i++) {
                    if (ids[i] == id) {
                        ids[i] = target;
                    } else if (ids[i] == target) {
                        ids[i] = id;
                    }
                }
            }
        }

		/// <summary>
		/// Missing ids give an empty string instead of null, and GetResProjDataName does the same.
		/// </summary>
		public string GetResProj(byte id) {
			if (resProjMaps.ContainsKey(id)) {
				return resProjMaps[id];
			} else return "";
		}
		public string GetResProjDataName(byte id) {
			if (resProjDNMaps.ContainsKey(id)) {
				return resProjDNMaps[id];
			} else return "";
		}

		public byte[] GetAllResProj() {
			return resProjMaps.Keys.ToArray();
		}

		public void RemoveResProj(byte id) {
			resProjMaps.Remove(id);
			resProjDNMaps.Remove(id);
		}
    }
    #region 物件类
    /// <summary>
    /// Base for anything a layer draws: the bound resource, the renderer that shows it and the
    /// world matrix Trans built in Update.
    /// </summary>
    public abstract class MapLayerElement : RenderableObject
    {
        protected MapLayerResources res;
        public MapLayerResources Resource {
            get { return res; }
        }

        protected MapLayerRenderer layerRender;
        public MapLayerRenderer Render {
            get { return layerRender; }
        }

        public Matrix4x4 Trans;

        public virtual void Update(float time, Matrix4x4 parentTrans, bool force = false) { }

        /// <summary>
        /// Set by a parent group's visibility keyframes; the group's OnShow re-shows only children
        /// whose flag is true.
        /// </summary>
        internal bool keyVis = true;

        public virtual void OnHide() { }
        public virtual void OnShow() { }
    }

    public class MapLayerElement<T> : MapLayerElement where T : MapLayerResources
	{

        /// <summary>
        /// Must be called before the element is shown, since OnVisibleChanged and Update reach the
        /// renderer and resource set here.
        /// </summary>
        public virtual void Init (T _res, MapLayerRenderer _layerRender) {
            res = _res;
            layerRender = _layerRender;
        }

        /// <summary>
        /// On show, the forced Update with an identity parent rebuilds Trans even when no property
        /// changed.
        /// </summary>
        public override void OnVisibleChanged (bool v) {
            if (v) {
                layerRender?.ShowElement (this);
                Update (0, Matrix4x4.identity, true);
            } else {
                layerRender?.HideElement (this);
            }
        }


        /// <summary>
        /// Trans is the parent matrix times TRS of the rendering position, a rotation of rotate
        /// degrees about the Z axis, and scale. It is rebuilt only when a property changed or force
        /// is set, and the change flag is then cleared.
        /// </summary>
        public override void Update (float _time, Matrix4x4 parentTrans, bool force = false) {
            if (changeProp || force) {
                Trans = parentTrans
                    * Matrix4x4.TRS (GetRenderingPos (), Quaternion.AngleAxis (rotate, Vector3.forward), scale);
            }
            this.changeProp = false;
        }

    }

    public class MapLayerElementAnimate : MapLayerElement<MapLayerResourcesAnimate>
	{
		protected int startFrame;
        protected int frameCount = 1;
        protected int frameBias = -1;

        protected float time;

		/// <summary>
		/// Area size is the frame size in pixels divided by pixelsPerUnit, e.g. 64 by 32 at 32
		/// pixels per unit gives 2 by 1 units.
		/// </summary>
		public override void Init (MapLayerResourcesAnimate _res, MapLayerRenderer _layerRender) {
			base.Init (_res, _layerRender);

			startFrame = _res.startFrame;
			frameCount = _res.frameCount;
            SetFrameInfo (-1);

            area.size = new Vector2 (_res.FrameSize.x, _res.FrameSize.y) / _res.pixelsPerUnit;
        }
        /// <summary>
        /// -1 picks a random bias from 0 up to frameCount/2, excluding the upper bound; any other
        /// value wraps by frameCount, e.g. 11 with 8 frames gives 3.
        /// </summary>
        public void SetFrameInfo(int _frameBias) {
            frameBias = (_frameBias == -1)
                ? UnityEngine.Random.Range (0, frameCount / 2)
                : _frameBias % frameCount;
        }

        public int StartFrame { get { return startFrame;} }
		public int FrameCount { get {return frameCount;}}
		public int FrameBias { get {return frameBias;}}
		#region MapLayerElement members

        public float Time { get { return time; } }

        /// <summary>
        /// Time is stored on every call, while Trans is rebuilt only on a property change or force,
        /// as in the base class.
        /// </summary>
        public override void Update (float _time, Matrix4x4 parentTrans, bool force = false) {
            time = _time;

            if (changeProp || force) {
                Trans = parentTrans
                    * Matrix4x4.TRS (GetRenderingPos (), Quaternion.AngleAxis (rotate, Vector3.forward), scale);
            }
            this.changeProp = false;


        }

        /// <summary>
        /// Only the size is scaled; the rect's position stays at area.position.
        /// </summary>
        public override Rect GetBoundingRect () {
			var re = new Rect (area.position, area.size);
			re.size *= scale;
			return re;
		}

		public override void OnVisibleChanged(bool v)
		{
			if(v)
			{
				layerRender?.ShowElement(this, true);
            }
			else
			{
				layerRender?.HideElement(this);
			}
		}

		/// <summary>
		/// Every direct move also shows the element again through OnVisibleChanged(true).
		/// </summary>
		public override void SetPositionDirect(Vector2 pos, Vector2 size = default(Vector2))
		{
			base.SetPositionDirect(pos, size);
			OnVisibleChanged(true);
		}
		#endregion
	}

    public class MapLayerElementGroup : MapLayerElement<MapLayerResourcesGroup>
	{
        /// <summary>
        /// subElements and subPosition are parallel lists: index i holds a child and the position
        /// it was created at, and removals in Update drop both entries together.
        /// </summary>
        List<MapLayerElement> subElements = new List<MapLayerElement>();
        List<Vector2> subPosition = new List<Vector2>();
        protected float time;

        /// <summary>
        /// Seconds added to the incoming time in Update; Init sets a random one on nested groups.
        /// </summary>
        public float TimeBias = 0;

        private Bounds areaB;
        public Bounds Bounds {
            get { return areaB; }
        }
        /// <summary>
        /// Keyframe indices reset to 255 for each child in Update; 255 marks that no later key was
        /// found.
        /// </summary>
        private byte posKey = 0, scaleKey = 0, zKey = 0, visKey = 0;

        public float Time { get { return time; } }

        /// <summary>
        /// Setting the color also pushes the same value to every child.
        /// </summary>
        public override Vector4 Color {
            get { return base.Color; }
            set {
                base.Color = value;
                foreach (var subE in subElements) {
                    subE.Color = value;
                }
            }
        }

        /// <summary>
        /// Returns a new array, so changes to it do not affect the group's list.
        /// </summary>
        public MapLayerElement[] SubElements { get { return subElements.ToArray (); } }

        /// <summary>
        /// Creates one child per entry in subResTrans, chosen by the matching sub-resource's type,
        /// and gives it that entry's z order, position and a scale equal to the group's Scale times
        /// the entry's scale. Each child's bounds are merged into areaB, which starts as a
        /// zero-size box at the origin, and the area size is taken from the result.
        /// </summary>
        public override void Init(MapLayerResourcesGroup _res, MapLayerRenderer _layerRender) {
            base.Init(_res, _layerRender);
            for (int i = 0; i < _res.subResTrans.Count; i++) {
                MapLayerElement newLe = null;
                Bounds subB = default (Bounds);
                if (_res.subResources [i] is MapLayerResourcesAnimate) {
                    newLe = new MapLayerElementAnimate ();
                    var nle = (_res.subResources [i] as MapLayerResourcesAnimate);
                    (newLe as MapLayerElementAnimate).Init (nle, _layerRender);
                    (newLe as MapLayerElementAnimate).SetFrameInfo (_res.subResTrans [i].frameBias);
                    // Animated children get a box twice their frame size in units, centred at
                    // minus half that size.
                    var size = new Vector2 (nle.FrameSize.x / (float)nle.pixelsPerUnit * 2f, nle.FrameSize.y / (float)nle.pixelsPerUnit * 2f);
                    subB = new Bounds (-size / 2, size);
                } else if (_res.subResources [i] is MapLayerResourcesStatic) {
                    newLe = new MapLayerElement<MapLayerResourcesStatic> ();
                    (newLe as MapLayerElement<MapLayerResourcesStatic>).Init (_res.subResources [i] as MapLayerResourcesStatic, _layerRender);
                    subB = (_res.subResources [i] as MapLayerResourcesStatic).GetSprite ().bounds;
                } else if (_res.subResources [i] is MapLayerResourcesGroup) {
                    newLe = new MapLayerElementGroup ();
                    (newLe as MapLayerElementGroup).Init (_res.subResources [i] as MapLayerResourcesGroup, _layerRender);
                    subB = (newLe as MapLayerElementGroup).Bounds;
                    (newLe as MapLayerElementGroup).TimeBias = UnityEngine.Random.Range (0, (_res.subResources [i] as MapLayerResourcesGroup).animLength);
                }

                if (newLe != null) {
                    newLe.ZBias = _res.subResTrans [i].zOrder;
                    newLe.SetPositionDirect(_res.subResTrans [i].position, subB.size);
                    subElements.Add(newLe);
                    subPosition.Add(_res.subResTrans [i].position);
                    newLe.Scale = Scale * _res.subResTrans [i].scale;
                }
                // Runs even when no child was created, so areaB still takes in the default empty
                // bounds.
                areaB.Encapsulate (subB);

            }
            area.size = areaB.size;
        }

        /// <summary>
        /// Hiding also hides each child, while showing only shows the group itself.
        /// </summary>
        public override void OnVisibleChanged(bool v) {
            if(v) {
                layerRender?.ShowElement(this, true);
            } else {
                layerRender?.HideElement(this);
                foreach (var e in subElements) {
                    layerRender?.HideElement(e);
                }
            }


        }

        /// <summary>
        /// After moving the group, every child returns to the position it was created at; keyframed
        /// positions come back on the next Update.
        /// </summary>
        public override void SetPosition(Vector2 pos, Vector2 size = default (Vector2)) {

            base.SetPosition(pos, size);
            for (int i = 0; i < subElements.Count; i++) {
                subElements [i].SetPositionDirect (subPosition [i]);

            }

        }

        public override void SetPositionDirect(Vector2 pos, Vector2 size = default (Vector2)) {
            base.SetPositionDirect(pos, size);
            for (int i = 0; i < subElements.Count; i++) {
                subElements [i].SetPositionDirect (subPosition [i]);

            }
        }

        /// <summary>
        /// Trans is rebuilt before the visibility check, so a hidden group still gets its matrix
        /// but does not touch its children.
        /// </summary>
        public override void Update(float _time, Matrix4x4 parentTrans, bool force = false) {
            if (changeProp || force) {
                Trans = parentTrans
                    * Matrix4x4.TRS (GetRenderingPos (), Quaternion.AngleAxis (rotate, Vector3.forward), scale);
            }
            if(isVisible == 0) {
                return;
            }
            _time += TimeBias;

            var gRes = res as MapLayerResourcesGroup;


                       // Groups with an animation length of at most 0.01 have no keyframe
                       // playback: children are updated with the raw time and the method returns.
                       if (gRes.animLength <= 0.01f) {
                           time = _time;

                           for (int i = 0; i < subElements.Count; i++) {
                               if (subElements [i].Resource.Destroied) {
                                   subElements.RemoveAt (i);
                                   subPosition.RemoveAt (i);
                                   i--;
                                   continue;
                               }
                               subElements [i].Update (_time, Trans, changeProp | force);
                           }
                           changeProp = false;
                           return;
                       }

                       // Past the end, the sampling time loops, e.g. length 2 and time 5.3 give
                       // 1.3. Children still receive the unwrapped time.
                       if (_time > gRes.animLength + 0.01f) {
                           time = _time % gRes.animLength;

                           for (int i = 0; i < subElements.Count; i++) {
                               if (subElements [i].Resource.Destroied) {
                                   subElements.RemoveAt (i);
                                   subPosition.RemoveAt (i);
                                   i--;
                                   continue;
                               }
                               subElements [i].Update (_time, Trans, changeProp | force);
                           }
                       } else {
                           time = _time;
                       }

                for (int i = 0; i < subElements.Count; i++) {
                    if (subElements [i].Resource.Destroied) {
                        subElements.RemoveAt (i);
                        subPosition.RemoveAt (i);
                        i--;
                        continue;
                    }
                    // Every index is reset for each child so a result from the previous child
                    // cannot carry over.
                    posKey = 255;
                    scaleKey = 255;
                    zKey = 255;
                    visKey = 255;

                    // Visibility is stepped rather than interpolated: the key in force is the last
                    // one whose time is not after time, and when no later key exists the index is
                    // clamped to the last key.
                    var viskeys = gRes.subResTrans [i].viskeyframes;
                    if (viskeys != null && viskeys.Count >= 2) {
                        var num = viskeys.Count;
                        for (byte index = 0; index < num; index++) {
                            if (time < viskeys [index].time) {
                                visKey = (byte)(index - 1);
                                break;
                            }
                        }
                        visKey = (byte)Math.Min (visKey, num - 1);
                        var vis = viskeys[visKey].visible;
                        subElements [i].keyVis = vis;
                        subElements [i].SetVisible (vis);
                        subElements [i].OnVisibleChanged(vis && Visible);
                        // A hidden child skips its remaining keyframes, its Update and the
                        // ShowElement call below.
                        if (!vis) continue;
                    }

                    // Position is interpolated in the segment that starts at posKey, clamped to
                    // num - 2 so posKey + 1 is valid. With keys at 0, 1 and 2 and time 1.5, posKey
                    // is 1 and the lerp value is 0.5.
                    var keys = gRes.subResTrans [i].poskeyframes;
                    if (keys != null && keys.Count >= 2) {
                        var num = keys.Count;
                        for (byte index = 0; index < num; index++) {
                            if (time < keys [index].time) {
                                posKey = (byte)(index - 1);
                                break;
                            }
                        }
                        posKey = (byte)Math.Min (posKey, num - 2);
                        float lerpValue = (time - keys [posKey].time) / (keys [posKey + 1].time - keys [posKey].time);
                        // Clamping keeps times past the last key at the last key's position.
                        lerpValue = Mathf.Clamp (lerpValue, 0, 1);
                        var lerpPos = Vector2.Lerp (keys [posKey].position, keys [posKey + 1].position, lerpValue);
                        subElements [i].SetPositionDirect (lerpPos, default (Vector2));
                    }

                    // Scale uses the same segment search, and the sampled value is multiplied by
                    // the group's Scale.
                    var scalekeys = gRes.subResTrans [i].scalekeyframes;
                    if (scalekeys != null && scalekeys.Count >= 2) {
                        var num = scalekeys.Count;
                        for (byte index = 0; index < num; index++) {
                            if (time < scalekeys [index].time) {
                                scaleKey = (byte)(index - 1);
                                break;
                            }
                        }
                        scaleKey = (byte)Math.Min (scaleKey, num - 2);
                        var lerpValue = (time - scalekeys [scaleKey].time) / (scalekeys [scaleKey + 1].time - scalekeys [scaleKey].time);
                        lerpValue = Mathf.Clamp (lerpValue, 0, 1);
                        var lerpScale = Vector2.Lerp (scalekeys [scaleKey].scale, scalekeys [scaleKey + 1].scale, lerpValue);
                        subElements [i].Scale = Scale * lerpScale;
                    }

                    // The z bias is interpolated as a float between the z orders of the two keys
                    // around time.
                    var zkeys = gRes.subResTrans [i].zkeyframes;
                    if (zkeys != null && zkeys.Count >= 2) {
                        var num = zkeys.Count;
                        for (byte index = 0; index < num; index++) {
                            if (time < zkeys [index].time) {
                                zKey = (byte)(index - 1);
                                break;
                            }
                        }
                        zKey = (byte)Math.Min (zKey, num - 2);
                        var lerpValue = (time - zkeys [zKey].time) / (zkeys [zKey + 1].time - zkeys [zKey].time);
                        lerpValue = Mathf.Clamp (lerpValue, 0, 1);
                        var lerpZ = Mathf.Lerp (zkeys [zKey].zOrder, zkeys [zKey + 1].zOrder, lerpValue);
                        subElements [i].ZBias = lerpZ;
                    }

                    // The child gets the group's Trans as its parent matrix and is forced to
                    // rebuild when the group itself changed.
                    subElements [i].Update (_time, Trans, changeProp | force);
                    layerRender?.ShowElement(subElements[i]);

                }
                changeProp = false;

        }

        /// <summary>
        /// Only children whose last visibility keyframe left them visible are shown again.
        /// </summary>
        public override void OnShow() {
            for (int i = 0; i < subElements.Count; i++) {
                var ele = subElements [i];
                if (ele.keyVis)
                    layerRender?.ShowElement (ele);
            }

        }
        public override void OnHide() {
            for (int i = 0; i < subElements.Count; i++) {
                layerRender?.HideElement (subElements [i]);
            }
        }

        /// <summary>
        /// As with animated elements, the size is scaled and the position is not.
        /// </summary>
        public override Rect GetBoundingRect() {
			var re = new Rect (area.position, area.size);
			re.size *= scale;
			return re;
		}
	}

    #endregion
}
