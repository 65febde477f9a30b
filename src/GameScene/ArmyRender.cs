/*
 * Keeps the map view of one army in step with its server data: an animated body, a marching
 * effect, a route line and a pooled HUD. SetInfo stores the army and its grid key, and SetVisible
 * then either builds or reveals the body and fetches a HUD, or hides the body and returns the HUD
 * to the pool. OnUpdate runs each frame: it recomputes position and facing from server time, moves
 * the army to a new grid bucket when its tile key changes, and picks an animation clip from the
 * army state and the tile it stands on. ChangeStateWith can force a recorded clip until a
 * wall-clock deadline passes, and Destroy releases every object.
 */
using UnityEngine;
using Map;
using DRAVIREX;
using Net;
using System;
using Framework;

namespace GameScene
{
    public class ArmyRender
    {
        /// <summary>
        /// Set only by SetInfo; ShowArmyRender, OnUpdate and DrawMoveLine all dereference it, so
        /// SetInfo must run first.
        /// </summary>
        public Army info { get; protected set; }
        public FrameAnimObject animeRender { get; protected set; }
        public FrameAnimObject moveEffect { get; protected set; }
        public SolidLineObject lineObject { get; protected set; }
        public FlowGameUnit armyHud { get; protected set; }

        /// <summary>
        /// Written only by OnUpdate, so a body shown before the first update is placed at the zero
        /// vector.
        /// </summary>
        public Vector2 worldPos { get; protected set; }

        /// <summary>
        /// Facing index; ChangeState and the move effect receive it plus one.
        /// </summary>
        public byte arrow { get; protected set; }
        public int updateFrame { get; protected set; }

        /// <summary>
        /// Count from the last SetInfo call; it selects the model in ShowArmyRender and is handed
        /// to the HUD.
        /// </summary>
        private int _groupCot = 0;
        /// <summary>
        /// 1 while shown, 0 while hidden, destroyed, or reset by a changed count in SetInfo.
        /// </summary>
        private byte _visible;
        /// <summary>
        /// Last grid key seen, compared in OnUpdate to detect a tile change.
        /// </summary>
        private int gridPos;
        /// <summary>
        /// Unix-millisecond deadline from ChangeStateWith; until it passes, ChangeState plays
        /// recordAnime instead of the state clip.
        /// </summary>
        private long endTimestamp;
        public bool Visible
        {
            get { return _visible > 0; }
        }
        /// <summary>
        /// The HUD is refreshed only while shown and the body exists, and it gets the new count
        /// before _groupCot is updated.
        /// </summary>
        public void SetInfo(Army army, int cot = 0)
        {
            info = army;
            gridPos = GridInfoMethods.SGetKey(army.current_pos.x, army.current_pos.y);
            if (_visible > 0 && animeRender != null)
            {
                armyHud?.SetArmy(info, cot);
            }
            // A changed count clears the visible flag without hiding anything, so Visible reads
            // false until SetVisible(true) rebuilds the model with the new count.
            _visible = _groupCot != cot ? (byte)0 : _visible;
            _groupCot = cot;
        }

        public void SetArrow(byte arrow)
        {
            this.arrow = arrow;
        }

        protected virtual byte GetArrow(byte state, byte arrow)
        {
            return ArmyMethods.GetArrow(state, arrow);
        }

        /// <summary>
        /// Indexed by army state or command; index 0 is the fallback for out-of-range states.
        /// </summary>
        static string[] AnimeNames = new string[] { "stand", "walk", "stand", "attack", "dadiping", "dadiping", "stand", "zhushou_ziyuandi", "attackEleven", "tuntian", "walk","run","fall01" };
        public void SetVisible(bool bVisible, bool hudEnable = true)
        {
            if (bVisible)
            {
                _visible = 1;
                ShowArmyRender(hudEnable);
            }
            else
            {
                _visible = 0;
                HideArmyRender();
            }
        }

        private void HideArmyRender()
        {
            if (null != animeRender)
            {
                animeRender.SetPropVisible(false);
            }
            // Dropping the reference makes the next show fetch a fresh HUD from the pool.
            armyHud?.RecycleTemp();
            armyHud = null;
        }

