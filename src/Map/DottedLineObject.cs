/*
 * Draws a tile path as a chain of stretched sprite segments, one between each pair of consecutive
 * path points, with an arrow child shown only on the final segment. SetLine stores the converted
 * points, and the segments are built or torn down only when visibility is applied through
 * SetVisible, CallCheck or their async forms. Segment renderers are kept in a list and reused, so
 * rebuilding deactivates surplus ones instead of destroying them. Draw then replays the active
 * segments into a CommandBuffer, and currentIdx decides which segments are tinted grey and which
 * stay white.
 */
using System.Collections.Generic;
using System.Linq;
using GameScene;
using UnityEngine;
using UnityEngine.Rendering;
using DRAVIREX;

namespace Map
{

    public class DottedLineObject : RenderableObject
    {
        /// <summary>
        /// Pool of instantiated segment renderers, indexed by segment number; entries beyond the
        /// current path length are kept but deactivated.
        /// </summary>
        private List<SpriteRenderer> dottedLines = new List<SpriteRenderer>();
        private List<Vector2> pathList;
        private SpriteRenderer dottedLine;
        /// <summary>
        /// Segments with an index below this value are drawn grey and the rest white.
        /// </summary>
        private int currentIdx = 0;
        
        public DottedLineObject(SpriteRenderer dottedLine)
        {
            this.dottedLine = dottedLine;
        }

        /// <summary>
        /// Destroys any existing segments and converts each tile with
        /// MapPositionHelper.CaulculateTilePosBias; a null path leaves pathList as it was, and
        /// nothing is rebuilt until visibility is applied again.
        /// </summary>
        public void SetLine(Vector2Int[] path)
        {
            DestroyLines();
            if (path != null)
            {
                pathList = new List<Vector2>();
                foreach (var d in path)
                {
                    var pos = MapPositionHelper.CaulculateTilePosBias(d);
                    pathList.Add(pos);
                }
            }
        }

        /// <summary>
        /// Re-applies the current visibility with a new progress index: a visible line is rebuilt
        /// with new colours, and a hidden one has its segments destroyed.
        /// </summary>
        public void CallCheck(int currentIdx)
        {
            this.currentIdx = currentIdx;
            this.OnVisibleChanged(isVisible == 1);
        }

        /// <summary>
        /// Same as CallCheck, but the rebuild waits for the end of the frame; currentIdx changes
        /// immediately.
        /// </summary>
        public async void CallCheckAsync(int currentIdx)
        {
            this.currentIdx = currentIdx;
            await Awaiters.EndOfFrame;
            this.OnVisibleChanged(isVisible == 1);
        }
        
        public override void OnVisibleChanged(bool v)
        {
            if (v)
            {
                UpdateDottedLines();
            }
            else
            {
                DestroyLines();
            }
        }

        /// <summary>
        /// Does nothing when the requested state matches isVisible (stored as byte 1 or 0), so
        /// segments are not rebuilt needlessly.
        /// </summary>
        public override void SetVisible(bool vis)
        {
            if (isVisible == 1 & vis) return;
            if (isVisible == 0 & !vis) return;
            isVisible = (byte) (vis ? 1 : 0);
            this.OnVisibleChanged(isVisible == 1);
        }
        
        /// <summary>
        /// isVisible is updated at once, but segments are built or destroyed only after the end of
        /// the frame.
        /// </summary>
        public async void SetVisibleAsync(bool vis)
        {
            if (isVisible == 1 & vis) return;
            if (isVisible == 0 & !vis) return;
            isVisible = (byte) (vis ? 1 : 0);
            await Awaiters.EndOfFrame;
            this.OnVisibleChanged(isVisible == 1);
        }

        public override void Destroy()
        {
            base.Destroy();
            DestroyLines();
        }

        private void DestroyLines()
        {
            foreach (var b in dottedLines)
            {
                UnityEngine.Object.Destroy(b.gameObject);
            }
            dottedLines.Clear();
        }

    
        /// <summary>
        /// Only the first min(pathList.Count - 1, dottedLines.Count) segments are issued, so
        /// segments that were never built are not drawn.
        /// </summary>
        public void Draw(CommandBuffer cbuffer)
        {
            if (pathList == null)
                return;
            if (isVisible != 1)
                return;
            for (int i = 0; i < pathList.Count - 1 && i < dottedLines.Count; i++)
            {
                SpriteRenderer sr = dottedLines[i].GetComponent<SpriteRenderer>();
                cbuffer.DrawRenderer(sr, sr.material);
                
                // The arrow child is drawn only on the last segment, index pathList.Count - 2.
                Transform trans = i == pathList.Count - 2 ? dottedLines[i].transform.Find("linearrow") : null;
                if (trans)
                {
                    SpriteRenderer child = trans.GetComponent<SpriteRenderer>();
                    cbuffer.DrawRenderer(child, child.material);
                }
            }
        }

        /// <summary>
        /// pathList must already be set by a non-null SetLine, because it is dereferenced here
        /// without a check.
        /// </summary>
        public void UpdateDottedLines()
        {
            // Deactivates pooled segments past the pathList.Count - 1 needed; Max keeps the start
            // at 0 for an empty path.
            for (int i = Mathf.Max(0, pathList.Count - 1); i < dottedLines.Count; i++)
            {
                dottedLines[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < pathList.Count - 1; i++)
            {
                SpriteRenderer render = dottedLines.Count > i ? dottedLines[i] : null;
                if (render == null) // 创建
                {
                    render = GameObject.Instantiate(dottedLine, SceneManager.Instance.transform);
                    render.sortingOrder = 18;
                    dottedLines.Add(render);
                }
            
                // Atan2(x, y) measures from +y, so subtracting 90 aligns the sprite's x axis with
                // the segment: direction (1,0) gives 90 - 90 = 0, and (0,1) gives -90 about
                // Vector3.back, which turns x onto +y.
                var direction = pathList[i + 1] - pathList[i];
                var angle = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg - 90;
                // Example for points one unit apart: startPos sits 0.15 in, the sprite width is
                // 0.85 * 0.9 = 0.765, and its centre lies at 0.15 + 0.85 * 0.4 = 0.49.
                var startPos = pathList[i] + direction.normalized * 0.15f;
                render.size = new Vector2(Vector3.Distance(startPos, pathList[i + 1]) * 0.9f ,0.15f);
                render.transform.position = Vector3.Lerp(startPos, pathList[i + 1], 0.4f);
                render.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
                var trans = render.transform.Find("linearrow");
                // Segments already passed (index below currentIdx) are grey, and the arrow copies
                // whichever colour is chosen.
                render.color = i >= currentIdx ?UnityEngine.Color.white :UnityEngine.Color.grey;
                if (trans)
                {
                    // Puts the arrow just past the segment's far end: half the width plus 0.055
                    // along local x.
                    trans.localPosition = new Vector3(render.size.x * 0.5f + 0.055f, 0, 0);
                    var linearrow = trans.GetComponent<SpriteRenderer>();
                    linearrow.color = render.color;
                }

                if (!render.gameObject.activeSelf) {
                    render.gameObject.SetActive(true);
                }
            }
        }
    }
}
