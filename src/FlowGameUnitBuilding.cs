/*
 * Drives a pooled floating label that sits over a map cell. Each Show* method takes the cell's
 * GridInfo, its world position and the server time in milliseconds. It fills in the name and icon,
 * moves the label into screen space and picks which countdown UpdateTimer shows, if any. ShowState
 * keeps status badges and city-type badges taken from statePool and lists the active ones in
 * curstates; when more than one is active it fades to the next every 5 seconds. buildId and state
 * cache the last icon id and timer-state code so repeated calls skip cache work, and Recycle and
 * RecycleTemp reset both for the next owner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System;
using XLua;
using Game;
using GameNet;

public class FlowGameUnitBuilding : RecyclePoolItem
{
    /// <summary>
    /// Screen-space offset from the cell's projected point; it is multiplied by
    /// CanvasAdaptor.ScaleFactor, so (0, 40) at scale 1.5 moves the label 60 units.
    /// </summary>
    [SerializeField]
    public Vector2 flowOffset = Vector2.zero;

    public Image panel;
    public Image img_Icon;
    public TextMeshProUGUI txt_name;
    public RecyclePool statePool;

    public GameObject buidPanel;
    public TextMeshProUGUI txt_buidState;
    public TextMeshProUGUI txt_buidRemain;

    public Image img_title;
    public TextMeshProUGUI txt_title;
    public GameObject title;

    /// <summary>
    /// Status badges indexed by the type byte given to _ShowState; ShowState uses slots 0, 1 and 2,
    /// and an index above 5 would be out of range.
    /// </summary>
    FlowGameUnitBuildingState[] states = new FlowGameUnitBuildingState[6];
    /// <summary>
    /// City-type badges indexed by type byte, so types must be 0 to 13; the upgrade path uses 10 +
    /// UpGrade, so UpGrade 1 to 3 fits.
    /// </summary>
    FlowGameUnitBuildingState[] cityType = new FlowGameUnitBuildingState[14];
    /// <summary>
    /// Badges in rotation order; the one at curShowIdx is the one made visible.
    /// </summary>
    List<FlowGameUnitBuildingState> curstates = new List<FlowGameUnitBuildingState>();

    /// <summary>
    /// Icon id last passed to SetBuildingIcon, compared so the icon is only set again when the id
    /// changes.
    /// </summary>
    int buildId;

    /// <summary>
    /// Last state code passed to ShowBuildingState; 0 means none has been shown yet.
    /// </summary>
    int state = 0;

    int curShowIdx;
    /// <summary>
    /// Realtime of the last badge swap, used by ShowState to time the 5-second rotation.
    /// </summary>
    float lastChangeTime;

    private void Awake()
    {
        // The countdown panel starts hidden and is only shown by UpdateTimer when there is a
        // positive time to display.
        if (buidPanel != null)
        {
            buidPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the cached icon id, timer state, states array and curstates so the next owner redraws
    /// them; cityType entries are kept.
    /// </summary>
    public override void Recycle()
    {
        base.Recycle();

        states = new FlowGameUnitBuildingState[6];
        statePool?.ResetAll();

        curstates.Clear();
        // -1 differs from the ids the Show methods compare against, including the 0 used by
        // ShowPlayerInfo, so the first show after reuse sets the icon.
        buildId = -1;
        state = 0;
    }

    /// <summary>
    /// Like Recycle, this drops the states array and clears curstates; cityType entries are
    /// kept.
    /// </summary>
    public override void RecycleTemp()
    {
        base.RecycleTemp();

        states = new FlowGameUnitBuildingState[6];
        statePool?.ResetAll();

        curstates.Clear();
        buildId = -1;
        state = 0;
    }

    /// <summary>
    /// Hides the name panel and shows only a countdown. Removal takes priority, then recovery for
    /// resID 3001, then construction. The removal time is passed on as-is, while recovery and build
    /// end times are multiplied by 1000, so those two arrive in seconds and removal in
    /// milliseconds.
    /// </summary>
    public void ShowOnlyCancel(GameScene.GridInfo info, ref Vector2 worldPos, long serverTime)
    {
        if (panel.gameObject.activeSelf)
        {
            panel.gameObject.SetActive(false);
        }

        UpdateLocation(ref worldPos);

        // A cell with no ownerInfo counts as not owned by the main player, which hides the removal
        // countdown; the other branches pass true and show for any owner.
        bool isSelf = info.ownerInfo != null ? (info.ownerInfo.owner == GameScene.UnitManager.mainplayerid) : false;
        if (info.removeEndTime > 0)
        {
            UpdateTimer(info.removeEndTime, serverTime, 4, isSelf);
        }
        else if (info.resID == 3001 && info.recoveryEndTime > 0)
        {
            UpdateTimer(info.recoveryEndTime * 1000, serverTime, 6, true);
        }
        else if (info.buildInfo != null && info.buildInfo.buildStateEndTime > 0)
        {
            UpdateTimer(info.buildInfo.buildStateEndTime * 1000, serverTime, 1, true);
        }
    }

    /// <summary>
    /// Same layout as ShowOnlyCancel but always uses state code 5, and the countdown appears only
    /// for the owner.
    /// </summary>
    public void ShowOnlyRecoveryTime(GameScene.GridInfo info, ref Vector2 worldPos, long serverTime)
    {
        if (panel.gameObject.activeSelf)
        {
            panel.gameObject.SetActive(false);
        }

        UpdateLocation(ref worldPos);
        bool isSelf = info.ownerInfo != null ? (info.ownerInfo.owner == GameScene.UnitManager.mainplayerid) : false;
        // recoveryEndTime is in seconds and is multiplied by 1000, as in ShowOnlyCancel.
        UpdateTimer(info.recoveryEndTime * 1000, serverTime, 5, isSelf);
    }

    /// <summary>
    /// info.buildInfo is dereferenced for the name, so it must be non-null here even though the
    /// timer branch checks it again.
    /// </summary>
    public void ShowNpcCityInfo(GameScene.GridInfo info, ref Vector2 worldPos, long serverTime)
    {
        if (!panel.gameObject.activeSelf)
        {
            panel.gameObject.SetActive(true);
        }

        if (txt_name != null && txt_name.text != info.buildInfo.name)
        {
            txt_name.text = info.buildInfo.name;
            if(panel)
            {
                // Background width is the text's preferred width plus 120 for padding and icon
                // room; it is resized only when the text changes.
                panel.rectTransform.SetWidth(txt_name.preferredWidth + 120.0f);
            }
        }
        

        int iRes = info.resID;
        if (iRes != buildId)
        {
            GameScene.CacheData.SetBuildingIcon(img_Icon, iRes);
            buildId = iRes;
        }

        UpdateLocation(ref worldPos);

        // The panel is hidden first so that a cell with no pending timer shows none; UpdateTimer
        // turns it back on when needed.
        if (buidPanel.activeSelf) { buidPanel.SetActive(false); }
        bool isSelf = info.ownerInfo != null ? (info.ownerInfo.owner == GameScene.UnitManager.mainplayerid) : false;
        if (info.removeEndTime > 0)
        {
            UpdateTimer(info.removeEndTime, serverTime, 4, isSelf);
        }
        else if (info.buildInfo != null && info.buildInfo.buildStateEndTime > 0)
        {
            UpdateTimer(info.buildInfo.buildStateEndTime * 1000, serverTime, 1, true);
        }
    }

    public void ShowPlayerInfo(GameScene.GridInfo info, ref Vector2 worldPos, long serverTime)
    {
        if (!panel.gameObject.activeSelf)
        {
            panel.gameObject.SetActive(true);
        }

        if (info.buildInfo != null && txt_name != null && txt_name.text != info.buildInfo.name)
        {
            txt_name.text = info.buildInfo.name;
            if (panel)
            {
                panel.rectTransform.SetWidth(txt_name.preferredWidth + 120.0f);
            }
        }

        // Player cells always use icon id 0, so the icon is set only once until Recycle puts
        // buildId back to -1.
        if (buildId != 0)
        {
            buildId = 0;
            GameScene.CacheData.SetBuildingIcon(img_Icon, buildId);
        }

        UpdateLocation(ref worldPos);

        if (buidPanel.activeSelf) { buidPanel.SetActive(false); }
        bool isSelf = info.ownerInfo != null ? (info.ownerInfo.owner == GameScene.UnitManager.mainplayerid) : false;
        if (info.removeEndTime > 0)
        {
            UpdateTimer(info.removeEndTime, serverTime, 4, isSelf);
        }
        else if (info.buildInfo != null && info.buildInfo.buildStateEndTime > 0)
        {
            UpdateTimer(info.buildInfo.buildStateEndTime * 1000, serverTime, 1, true);
        }
    }

    public void ShowAdvBuildInfo(GameScene.GridInfo info, ref Vector2 worldPos, long serverTime)
    {
        if (!panel.gameObject.activeSelf)
        {
            panel.gameObject.SetActive(true);
        }

        if(txt_name != null && txt_name.text != info.buildInfo.name)
        {
            txt_name.text = info.buildInfo.name;
            if (panel)
            {
                panel.rectTransform.SetWidth(txt_name.preferredWidth + 120.0f);
            }
        }


        // The icon id is buildingID divided by 10 and floored, e.g. 2035 gives 203; with no
        // buildInfo it is 0.
        int iRes = (info.buildInfo != null ? Mathf.FloorToInt(info.buildInfo.buildingID / 10) : 0);
        if (iRes != buildId)
        {
            GameScene.CacheData.SetBuildingIcon(img_Icon, iRes);
            buildId = iRes;
        }

        UpdateLocation(ref worldPos);

        if (buidPanel.activeSelf) { buidPanel.SetActive(false); }
        bool isSelf = info.ownerInfo != null ? (info.ownerInfo.owner == GameScene.UnitManager.mainplayerid) : false;
        if (info.removeEndTime > 0)
        {
            UpdateTimer(info.removeEndTime, serverTime, 4, isSelf);
        }
        else if(info.buildInfo != null && info.buildInfo.buildStateEndTime > 0)
        {
            UpdateTimer(info.buildInfo.buildStateEndTime * 1000, serverTime, 1, true);
        }
    }

    public void ShowResBuildInfo(GameScene.GridInfo info, ref Vector2 worldPos, long serverTime)
    {
        if (!panel.gameObject.activeSelf)
        {
            panel.gameObject.SetActive(true);
        }
        
        // Falls back to resInfo.Desc when there is no buildInfo or its name is empty.
        string name = info.buildInfo != null ? info.buildInfo.name : "";
        if (string.IsNullOrEmpty(name))
        {
            name = info.resInfo.Desc;
        }

        if (txt_name != null && txt_name.text != name)
        {
            txt_name.text = name;
            if (panel)
            {
                panel.rectTransform.SetWidth(txt_name.preferredWidth + 120.0f);
            }
        }

        int iRes = (info.buildInfo != null ? Mathf.FloorToInt(info.buildInfo.buildingID / 10) : 0);
        if(iRes != buildId)
        {
            GameScene.CacheData.SetBuildingIcon(img_Icon, iRes);
            buildId = iRes;
        }

        if (buidPanel.activeSelf) { buidPanel.SetActive(false); }

        UpdateLocation(ref worldPos);

        bool isSelf = info.ownerInfo != null ? (info.ownerInfo.owner == GameScene.UnitManager.mainplayerid) : false;
        if (info.removeEndTime > 0)
        {
            UpdateTimer(info.removeEndTime, serverTime, 4, isSelf);
        }
        else if (info.buildInfo != null && info.buildInfo.buildStateEndTime > 0)
        {
            UpdateTimer(info.buildInfo.buildStateEndTime * 1000, serverTime, 1, true);
        }
    }

    public void UpdateLocation(ref Vector2 worldpos)
    {
        // Converts the world position to screen coordinates, then applies flowOffset scaled for
        // the canvas.
        Vector2 pos = DRAVIREX.MapPositionHelper.WorldPosToScreenPos(worldpos);

        transform.position = (Vector3) (pos + flowOffset * CanvasAdaptor.ScaleFactor);
    }

    void UpdateTimer(long endtime, long serverTime, int st, bool isSelf)
    {
        // Remaining milliseconds are rounded up to whole seconds; non-owners get 0, which hides
        // the panel. For example, 3,600,500 ms left becomes ceil(3600.5) = 3601 s.
        long showTime = isSelf ? Mathf.CeilToInt((endtime - serverTime) * 0.001f) : 0;

        buidPanel.SetActive(showTime > 0);

        if (showTime > 0)
        {
            TimeSpan ast = TimeSpan.FromSeconds(showTime);
            // Hours come from TotalHours, so 3601 s shows "01:00:01" and 30 hours shows "30:00:00"
            // instead of rolling into days.
            txt_buidRemain.text = string.Format("{0:00}:{1:00}:{2:00}", (int)ast.TotalHours, ast.Minutes, ast.Seconds);

            // The state label is only refreshed when the code changes; state is not cleared when
            // the panel hides, so the same code later skips the refresh.
            if (state != st)
            {
                state = st;
                GameScene.CacheData.ShowBuildingState((byte)state, txt_buidState);
            }
        }
        else
        {
            txt_buidRemain.text = "--:--";
        }
    }

    public void ShowState(GameScene.GridInfo info, long serverTime)
    {
        // 守城
        _ShowState(1, info.stayArmies > 0, info.stayArmies);
        // Slot 1 tracks stationed armies and slot 2 occupying armies, each passing its count to
        // the badge.
        _ShowState(2, info.occArmies > 0, info.occArmies);
        // avoidEndTime is in seconds and is compared against millisecond server time; the slot-0
        // badge needs buildInfo present and the end time still in the future.
        bool s_del = info.buildInfo != null ? info.avoidEndTime * 1000 > serverTime : false;
        _ShowState(0, s_del, 0);

        if(info.type == 1 || info.type == 2 || info.type == 3)
        {
            if(info.buildInfo != null && info.buildInfo.UpGrade > 0)
            {
                // Upgraded cells of types 1 to 3 use city slot 10 + UpGrade and are hidden while
                // the slot-0 badge is up.
                _ShowCityType((byte)(10 + info.buildInfo.UpGrade), !s_del);
            }
        }

        if (info.type == 4 && info.buildInfo != null)
        {
            LuaTable buildTableVal = GameScene.CacheData.GetNpcCityType(info.buildInfo.buildingID);
            if (buildTableVal != null)
            {
                // Column 3 of the Lua row is parsed as a byte, so a non-numeric value or one above
                // 255 throws here.
                byte type = byte.Parse(buildTableVal.Get<int, string>(3));

                // Only NPC city types 1, 2, 3, 7 and 8 are shown; other types hide an existing
                // badge and create none.
                bool cityMarkShow = (type == 1 || type == 2 || type == 3 || type == 7 || type == 8) ? true : false;
                _ShowCityType(type, cityMarkShow);
            }
        }
        
        
        // With several badges, after 5 seconds the current one is hidden and the next is faded in.
        // The index is clamped first because badges may have been removed since the last swap. For
        // example, with 3 badges and index 2, badge 2 hides, the index wraps to 0 and badge 0
        // fades in.
        if(curstates.Count > 1)
        {
            if (Time.realtimeSinceStartup - lastChangeTime > 5f)
            {
                if (curShowIdx >= curstates.Count)
                {
                    curShowIdx = 0;
                }
                _hideState(curstates[curShowIdx]);
                ++curShowIdx;
                if (curShowIdx >= curstates.Count)
                {
                    curShowIdx = 0;
                }
                _showCurrentState(curstates[curShowIdx], true);
            }
        }
        else
        {
            // With one badge or none, the rotation is held and its timer restarted, so the first
            // swap comes 5 seconds after a second badge is present.
            curShowIdx = 0;
            lastChangeTime = Time.realtimeSinceStartup;
        }
        
    }

    private void _hideState(FlowGameUnitBuildingState state)
    {
        if(state != null)
        {
            // Kills any running fade so it cannot keep changing alpha on a hidden badge.
            state.canvasGroup?.DOKill();
            state.SetActive(false);
        }
    }

    /// <summary>
    /// With bAnime the badge fades from alpha 0 to 1 over one second; without it the badge appears
    /// at full alpha at once. Either way the rotation timer restarts.
    /// </summary>
    private void _showCurrentState(FlowGameUnitBuildingState state, bool bAnime)
    {
        state.SetActive(true);
        if(state.canvasGroup)
        {
            state.canvasGroup.DOKill();
            if(!bAnime)
            {
                state.canvasGroup.alpha = 1.0f;
            }
            else
            {
                state.canvasGroup.alpha = 0.0f;
                state.canvasGroup.DOAlpha(1.0f, 1.0f);
            }
        }
        lastChangeTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Creates a badge from the pool the first time its slot is shown and applies the count only at
    /// creation. The first badge in an empty rotation is shown at once without a fade. Hiding a
    /// slot removes it from curstates and returns it to the pool, so a later show builds a fresh
    /// badge. Returns whether the slot is shown.
    /// </summary>
    private bool _ShowState(byte type, bool bShow, int cot)
    {
        FlowGameUnitBuildingState state = states[type];
        if (bShow)
        {
            if (state == null)
            {
                states[type] = state = statePool?.NewChild("StateItem") as FlowGameUnitBuildingState;
                state.SetState(type, cot);
                if (curstates.Count == 0) {
                    _showCurrentState(state,false);
                }
                
                if (!curstates.Contains(state)) { curstates.Add(state); }
            }
            return true;
        }
        else
        {
            if (state != null)
            {
                curstates.Remove(state);
                state.Recycle(); states[type] = null;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike _ShowState, hidden city badges are only deactivated and stay in cityType and
    /// curstates. SetCityType is reapplied on every show, so an existing badge picks up a changed
    /// type.
    /// </summary>
    private bool _ShowCityType(byte type, bool bShow)
    {
        FlowGameUnitBuildingState state = cityType[type];

        state?.SetActive(bShow);

        if (bShow)
        {
            if (state == null)
            {
                cityType[type] = state = statePool?.NewChild("CityTypeItem") as FlowGameUnitBuildingState;
                if (curstates.Count == 0)
                {
                    _showCurrentState(state, false);
                }
                if (!curstates.Contains(state)) { curstates.Add(state); }
            }

            state.SetCityType(type);

            return true;
        }
        return false;
    }
    public void ShowTitle(GameScene.GridInfo info)
    {
        // A titleType of 0 means no title; for type-4 cells whose NpcCityType is Xian the title is
        // hidden as well.
        byte cityType = info.buildInfo != null ? info.buildInfo.titleType : (byte)0;
        bool isXian = info.buildInfo != null && info.type == 4 ? (info.NpcCityType == GameScene.NpcCityType.Xian) : false;
        bool titleShow = cityType != 0 && !isXian;
        title.SetActive(titleShow);
        if (titleShow)
        {
            GameScene.CacheData.ShowTitleType(cityType, img_title, txt_title);
        }
    }
}