        private void ShowArmyRender(bool hudEnable)
        {
            string model = ArmyMethods.GetArmyModel(info, _groupCot);
            if (null == animeRender)
            {
                // Only the first show creates the body; later shows rename it to the current model
                // and move it.
                animeRender = new FrameAnimObject("Army", model, worldPos);
            }
            else
            {
                animeRender.Name = model;
                animeRender.SetPositionDirect(worldPos);
                animeRender.SetPropVisible(true);
            }
            arrow = GetArrow(info.state, arrow);
            ChangeState(GetArmyAnime(info), arrow + 1);
            if (hudEnable)
            {
                // An existing HUD is kept as it is here; SetInfo keeps its data current.
                if (armyHud == null)
                {
                    armyHud = PoolManager.GetTeamHud(info.map_color, info.role_uid);
                    armyHud.SetArmy(info, _groupCot);
                    armyHud.SetActive(true);
                }
                
            }
            else
            {
                armyHud?.RecycleTemp();
                armyHud = null;
            }
        }
        public void Destroy()
        {
            animeRender?.Destroy();
            animeRender = null;
            moveEffect?.Destroy();
            moveEffect = null;
            armyHud?.RecycleTemp();            
            armyHud = null;
            lineObject?.Destroy();
            lineObject = null;
            _visible = 0;
        }

        /// <summary>
        /// The out variable shadows the property; the property takes its value only after GetArrow
        /// at the end.
        /// </summary>
        public void OnUpdate(bool isMoving, long serverTime, int frame)
        {
            worldPos = ArmyMethods.CalcPosition(isMoving, info, serverTime, out byte arrow);
            if (null != animeRender)
            {
                animeRender.SetPositionDirect(worldPos);
            }

            if (armyHud != null)
            {
                armyHud.UpdateLocation(info, worldPos, serverTime);
            }

            int key = GridInfoMethods.SGetKey(info.current_pos.x, info.current_pos.y);

            // On a tile change the unit manager moves the army to its new grid key, and the new
            // key is stored so the move happens once per change.
            if (gridPos != key)
            {
                UnitManager.ExchangeArmyGrid(info.GetKey(), key, info);
                gridPos = key;
            }

            updateFrame = frame;
            this.arrow = GetArrow(info.state, arrow);
            ChangeState(GetArmyAnime(info), this.arrow + 1);

            // While moving, the effect is created once with the current facing and only
            // repositioned afterwards; when the army stops, both the effect and the route line are
            // destroyed.
            if (isMoving)
            {
                if (null == moveEffect)
                {
                    moveEffect = new FrameAnimObject("BaseEffect", "effect_XingJunYan");
                    moveEffect.SetVisible(true);
                    moveEffect.SetPositionDirect(worldPos);
                    moveEffect.ChangeState("stand", this.arrow + 1, 0);
                }
                else
                {
                    moveEffect.SetPositionDirect(worldPos);
                }
            }
            else
            {
                moveEffect?.Destroy();
                moveEffect = null;
                lineObject?.Destroy();
                lineObject = null;
            }
        }
        /// <summary>
        /// A route line is drawn only for a march owned by or aimed at the main player, and only
        /// when that army is not the selected one. The destination tile is marked with the frame
        /// number in both cases. In every other case any existing line is destroyed.
        /// </summary>
        public void DrawMoveLine(int frame)
        {
            if (info.march != null)
            {
                if (info.role_uid == UnitManager.mainplayerid
                    || info.target_uid == UnitManager.mainplayerid)
                {
                    var selected = UnitManager.GetTileSafe(info.march.destination_pos.x, info.march.destination_pos.y);
                    selected?.MarkAsTarget(frame);

                    if (MonoSingleton<SceneManager>.Instance.CurrentSelectArmy != info.army_uid)
                    {
                        Vector2 endPos = MapPositionHelper.CaulculateTilePosBias(info.march.destination_pos);
                        // The existing line object is passed in so the manager can reuse it.
                        lineObject = UnitManager.DrawLineFrom(info.map_color,lineObject, worldPos, endPos);
                        return;
                    }
                    
                    lineObject?.Destroy();
                    lineObject = null;
                    return;

                }
            }
            lineObject?.Destroy();
            lineObject = null;
        }
        string recordAnime = "";
        /// <summary>
        /// The deadline is checked against the local clock, not server time, and the recorded clip
        /// always plays with facing 1.
        /// </summary>
        private void ChangeState(string anime, int arrow)
        {
            if (DateTimeOffset.Now.ToUnixTimeMilliseconds() > endTimestamp)
            {
                animeRender?.ChangeState(anime, arrow);
            }
            else
            {
                animeRender?.ChangeState(recordAnime,1);
            }
        }

