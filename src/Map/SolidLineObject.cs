/*
 * Draws a straight textured line between two points as a four-vertex quad mesh on its own
 * GameObject under the SceneManager. It uses a copy of the given SpriteRenderer's material and
 * sprite texture. Endpoints are stored by SetLine and CallCheck, but the mesh is only rebuilt
 * through OnVisibleChanged, which rebuilds when the line is visible and deactivates the GameObject
 * when it is hidden. Draw lets a CommandBuffer render the line while it is visible. Destroy
 * removes the GameObject, and a later rebuild creates a new one.
 */
using UnityEngine;
using UnityEngine.Rendering;
using DRAVIREX;

namespace Map
{
    public class SolidLineObject : RenderableObject
    {
        Vector2 start, end;
        SpriteRenderer solidLine;
        MeshFilter meshFilter = null;
        static Material[] material = new Material[3];
        int matID = 0;
        MeshRenderer renderer = null;
        void CreateLine()
        {
            var lObj = new GameObject("SolidLine");
            lObj.transform.SetParent(GameScene.SceneManager.Instance.transform, false);
            meshFilter = lObj.AddComponent<MeshFilter>();
            renderer = lObj.AddComponent<MeshRenderer>();
            // Instantiate gives each line its own material, so setting the texture does not change
            // the sprite's shared material.
            renderer.material = GameObject.Instantiate(solidLine.sharedMaterial);
            renderer.material.SetTexture("_MainTex", solidLine.sprite.texture);
            renderer.shadowCastingMode = ShadowCastingMode.Off;
            meshFilter.mesh = new Mesh();
            // The SortingGroup puts the line on the "BaseEffect" sorting layer at order 0.
            var sgroup = lObj.AddComponent<SortingGroup>();
            sgroup.sortingLayerID = SortingLayer.NameToID("BaseEffect");
            sgroup.sortingOrder = 0;
        }
        public SolidLineObject(SpriteRenderer solidLine, byte color)
        {
            this.solidLine = solidLine;
            mapColor = color;
            CreateLine();
        }
        /// <summary>
        /// Only stores the endpoints; the mesh keeps its old shape until CallCheck or a visibility
        /// change.
        /// </summary>
        public void SetLine(Vector2 start, Vector2 end)
        {
            this.start = start;
            this.end = end;
        }
        /// <summary>
        /// Stores the endpoints and rebuilds the mesh at once if visible, or hides the GameObject
        /// if not.
        /// </summary>
        public void CallCheck(Vector2 start, Vector2 end)
        {
            this.start = start;
            this.end = end;
            OnVisibleChanged(isVisible == 1);
        }
        public async void CallCheckAsync(Vector2 start, Vector2 end)
        {
            this.start = start;
            this.end = end;
            // Endpoints are stored immediately, but the mesh update waits for the end of the
            // frame.
            await Awaiters.EndOfFrame;
            OnVisibleChanged(isVisible == 1);
        }
        public override void OnVisibleChanged(bool v)
        {
            if (v)
            {
                UpdateSolidLines();
            }
            else if (meshFilter)
                meshFilter.gameObject.SetActive(false);
        }
        public override void SetVisible(bool vis = true)
        {
            // Returns early when the state is unchanged, so repeated SetVisible(true) does not
            // rebuild the mesh. CallCheck does.
            if (isVisible == 1 && vis)
                return;
            else if (isVisible == 0 && !vis)
                return;
            isVisible = (byte)(vis ? 1 : 0);
            OnVisibleChanged(isVisible == 1);
        }
        public async void SetVisibleAsync(bool vis)
        {
            if (isVisible == 1 && vis)
                return;
            else if (isVisible == 0 && !vis)
                return;
            // The new flag is stored before the frame wait, so a second call in the same frame
            // sees the new state.
            isVisible = (byte)(vis ? 1 : 0);
            await Awaiters.EndOfFrame;
            OnVisibleChanged(isVisible == 1);
        }
        public override void Destroy()
        {
            // The base cleanup runs first, then the line's GameObject is destroyed and meshFilter
            // is cleared.
            base.Destroy();
            DestroyLines();
        }
        public void Draw(CommandBuffer cbuffer)
        {
            // Hidden lines and lines without a renderer are skipped. The renderer's own material
            // copy is used.
            if (renderer && isVisible == 1)
            {
                cbuffer.DrawRenderer(renderer, renderer.material);
            }
        }
        public byte mapColor
        {
            get;
            protected set;
        }
        public void UpdateSolidLines()
        {
            Vector3 pointStart = start;
            Vector3 pointEnd = end;
            Vector2 dis = start - end;

            // The texture steps once per 4 units of length. For a length of 10, repCount is 2.5,
            // repSub is 0.5 and repRound is 3, so u runs from 0.5 at start to 3 at end, which is
            // 2.5 repeats.
            float repCount = dis.magnitude / 4f;
            float repSub = repCount % 1;
            int repRound = Mathf.CeilToInt(repCount);

            // Crossing the direction with forward gives a perpendicular vector in the XY plane.
            // Scaling it to 0.15 makes the quad 0.3 units wide. A zero-length line normalizes to
            // zero and produces a flat quad.
            Vector3 offset = Vector3.Cross(dis, Vector3.forward).normalized;
            offset *= 0.15f;

            // update line
            if (!meshFilter)
                CreateLine();
            // Recreates the GameObject after DestroyLines, and reactivates a line that
            // OnVisibleChanged hid.
            if (!meshFilter.gameObject.activeSelf) meshFilter.gameObject.SetActive(true);
            meshFilter.mesh.vertices =
                new Vector3[4] {
                    pointStart + offset, pointStart - offset,
                    pointEnd + offset, pointEnd - offset
                };
            meshFilter.mesh.uv = new Vector2[] {
                new Vector2(1 - repSub, 0), new Vector2(1 - repSub, 1),
                new Vector2(repRound, 0), new Vector2(repRound, 1)
            };
            // Two triangles, 0-2-1 and 1-2-3, cover the quad between the start pair and end pair
            // of vertices.
            meshFilter.mesh.triangles =
                new int[6] {
                    0, 2, 1,
                    1, 2, 3
                };
            // Bounds are recomputed so culling uses the new endpoints rather than the previous
            // ones.
            meshFilter.mesh.RecalculateBounds();
        }
        void DestroyLines()
        {
            if (meshFilter)
                GameObject.Destroy(meshFilter.gameObject);
            meshFilter = null;
        }
    }
}
