/*
 * Lets game-scene code drive an army renderer by hand: callers write state, times, position and
 * march path straight into the inherited info, and may pin a facing and an animation for movement,
 * which GetArrow and GetArmyAnime then return instead of the derived values. ForceGetElement runs
 * one update on demand so DoAlpha can fade the resulting graphics entity.
 */
using UnityEngine;
using DG.Tweening;

namespace GameScene
{
    public class AnimeArmyRender : ArmyRender
    {
        /// <summary>
        /// A negative moveDir means no pinned facing, so the direction comes from the state and the
        /// stored arrow field; the arrow argument is not read here.
        /// </summary>
        protected override byte GetArrow(byte state, byte arrow)
        {
            if (moveDir < 0)
            {
                return ArmyMethods.GetArrow(state, this.arrow);
            }
            else
            {
                return (byte)moveDir;
            }
        }

        private int moveDir = -1;
        private string moveAnime;

        public void SetArmyInfo(Army info)
        {
            SetInfo(info);
        }

        public void SetDir(byte dir)
        {
            SetArrow(dir);
        }

        public void SetMovingDir(int dir, string anime = null)
        {
            moveDir = dir;
            moveAnime = anime;
        }

        public void SetState(byte state)
        {
            this.info.state = state;
        }

        /// <summary>
        /// Only a path of two or more tiles builds march info, e.g. three tiles give start path[0],
        /// destination path[2] and total size 3; a shorter path keeps the new times, leaves
        /// info.march as it was and returns false.
        /// </summary>
        public bool SetMarchInfo(long start, long arrive, Vector2Int[] path)
        {
            info.start_time = start;
            info.arrive_time = arrive;
            if (path.Length > 1) //正在行军
            {
                info.march = new ArmyMarchInfo();
                info.march.start_pos = path[0];
                info.march.destination_pos = path[path.Length - 1];
                info.march.path = path;
                info.march.path_total_size = path.Length;
                info.march.path_start_index = 0;
                return true;
            }
            return false;
        }

        public FlowGameUnit FlowHUD()
        {
            return armyHud;
        }

        public void TransportTo(int x, int y)
        {
            info.current_pos = new Vector2Int(x,y);
        }

        public void SetDraw(int draw_flag,long st, long et)
        {
            info.state = 3;
            info.start_time = st;
            info.arrive_time = et;
        }

        /// <summary>
        /// Updates with the current server milliseconds and frame count before showing, so the
        /// entity reflects info; returns null while there is no animeRender.
        /// </summary>
        public DRAVIREX.MapLayerElement ForceGetElement()
        {
            long time = Network.GameConnection.Instance().GetServerMillSeconds();
            OnUpdate(ArmyMethods.isMoveing(info.state), time, Time.frameCount);
            SetVisible(true);

            return animeRender?.GraphicsEntity();
        }

        protected override string GetArmyAnime(Army info)
        {
            if(ArmyMethods.isMoveing(info.state) && !string.IsNullOrEmpty(moveAnime))
            {
                return moveAnime;
            }
            return base.GetArmyAnime(info);
        }

        /// <summary>
        /// Snaps alpha to start at once, then tweens toward end; the setter keeps the RGB read at
        /// call time. Returns null when no entity exists, so callers must check.
        /// </summary>
        public Tweener DoAlpha(float start, float end, float duration)
        {
            var entity = ForceGetElement();
            if (entity != null)
            {
                var col = entity.Color;
                col.w = start;
                entity.Color = col;
                return DOTween.To(() => { return entity.Color.w; }, (float v) => { entity.Color = new Color(col.x, col.y, col.z, v); }, end, duration);
            }
            return null;
        }
    }
}
