using System.Collections.Generic;
using UnityEngine;

namespace DRAVIREX
{
    /// <summary>
    /// A resource drawn from one sprite: a quad the size of the sprite (pivot at the origin, the
    /// sprite's UVs, since sprites may be packed in an atlas), with an instanced material for opaque
    /// layers and a second one for the blend pass.
    /// </summary>
    public class MapLayerResourcesStatic : MapLayerResources
    {
        Sprite sprite;
        string path;

        public string GUID;
        public string Path { get { return path; } }

        static Vector4[] vecs = new Vector4[1000];
        static Vector4[] colors = new Vector4[1000];

        public MapLayerResourcesStatic(string _name) : base(_name)
        {
            resType = MapLayer.LayerResType.LayerRes_Static;
        }

        public Sprite GetSprite()
        {
            return sprite;
        }

        /// <summary>
        /// Builds the mesh and materials from the sprite. A missing sprite (Resources.Load found
        /// nothing) leaves the resource without a mesh, so it is not drawn.
        /// </summary>
        public void SetSprite(string _path, Sprite _sprite)
        {
            path = _path;
            sprite = _sprite;
            if (mesh) GameObject.Destroy(mesh);
            if (materail) GameObject.Destroy(materail);
            if (materail2) GameObject.Destroy(materail2);
            mesh = null; materail = null; materail2 = null;
            size = Vector2.zero;
            if (!sprite) return;

            var rect = sprite.rect;
            float ppu = sprite.pixelsPerUnit;
            size = new Vector2(rect.width / ppu, rect.height / ppu);
            float x0 = -sprite.pivot.x / ppu, y0 = -sprite.pivot.y / ppu;
            float x1 = x0 + size.x, y1 = y0 + size.y;
            var tex = sprite.texture;
            float tw = tex ? tex.width : rect.width, th = tex ? tex.height : rect.height;
            float u0 = rect.xMin / tw, u1 = rect.xMax / tw, v0 = rect.yMin / th, v1 = rect.yMax / th;

            mesh = new Mesh();
            mesh.vertices = new[] { new Vector3(x0, y0, 0), new Vector3(x1, y0, 0), new Vector3(x0, y1, 0), new Vector3(x1, y1, 0) };
            mesh.uv = new[] { new Vector2(u0, v0), new Vector2(u1, v0), new Vector2(u0, v1), new Vector2(u1, v1) };
            mesh.colors = new[] { Color.white, Color.white, Color.white, Color.white };
            mesh.triangles = new[] { 0, 2, 1, 2, 3, 1 };

            materail = new Material(Shader.Find("DRAVIREX/StaticSprite"));
            materail.enableInstancing = true;
            materail.SetTexture("_MainTex", tex);
            materail2 = new Material(Shader.Find("DRAVIREX/StaticSprite2"));
            materail2.enableInstancing = true;
            materail2.SetTexture("_MainTex", tex);
        }

        internal override void Destroy()
        {
            GameObject.Destroy(mesh);
            GameObject.Destroy(materail);
            GameObject.Destroy(materail2);
            base.Destroy();
        }

        /// <summary>Per instance: x = ZBias, y = layer zorder; and the element's colour.</summary>
        internal override void SetProps(MaterialPropertyBlock props, MapLayerElement[] elements, int count, int zorder)
        {
            for (int i = 0; i < count; i++)
            {
                var e = elements[i];
                vecs[i] = new Vector4(e.ZBias, zorder, 0, 0);
                colors[i] = e.Color;
            }
            props.SetVectorArray("_Extend", vecs);
            props.SetVectorArray("_Color", colors);
        }
    }
}
