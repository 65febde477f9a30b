/*
 * Plays a one-shot move from one tile to another, then holds a marker there until a server
 * deadline. Show resets and starts the run; Update, given elapsed time t and server time, advances
 * the sprite, reveals the placed GameObject and its timer HUD on arrival, and calls Hide once
 * server time passes endTime.
 */
using UnityEngine;
using Map;
using DRAVIREX;

namespace GameScene
{
    public class ZhengChaAnime
    {
        public FrameAnimObject animeRender { get; protected set; }       //动画
        public FlowGameZhengCha flowHud { get; protected set; }
        public GameObject animeObject { get; protected set; }
        public Vector2 fromPosition { get; protected set; }
        public Vector2 toPosition { get; protected set; }
        public float moveTime { get; protected set; }
        public long endTime { get; protected set; }
        public bool Visible { get; protected set; }
        /// <summary>
        /// Elapsed time since Show in the same units as Update's t; reaching moveTime ends the
        /// travel phase.
        /// </summary>
        public float counter;
        public ZhengChaAnime(GameObject animeObj)
        {
            animeObject = animeObj;
        }
        public void Show(Vector2Int from, Vector2Int to, float mvTime, long et, bool bAnime)
        {
            Hide();
            this.fromPosition = MapPositionHelper.CaulculateTilePosBias(from);
            this.toPosition = MapPositionHelper.CaulculateTilePosBias(to);
            this.counter = 0;
            this.moveTime = mvTime;
            this.endTime = et;
            if (bAnime)
            {
                this.animeRender = new FrameAnimObject("Army", "Group_zhenchabing", fromPosition);
                int face = MaCheUnit.GetDir(fromPosition, toPosition);
                this.animeRender.ChangeState("run", face);
            }
            else
            {
                // Without animation the counter starts past moveTime, so the first Update goes
                // straight to the arrival phase.
                counter = moveTime + 0.001f;
            }
            if (animeObject != null)
            {
                // Placed at the destination now but left inactive by the Hide above until arrival.
                animeObject.transform.position = toPosition;
            }
            Visible = true;
        }
        public void Hide()
        {
            Visible = false;
            animeRender?.Destroy();
            if (animeObject != null)
            {
                animeObject.SetActive(false);
            }
            flowHud?.Recycle();
            flowHud = null;
        }
        public void Update(float t, long ServerT)
        {
            if (Visible)
            {
                counter += t;

                if (counter < moveTime)
                {
                    // Fraction of the trip done, e.g. moveTime 2 and counter 0.5 put the sprite a
                    // quarter of the way along.
                    Vector2 p = Vector2.Lerp(fromPosition, toPosition, counter / moveTime);
                    animeRender?.SetPositionDirect(p);
                }

                if (counter >= moveTime)
                {
                    // The sprite lingers one more unit of t after arrival before it is hidden.
                    if (counter > moveTime + 1.0f)
                    {
                        animeRender?.SetVisible(false);
                    }

                    // The activeSelf check makes this block run once per Show; the HUD is taken
                    // from the building HUD pool under the ZhengCha tag only when there is a
                    // GameObject.
                    if (animeObject != null && !animeObject.activeSelf)
                    {
                        animeObject.SetActive(true);
                        if (flowHud == null)
                        {
                            flowHud = PoolManager.OtherBuildHud.NewChild("ZhengCha") as FlowGameZhengCha;
                        }
                        flowHud?.SetActive(true);
                    }

                    if (flowHud != null)
                    {
                            flowHud.UpdateLocation(toPosition);
                        flowHud.UpdateTimer(endTime, ServerT);
                    }
                    if (ServerT > endTime)
                    {
                        Hide();
                    }
                }
            }
        }
    }
}
