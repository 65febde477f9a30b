/*
 * A pooled HUD label that follows an army on screen, showing owner name, state icon, stack count
 * and remaining march time. SetArmy compares incoming values with the last ones it applied and
 * touches only the UI parts that changed. UpdateLocation repositions the label on every call and
 * rewrites the timer text.
 */
using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;

public class FlowGameUnit : RecyclePoolItem
{
    public Image img_panel;
    [SerializeField]
    public Vector2 flowOffset;

    public Image img_state;
    public TextMeshProUGUI txt_name;
    public Image img_bingzhong;
    public Image img_shiqi;
    public TextMeshProUGUI txt_remain;
    public GameObject mul_panel;
    public TextMeshProUGUI txt_dui;
    public Image img_mianzhan;

    /// <summary>
    /// Last applied values; SetArmy compares against them to skip redundant UI writes. Because they
    /// start at defaults, a first army whose state is 0 does not trigger SetArmyState.
    /// </summary>
    int _cot;
    byte map_color;
    int army_type;
    byte army_state;
    string role_name;
    ulong role_uid;

    public virtual void SetArmy( GameScene.Army army,int cot)
    {
        // The skin is reapplied only for armies of other players, and only when the map colour
        // differs from the cached one.
        if (army.role_uid != GameScene.UnitManager.mainplayerid && map_color != army.map_color)
        {
            GameScene.CacheData.ShowFlowHudSkin(army.map_color,img_panel , txt_name);
        }

        if (army_state != army.state)
        {
            GameScene.CacheData.SetArmyState(img_state, army.state);
        }
        SetName(army);

        // mul_panel shows only for counts above 1, while the "x" text is written for any positive
        // count.
        if (_cot != cot)
        {
            _cot = cot;
            mul_panel.SetActive(_cot > 1);
            if (_cot > 0 && txt_dui != null)
            {
                txt_dui.text = "x" + cot;
            }
        }
        map_color = army.map_color;
        army_state = army.state;
        role_uid = army.role_uid;
        img_mianzhan.gameObject.SetActive(army.is_new_player_product);
        img_bingzhong.gameObject.SetActive(!army.is_new_player_product);
    }

    public virtual void SetName(GameScene.Army army)
    {
        if (role_name != army.role_name && txt_name != null)
        {
            txt_name.text = army.role_name;
        }
        role_name = army.role_name;
    }

    public bool isSelfPlayer()
    {
        return role_uid == GameScene.UnitManager.mainplayerid;
    }

    public virtual void UpdateLocation(GameScene.Army _army, Vector3 worldpos, long serveTime)
    {
        if(_army != null)
        {
            var pos = DRAVIREX.MapPositionHelper.WorldPosToScreenPos(new Vector2(worldpos.x, worldpos.y));

            // Converts the millisecond gap to whole seconds rounded up, so 1500 ms gives 2.
            int time = Mathf.CeilToInt((_army.arrive_time - serveTime) * 0.001f);
            var v = pos + flowOffset * CanvasAdaptor.ScaleFactor;
            // For armies SceneManager reports as flow armies, the label moves only when it has
            // drifted more than 10 units; all other labels snap on every call.
            if (GameScene.SceneManager.Instance.IsFlowArmy(_army.army_uid))
            {
                if (Vector3.Distance(transform.position, v) > 10f)
                {
                    transform.position = v;
                }
            }
            else
            {
                transform.position = v;
            }

            // The timer is shown for the player's own army, for armies not targeting the main
            // player, or when GetFengHuoTaiLevel() is at least 6; otherwise the "unkown" text from
            // GetOtherShowText is shown.
            if (GameScene.UnitManager.mainplayerid == _army.role_uid 
                || GameScene.UnitManager.mainplayerid != _army.target_uid
                || GameScene.CacheData.GetFengHuoTaiLevel() >= 6)
            {
                //remaintime
                if (time > 0)
                {
                    TimeSpan _t = TimeSpan.FromSeconds(time);
                    // 3725 s shows 01:02:05 and 125 s shows 02:05. TotalHours rolls days into
                    // hours, so 90000 s shows 25:00:00.
                    if (_t.Hours > 0)
                        txt_remain.text = string.Format("{0:00}:{1:00}:{2:00}", (int)_t.TotalHours, _t.Minutes, _t.Seconds);
                    else
                        txt_remain.text = string.Format("{0:00}:{1:00}", _t.Minutes, _t.Seconds);
                }
                else
                {
                    txt_remain.text = "--:--";
                }
            }
            else
            {
                txt_remain.text = GameScene.CacheData.GetOtherShowText("unkown");
            }
        }
    }
}
