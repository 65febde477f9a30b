/*
 * Holds the state of one map tile, addressed by a row-major index: the armies on it, a colour
 * byte, dirty bits and four on-map markers. Callers change state through AddArmy, RemoveArmy,
 * SetMapColor, SetSign and MarkAsTarget. The isGridDirty and isArmyDirty readers clear their bit
 * as they read it. RenderGrid pushes the colour to the "Color" map layer and syncs the avoid, sign
 * and Meng sign markers, and CheckTarget syncs the target marker. Each marker setter calls
 * PoolManager only when the shown state recorded in showFlag changes, so Reset and Hide zero
 * showFlag before the markers can be shown again.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAVIREX;

namespace GameScene
{
    public class TileGrid
    {
        /// <summary>
        /// Row-major tile index; x, y and GetWorldPos are all derived from it.
        /// </summary>
        public int gridKey
        {
            get;
            protected set;
        }
        /// <summary>
        /// Keyed by army_uid; stays null until the first AddArmy and becomes null again after
        /// Reset.
        /// </summary>
        public Dictionary<ulong, Army> armies
        {
            get;
            protected set;
        }

        public byte mapColor
        {
            get;
            protected set;
        }
        /// <summary>
        /// Bit 1 mirrors bGeren and bit 2 mirrors bMeng from SetSign; RenderGrid turns them into
        /// sign markers.
        /// </summary>
        public byte signFlag
        {
            get;
            protected set;
        }

        /// <summary>
        /// Frame of the last MarkAsTarget call, compared against the current frame in CheckTarget.
        /// </summary>
        int flagMarkFrame;
        /// <summary>
        /// Bits for markers currently shown: 2 avoid, 4 target, 8 sign, 16 Meng sign.
        /// </summary>
        short showFlag = 0;

        public TileGrid(int key)
        {
            gridKey = key;
        }

        /// <summary>
        /// If MapSize.x were 100, key 250 gives x = 50 and y = 2.
        /// </summary>
        public int x => gridKey % MapPositionHelper.MapSize.x;
        public int y => gridKey / MapPositionHelper.MapSize.x;

        public Vector2 GetWorldPos()
        {
            int pos_x = gridKey % MapPositionHelper.MapSize.x;
            int pos_y = gridKey / MapPositionHelper.MapSize.x;
            return MapPositionHelper.CaulculateTilePosBiasWith(pos_x, pos_y);
        }

        public void AddArmy(Army army)
        {
            if (army != null)
            {
                if (armies == null)
                {
                    armies = new Dictionary<ulong, Army>();
                }
                // An army with a uid already present replaces the stored one.
                armies[army.army_uid] = army;
                SetArmyDirty(true);
            }
        }
        public void RemoveArmy(ulong id)
        {
            // The army dirty bit is set even when the dictionary is null or the id is absent.
            armies?.Remove(id);
            SetArmyDirty(true);
        }

        public void SetMapColor(byte color)
        {
            mapColor = color;
        }

        /// <summary>
        /// Bit 1 is grid dirty and bit 2 is army dirty; each clear masks with the other bit so that
        /// bit survives.
        /// </summary>
        byte bDirty = 0;
        public void SetGridDirty(bool _bDirty = true)
        {
            if(_bDirty)
                bDirty |= 1;
            else 
                bDirty &= 2;
        }
        public void SetArmyDirty(bool _bDirty)
        {
            if (_bDirty)
                bDirty |= 2;
            else
                bDirty &= 1;
        }
        /// <summary>
        /// Reading consumes the flag, e.g. bDirty 3 returns true and leaves 2, so a second call
        /// returns false.
        /// </summary>
        public bool isGridDirty()
        {
            byte d = (byte)(bDirty & 1);
            bDirty &= 2;
            return d == 1;
        }
        public bool isArmyDirty()
        {
            byte d = (byte)( bDirty & 2);
            bDirty &= 1;
            return d == 2;
        }

        public void MarkAsTarget(int frame)
        {
            flagMarkFrame = frame;
        }

        public int buildingKey = -1;

        public void SetSign(bool bGeren,bool bMeng)
        {
            // The bits are updated independently, e.g. signFlag 2 with SetSign(true, false)
            // becomes 3, then 1.
            if (bGeren)
                signFlag |= 1;
            else
                signFlag &= 2;
            if(bMeng)
                signFlag |= 2;
            else
                signFlag &= 1;

            SetSignFlag(bGeren, gridKey);
            SetMengSignFlag(bMeng,gridKey);
        }

        public void SetAvoidFlag(bool enable, int posid)
        {
            // Acts only when the shown bit differs from the request; -3 is the complement of 2, so
            // only bit 2 is cleared.
            if (((2 & showFlag) > 0) != enable)
            {
                if (enable)
                {
                    showFlag |= 2;
                    PoolManager.ShowAvoidFlagAt(posid, GetWorldPos());
                }
                else
                {
                    showFlag &= -3;
                    PoolManager.HideAvoidFlagAt(posid);
                }
            }
        }
        public void SetTargetFlag(bool enable, int posid)
        {
            if (((4 & showFlag) > 0) != enable)
            {
                if (enable)
                {
                    showFlag |= 4;
                    PoolManager.ShowTargetFlagAt(posid, GetWorldPos());
                }
                else
                {
                    showFlag &= -5;
                    PoolManager.HideTargetFlagAt(posid);
                }
            }
        }
        public void SetSignFlag(bool enable, int posid)
        {
            if (((8 & showFlag) > 0) != enable)
            {
                if (enable)
                {
                    showFlag |= 8;
                    PoolManager.ShowSignFlagAt(posid, GetWorldPos());
                }
                else
                {
                    showFlag &= -9;
                    PoolManager.HideSignFlagAt(posid);
                }
            }
        }

        public void SetMengSignFlag(bool enable, int posid)
        {
            if (((16 & showFlag) > 0) != enable)
            {
                if (enable)
                {
                    showFlag |= 16;
                    PoolManager.ShowMSignFlagAt(posid, GetWorldPos());
                }
                else
                {
                    showFlag &= -17;
                    PoolManager.HideMSignFlagAt(posid);
                }
            }
        }

        /// <summary>
        /// signFlag and buildingKey are kept, so sign markers return on the next RenderGrid.
        /// </summary>
        public void Reset()
        {
            armies = null;
            flagMarkFrame = 0;
            showFlag = 0;
            mapColor = 0;
            SetGridDirty(false);
            SetArmyDirty(false);
            Hide();
        }

        public void SetLayerGridColor()
        {
            MapLayer colorlayer = MonoSingleton<MapLayerManager>.Instance.GetLayer("Color");
            if (colorlayer != null)
            {
                // The cached projection is compared first, so the renderer is touched only when
                // the colour changes.
                if (colorlayer.dynamicProjs[gridKey] != mapColor)
                {
                    colorlayer.dynamicProjs[gridKey] = mapColor;
                    var resProj = colorlayer.GetResProj(mapColor);
                    var colorres = colorlayer.GetRes(resProj);
                    // With no resource for the colour, the tile's element is removed instead of
                    // replaced.
                    if (colorres != null)
                        colorlayer.Renderer.AddElement(gridKey, colorres);
                    else
                        colorlayer.Renderer.RemoveElement(gridKey);
                }
            }
        }

        public void RenderGrid(long serverTime,int frame)
        {
            SetLayerGridColor();

            if (UnitManager.GetGridInfo(gridKey, out var grid) && grid != null)
            {
                var End = grid.avoidEndTime;

                var loc2 = GridInfoMethods.GetLocation(gridKey);
                if (grid.buildInfo != null && grid.buildInfo.refGrids != null && grid.buildInfo.refGrids.Length > 0)
                {
                    // 主格子 和主格子左下右下
                    if (!UnitManager.IsGetCornerPosY(grid.buildInfo.refGrids, loc2))
                        End = 0;
                }
                // The avoid marker is shown while serverTime is before avoidEndTime; setting End
                // to 0 hides it for any non-negative serverTime.
                SetAvoidFlag(serverTime < End,gridKey);
            }
            else
            {
                SetAvoidFlag(false, gridKey);
            }

            SetSignFlag((signFlag & 1) > 0, gridKey);

            SetMengSignFlag((signFlag & 2) > 0, gridKey);
        }

        public void CheckTarget(int frame)
        {
            // The marker stays visible for the marked frame and the next one, e.g. a mark at 10
            // shows at 11 but not 12. After Reset, frames 0 and 1 also pass.
            var bShow = flagMarkFrame >= frame - 1;
            SetTargetFlag(bShow,gridKey);
        }

        public void Hide()
        {
            // Zeroing showFlag lets the next setter call with true show the marker again.
            showFlag = 0;
            PoolManager.HideAvoidFlagAt(gridKey);
            PoolManager.HideMSignFlagAt(gridKey);
            PoolManager.HideSignFlagAt(gridKey);
            PoolManager.HideTargetFlagAt(gridKey);
        }
    }
}
