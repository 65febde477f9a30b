/*
 * Describes the shared drawing resources that map layer elements point at: a mesh, two materials,
 * a type tag, a destroyed flag, a size and a blend flag. Each concrete type fills per-instance
 * shader data in SetProps, which the renderer calls with up to 1000 elements per instanced draw.
 * The animated type builds a sprite-sheet quad, with an optional shadow quad, plus two instancing
 * materials from one texture. The group type holds parallel lists of sub-resources, their names
 * and keyframed transforms, and can copy them from another group while swapping colour variants by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

namespace DRAVIREX
{
    /// <summary>
    /// One instance is shared by every element that uses it, and the renderer groups shown elements
    /// by this object.
    /// </summary>
    public abstract class MapLayerResources
    {
        protected string name;
        protected Mesh mesh;
        protected Material materail;
        protected Material materail2;
        protected MapLayer.LayerResType resType;
        /// <summary>
        /// Set by Destroy; the renderer checks it in Render and then hides and destroys every
        /// element still showing this resource.
        /// </summary>
        public bool Destroied;
        /// <summary>
        /// Passed by the renderer as the element size when static and animated elements are
        /// positioned.
        /// </summary>
        public Vector2 size;
        /// <summary>
        /// Routes the resource into the renderer's RenderMaterail2 passes instead of the
        /// RenderMaterail ones.
        /// </summary>
        public bool blend;

        public string Name { get { return name; } }
        public Mesh StaticMesh { get { return mesh; } }
        public Material RenderMaterail { get { return materail; } }
        public Material RenderMaterail2 { get { return materail2; } }
        public MapLayer.LayerResType ResType { get { return resType; } }
        public string PackName = "";

        public MapLayerResources(string _name)
        {
            name = _name;
        }

        /// <summary>
        /// Only flags the resource; subclasses release their Unity objects before calling this.
        /// </summary>
        internal virtual void Destroy()
        {
            Destroied = true;
        }

        //在图层编辑器修改图层完毕点击保存后，可以自动刷新其引用的资源对象
        public virtual void RefreshSub()
        {

        }

        /// <summary>
        /// Fills props for the first count entries of elements, count being at most 1000 in the
        /// renderer's batches.
        /// </summary>
        internal abstract void SetProps(MaterialPropertyBlock props, MapLayerElement[] elements, int count, int zorder);
    }

    public class MapLayerResourcesAnimate : MapLayerResources
    {
        Texture2D texture;
        /// <summary>
        /// Pixels per world unit used to scale the quad; like frameCount, startFrame, shadow and
        /// shadowPos, it only takes effect at the next UpdateMesh.
        /// </summary>
        public int pixelsPerUnit = 200;
        public int frameCount = 0;
        Vector2Int frameSize;
        Vector2Int texSize;
        string path;

        public string GUID;
        public int startFrame;
        public bool shadow;
        public Vector2 shadowPos = new Vector2(0, 0f);

        public string Path { get { return path; } }
        public Vector2Int FrameSize { get { return frameSize; } }
        public Vector2Int TexSize { get { return texSize; } }
        public Texture2D Texture { get { return texture; } }

        /// <summary>
        /// Per-instance buffers shared by all animated resources; they are always handed over
        /// whole, so the property block sees an array length of 1000 on every call.
        /// </summary>
        static Vector4[] vecs = new Vector4[1000];
        static Vector4[] colors = new Vector4[1000];

        public MapLayerResourcesAnimate(string _name) : base(_name)
        {
            resType = MapLayer.LayerResType.LayerRes_Animate;
        }

        /// <summary>
        /// Stores the sheet, rebuilds the mesh, then creates both instancing materials from shaders
        /// found by name; nothing of this resource can be drawn before this call.
        /// </summary>
        public void SetTex(string _path, Texture2D tex, Vector2Int _frameSize, Vector2Int _texSize)
        {
            this.texture = tex;
            this.path = _path;
            this.frameSize = _frameSize;
            this.texSize = _texSize;
            UpdateMesh();

            this.materail = new Material(Shader.Find("DRAVIREX/AnimateSprite"));
            materail.enableInstancing = true;
            this.materail.SetTexture("_MainTex", texture);
            this.materail2 = new Material(Shader.Find("DRAVIREX/AnimateSprite2"));
            materail2.enableInstancing = true;
            this.materail2.SetTexture("_MainTex", texture);
        }

        public void UpdateMesh()
        {
            // Rebuilds the shared mesh from the current fields; call it again after any of them
            // changes.
            List<Vector3> vertices = new List<Vector3>();
            List<Vector2> uv = new List<Vector2>();
            List<Vector2> uv2 = new List<Vector2>();
            List<Vector2> uv3 = new List<Vector2>();
            List<int> indices = new List<int>();
            List<Color> verticeColor = new List<Color>();
            Vector2 uvFactor = (Vector2)this.texSize;

            // Corners sit at ±frameSize / pixelsPerUnit: frameSize (200, 100) at 200 pixels per
            // unit gives x in ±1 and y in ±0.5.
            vertices.Add(new Vector3((-frameSize.x) / (float)pixelsPerUnit, (-frameSize.y) / (float)pixelsPerUnit, 0) );
            vertices.Add(new Vector3((frameSize.x) / (float)pixelsPerUnit, (-frameSize.y) / (float)pixelsPerUnit,0 ) );
            vertices.Add(new Vector3((-frameSize.x) / (float)pixelsPerUnit, (frameSize.y) / (float)pixelsPerUnit, 0) );
            vertices.Add(new Vector3((frameSize.x) / (float)pixelsPerUnit, (frameSize.y) / (float)pixelsPerUnit, 0) );

            // UVs cover one frame at the sheet's origin; frameSize (200, 100) on a (800, 400)
            // sheet spans 0 to 0.25 on both axes.
            uv.Add(new Vector2(0, 0) / uvFactor);
            uv.Add(new Vector2(frameSize.x, 0) / uvFactor);
            uv.Add(new Vector2(0, frameSize.y) / uvFactor);
            uv.Add(new Vector2(frameSize.x, frameSize.y) / uvFactor);

            // The normalised frame size travels in uv2 on every vertex.
            Vector2 norSize = (Vector2)frameSize / uvFactor;
            uv2.Add(norSize);
            uv2.Add(norSize);
            uv2.Add(norSize);
            uv2.Add(norSize);

            uv3.Add(new Vector2((float)frameCount, (float)startFrame)); //框数量 起始帧
            uv3.Add(new Vector2((float)frameCount, (float)startFrame)); //框数量 起始帧
            uv3.Add(new Vector2((float)frameCount, (float)startFrame)); //框数量 起始帧
            uv3.Add(new Vector2((float)frameCount, (float)startFrame)); //框数量 起始帧

            verticeColor.Add(Color.white);
            verticeColor.Add(Color.white);
            verticeColor.Add(Color.white);
            verticeColor.Add(Color.white);

            // The shadow quad keeps the sprite's bottom edge, moved by shadowPos, while its top
            // edge drops to -frameSize.y / (4 * pixelsPerUnit) and shifts left by frameSize.x /
            // (1.5 * pixelsPerUnit), giving a flattened, slanted copy.
            if (shadow)
            {
                // An angle of zero makes this rotation the identity.
                Quaternion quat = Quaternion.AngleAxis(0, Vector3.forward);
                vertices.Add(quat * new Vector3((-frameSize.x) / (float)pixelsPerUnit + shadowPos.x, (-frameSize.y) / (float)pixelsPerUnit + shadowPos.y, 0) );
                vertices.Add(quat * new Vector3((frameSize.x) / (float)pixelsPerUnit + shadowPos.x, (-frameSize.y) / (float)pixelsPerUnit + shadowPos.y , 0) );
                vertices.Add(quat * new Vector3((-frameSize.x) / (float)pixelsPerUnit - frameSize.x / (pixelsPerUnit * 1.5f) + shadowPos.x, -frameSize.y / (pixelsPerUnit * 4f) + shadowPos.y, 0) );
                vertices.Add(quat * new Vector3((frameSize.x) / (float)pixelsPerUnit - frameSize.x / (pixelsPerUnit * 1.5f) + shadowPos.x, -frameSize.y / (pixelsPerUnit * 4f) + shadowPos.y, 0) );

                uv.Add(new Vector2(0, 0) / uvFactor);
                uv.Add(new Vector2(frameSize.x, 0) / uvFactor );
                uv.Add(new Vector2(0, frameSize.y) / uvFactor );
                uv.Add(new Vector2(frameSize.x, frameSize.y) / uvFactor );

                uv2.Add(norSize);
                uv2.Add(norSize);
                uv2.Add(norSize);
                uv2.Add(norSize);

                uv3.Add(new Vector2((float)frameCount, (float)startFrame)); //框数量 起始帧
                uv3.Add(new Vector2((float)frameCount, (float)startFrame)); //框数量 起始帧
                uv3.Add(new Vector2((float)frameCount, (float)startFrame)); //框数量 起始帧
                uv3.Add(new Vector2((float)frameCount, (float)startFrame)); //框数量 起始帧

                // Black at 0.3 alpha, carried in the vertex colours.
                Color shadowColor = new Color(0, 0, 0, 0.3f);
                verticeColor.Add(shadowColor);
                verticeColor.Add(shadowColor);
                verticeColor.Add(shadowColor);
                verticeColor.Add(shadowColor);

                // The shadow's triangles are listed before the sprite's in the index buffer.
                indices.Add(4);
                indices.Add(6);
                indices.Add(5);
                indices.Add(6);
                indices.Add(7);
                indices.Add(5);

                // Same winding as the shadow: 0-2-1 and 2-3-1.
                indices.Add(0);
                indices.Add(2);
                indices.Add(1);
                indices.Add(2);
                indices.Add(3);
                indices.Add(1);

            }
            else
            {
                indices.Add(0);
                indices.Add(2);
                indices.Add(1);
                indices.Add(2);
                indices.Add(3);
                indices.Add(1);
            }


            // The previous mesh is destroyed before it is replaced, so the old Unity object is
            // released.
            if (mesh)
            {
                GameObject.Destroy(mesh);
            }
            mesh = new Mesh();
            mesh.vertices = vertices.ToArray();
            mesh.uv = uv.ToArray();
            mesh.uv2 = uv2.ToArray();
            mesh.uv3 = uv3.ToArray();
            mesh.triangles = indices.ToArray();
            mesh.colors = verticeColor.ToArray();
        }

        /// <summary>
        /// Releases the mesh and RenderMaterail, then flags the resource so renderers drop its
        /// elements on their next Render.
        /// </summary>
        internal override void Destroy()
        {
            GameObject.Destroy(mesh);
            GameObject.Destroy(materail);
            base.Destroy();
        }

        /// <summary>
        /// Packs each instance as (ZBias, zorder, FrameBias, Time) into _Extend and its colour into
        /// _Color; slots at count and beyond keep values from earlier batches. Elements are cast to
        /// MapLayerElementAnimate.
        /// </summary>
        internal override void SetProps(MaterialPropertyBlock props, MapLayerElement[] elements, int count, int zorder)
        {
            for (int i = 0; i < count; i++)
            {
                var e = elements[i] as MapLayerElementAnimate;
                vecs[i].x = e.ZBias;
                vecs[i].y = zorder;
                vecs[i].z = e.FrameBias;
                vecs[i].w = e.Time;
                colors[i] = e.Color;
            }
            props.SetVectorArray("_Extend", vecs);
            props.SetVectorArray("_Color", colors);
        }
    }




    public class MapLayerResourcesGroup : MapLayerResources
    {
        /// <summary>
        /// Placement of one sub-resource within the group, with optional keyframe tracks.
        /// </summary>
        public class ResTrans
        {
            public Vector2 position;
            public Vector2 scale;
            public float zOrder;
            public int frameBias = -1;

            public List<PosKeyframe> poskeyframes;
            public List<ScaleKeyframe> scalekeyframes;
            public List<ZOrderKeyframe> zkeyframes;
            public List<VisibleKeyframe> viskeyframes;

            public bool editorLock;

            /// <summary>
            /// Deep copy: each keyframe list is rebuilt from cloned keyframes, and a null list
            /// stays null.
            /// </summary>
            public ResTrans Clone()
            {
                var n = new ResTrans();
                n.position = position;
                n.scale = scale;
                n.zOrder = zOrder;
                n.frameBias = frameBias;

                if (poskeyframes != null)
                {
                    n.poskeyframes = new List<PosKeyframe>();
                    foreach (var f in poskeyframes) { n.poskeyframes.Add(f.Clone()); }
                }
                if (scalekeyframes != null)
                {
                    n.scalekeyframes = new List<ScaleKeyframe>();
                    foreach (var f in scalekeyframes) { n.scalekeyframes.Add(f.Clone()); }
                }
                if (zkeyframes != null)
                {
                    n.zkeyframes = new List<ZOrderKeyframe>();
                    foreach (var f in zkeyframes) { n.zkeyframes.Add(f.Clone()); }
                }
                if (viskeyframes != null)
                {
                    n.viskeyframes = new List<VisibleKeyframe>();
                    foreach (var f in viskeyframes) { n.viskeyframes.Add(f.Clone()); }
                }
                return n;
            }
        }

        [Serializable]
        public class PosKeyframe
        {
            public float time;
            public Vector2 position;
            public PosKeyframe Clone()
            {
                return new PosKeyframe() { time = this.time, position = this.position };
            }
        }
        [Serializable]
        public class ScaleKeyframe
        {
            public float time;
            public Vector2 scale;
            public ScaleKeyframe Clone()
            {
                return new ScaleKeyframe() { time = this.time, scale = this.scale };
            }
        }
        [Serializable]
        public class ZOrderKeyframe
        {
            public float time;
            public float zOrder;
            public ZOrderKeyframe Clone()
            {
                return new ZOrderKeyframe() { time = this.time, zOrder = this.zOrder };
            }
        }
        [Serializable]
        public class VisibleKeyframe
        {
            public float time;
            public bool visible;
            public VisibleKeyframe Clone()
            {
                return new VisibleKeyframe() { time = this.time, visible = this.visible };
            }
        }

        //子资源动画时长
        internal float animLength = 0;

        //子资源坐标
        internal List<ResTrans> subResTrans = new List<ResTrans>();

        //实际子资源
        internal List<MapLayerResources> subResources = new List<MapLayerResources>();

        //子资源名称，与子资源数量一致
        internal List<string> subResourceNames = new List<string>();

        public MapLayerResourcesGroup(string _name) : base(_name)
        {
            resType = MapLayer.LayerResType.LayerRes_Group;
        }

        /// <summary>
        /// Only flags the group; its sub-resources are neither destroyed nor removed.
        /// </summary>
        internal override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Drops destroyed sub-resources together with their transforms. The index is stepped back
        /// so the next element, shifted into the slot, is still checked. subResourceNames is
        /// pruned in step.
        /// </summary>
        public override void RefreshSub()
        {
            for (int i = 0; i < subResources.Count; i++)
            {
                if (subResources[i].Destroied)
                {
                    subResources.RemoveAt(i);
                    subResTrans.RemoveAt(i);
                    subResourceNames.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Empty, so the renderer's batching passes set nothing per instance for groups.
        /// </summary>
        internal override void SetProps(MaterialPropertyBlock props, MapLayerElement[] elements, int count, int zorder)
        {

        }

        /// <summary>
        /// Out-of-range indices are ignored; the transform at that index is kept, and a null
        /// targetRes throws when Name is read.
        /// </summary>
        public void ChangeSubRes(int i, MapLayerResources targetRes)
        {
            if (i < 0 || i >= subResourceNames.Count) return;
            subResourceNames[i] = targetRes.Name;
            subResources[i] = targetRes;
        }

        /// <summary>
        /// Replaces all three lists with data from src: sub-resources are shared by reference,
        /// transforms are deep-cloned, and animLength is copied in both branches.
        /// </summary>
        public void PasteInfoFrom(MapLayer layer, MapLayerResourcesGroup src)
        {
            subResourceNames.Clear();
            subResources.Clear();
            subResTrans.Clear();

            //首先解析自己的名称，根据组名来定自己的资源名
            int bracketL = Name.IndexOf("[");
            int bracketR = Name.IndexOf("]");

            this.animLength = src.animLength;

            // Without both brackets in this group's name, src is copied as is.
            if(bracketL==-1 || bracketR==-1)
            {
                for (int i = 0; i < src.subResourceNames.Count; i++)
                {
                    subResourceNames.Add(src.subResourceNames[i]);
                    subResources.Add(src.subResources[i]);
                    subResTrans.Add(src.subResTrans[i].Clone());
                }
                return;
            }


            // A group named Group_Tree[Red] gets prefix Group_Tree and colour Red.
            string selfPrefix = Name.Substring(0, bracketL);//第一个[之前的部分作为前缀
            string selfColor = Name.Substring(bracketL + 1, bracketR - bracketL - 1); //第一个[和]之间的部分作为颜色

            for (int i = 0; i < src.subResourceNames.Count; i++)
            {
                int tempL = src.subResourceNames[i].IndexOf("[");
                int tempR = src.subResourceNames[i].IndexOf("]");
                if (tempL==-1 || tempR == -1)
                {
                    subResourceNames.Add(src.subResourceNames[i]);
                    subResources.Add(src.subResources[i]);
                }
                else
                {
                    string tempPrefix = src.subResourceNames[i].Substring(0, tempL);
                    string tempColor = src.subResourceNames[i].Substring(tempL+1,tempR-tempL-1);
                    // A sub named Tree[Green] matches that group, since Group_ plus its prefix
                    // gives Group_Tree, and its colour differs, so Tree[Red] is looked up; if the
                    // layer returns null, the original sub is kept.
                    if ("Group_" + tempPrefix == selfPrefix && tempColor != selfColor)
                    {
                        string targetName = tempPrefix + "[" + selfColor + "]";
                        var targetRes = layer.GetRes(targetName);
                        if (targetRes != null)
                        {
                            subResourceNames.Add(targetName);
                            subResources.Add(targetRes);
                        }
                        else
                        {
                            subResourceNames.Add(src.subResourceNames[i]);
                            subResources.Add(src.subResources[i]);
                        }
                    }
                    else
                    {
                        subResourceNames.Add(src.subResourceNames[i]);
                        subResources.Add(src.subResources[i]);
                    }
                }
                // A transform is added for every source entry whatever the branch, keeping the
                // three lists aligned by index.
                subResTrans.Add(src.subResTrans[i].Clone());
            }
        }
    }
}