        /// <summary>
        /// Used only for state 7. Type-1 tiles and type-4 tiles with a known city type get a fixed
        /// clip, and anything else falls back to AnimeNames[7], "zhushou_ziyuandi".
        /// </summary>
        string GarrisonState(Army info)
        {
            GridInfo act;
            if (UnitManager.GetGridInfoBy(info.current_pos.x, info.current_pos.y, out act))
            {
                if (act.type == 1)
                {
                    return "zhushou11";
                }
                else if (act.type == 4)
                {
                    if (act.NpcCityType == NpcCityType.Jun || act.NpcCityType == NpcCityType.Xian)
                    {
                        return "zhushou11";
                    }
                    else if (act.NpcCityType == NpcCityType.Zhou || act.NpcCityType == NpcCityType.WangCheng || act.NpcCityType == NpcCityType.HuangCheng)
                    {
                        return "zhushou23";
                    }
                    else if (act.NpcCityType == NpcCityType.GuanQia || act.NpcCityType == NpcCityType.GuanQiaMaTou || act.NpcCityType == NpcCityType.MaTou)
                    {
                        return "zhushou7";
                    }
                    else
                    {
                        return AnimeNames[(int)info.state];
                    }

                }
            }
            return AnimeNames[(int)info.state];
        }

        /// <summary>
        /// On a type 1–4 tile the clip depends on the building's refGrids count: missing or under
        /// 11 gives "gongzhan", 11–22 gives "attackEleven", and 23 or more gives "attack23".
        /// Elsewhere the command indexes AnimeNames, and any index at or past its length gives
        /// "attack".
        /// </summary>
        string GetFightAnimate(Army info)
        {
            if (UnitManager.GetGridInfoBy(info.current_pos.x, info.current_pos.y, out GridInfo grid))
            {
                if (grid != null && (grid.type == 3 || grid.type == 2 ||
                     grid.type == 4 || grid.type == 1))
                {
                    if (grid.buildInfo == null || grid.buildInfo.refGrids == null || grid.buildInfo.refGrids.Length < 11)
                    {
                        return "gongzhan";
                    }
                    else if (grid.buildInfo.refGrids.Length < 23)
                    {
                        return "attackEleven";
                    }
                    else
                    {
                        return "attack23";
                    }
                }
            }
            if (info.command >= AnimeNames.Length)
            {
                return "attack";
            }
            return AnimeNames[info.command];
        }

        /// <summary>
        /// Any plot equal to 3 selects "run". Otherwise state 1 yields AnimeNames[1], "walk".
        /// </summary>
        string GetRuningAnim(Army info)
        {
            for (int i = 0; i < info.use_plots.Length; ++i)
            {
                if (info.use_plots[i] == 3)
                {
                    return "run";
                }
            }
            return AnimeNames[(int)info.state];
        }

        /// <summary>
        /// delay is in milliseconds; for example 500 holds anime for half a second of local time.
        /// </summary>
        public void ChangeStateWith(string anime, long delay)
        {
            endTimestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds() + delay;
            recordAnime = anime;
        }

        /// <summary>
        /// States 10 and 28 have fixed clips, 7 is resolved by the tile, the listed combat states
        /// by GetFightAnimate, and 1 by plots. Other states index AnimeNames directly, so state 6
        /// gives "stand", and states of 13 or more give "stand" through index 0.
        /// </summary>
        virtual protected string GetArmyAnime(Army info)
        {
            if (info.state == 10)
            {
                return "run";
            }
            else if (info.state == 7)
            {
                return GarrisonState(info);
            }
            else if (info.state == 3 || info.state == 5 || info.state == 22 || info.state == 18 || info.state == 20
                || info.state == 19 || info.state == 21 || info.state == 17 || info.state == 27)
            {
                return GetFightAnimate(info);
            }
            else if (info.state == 1)
            {
                return GetRuningAnim(info);
            }
            else if (info.state == 28)
            {
                return "zizhong";
            }
            else if (info.state >= AnimeNames.Length)
            {
                return AnimeNames[0];
            }
            else
            {
                return AnimeNames[(int)info.state];
            }
        }
    }
}
