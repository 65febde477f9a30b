/*
 * Floating label for the main player's own army. It shows a name from the army-name cache with a
 * head icon and a short-lived popup, and it follows the army on screen with a travel countdown.
 * txt_name, txt_remain and flowOffset come from the FlowGameUnit base.
 */
using UnityEngine;
using BriefObject;
using UnityEngine.UI;
using TMPro;
using GameNet;
using DG.Tweening;
using System;

public class FlowGameUnitSelf : FlowGameUnit
{
    public Image img_head;
    public GameObject go_popup;
    public TextMeshProUGUI txt_popup;

    private void Awake()
    {
        if (go_popup)
        {
            go_popup.SetActive(false);
        }
    }

    public override void SetName(GameScene.Army army)
    {
        // A custom army name from the cache takes precedence; when it is empty the role name is
        // used.
        GameScene.CacheData.ArmyName armyNameData = GameScene.CacheData.GetArmyName(army.army_uid);

        string name = string.IsNullOrEmpty(armyNameData.name) ? army.role_name : armyNameData.name;
        if (txt_name != null && txt_name.text != name)
        {
            txt_name.text = name;
            // The head icon is set only when the displayed name changes, so an icon change under
            // an unchanged name is not picked up.
            GameScene.CacheData.SetHead(img_head, armyNameData.icon);
        }
    }

    public void SetPopUp(string content, float delay)
    {
        if (txt_popup)
        {
            txt_popup.text = content;
            var trans = go_popup.transform as RectTransform;
            // The popup box height follows the text's preferred height plus 10 units of padding.
            trans?.SetHeight(txt_popup.preferredHeight + 10.0f);
        }
        go_popup?.SetActive(true);
        go_popup?.DOInActive(delay);
    }


    public override void UpdateLocation(GameScene.Army _army, Vector3 worldpos, long serveTime)
    {
        if (_army != null)
        {
            Vector3 _vpos = DRAVIREX.MapPositionHelper.WorldPosToScreenPos(worldpos);

            Vector3 spos = _vpos + (Vector3)flowOffset * CanvasAdaptor.ScaleFactor;

            // For armies the scene is following, moves under 10 units are ignored, so the label
            // only snaps once it drifts more than 10 from the target point.
            if (MonoSingleton<GameScene.SceneManager>.Instance.IsFlowArmy(_army.army_uid))
            {
                if (Vector3.Distance(transform.position, spos) > 10f)
                {
                    transform.position = spos;
                }
            }
            else
            {
                transform.position = spos;
            }

            byte st = _army.state;
            int leftTime = 0;
            // A returning army counts elapsed time up from start_time; any other state counts down
            // to arrive_time. Both are milliseconds rounded up to seconds.
            if (st == (byte)ArmyState.Returning)
            {
                leftTime = Mathf.CeilToInt((serveTime - _army.start_time) * 0.001f);
            }
            else
            {
                leftTime = Mathf.CeilToInt((_army.arrive_time - serveTime) * 0.001f);
            }

            if (leftTime > 0)
            {
                TimeSpan ast = TimeSpan.FromSeconds(leftTime);

                // Under an hour, hours are dropped: 125 s shows "02:05", while 3725 s shows
                // "01:02:05".
                if (ast.Days > 0 || ast.Hours > 0)
                {
                    txt_remain.text = string.Format("{0:00}:{1:00}:{2:00}", (int)ast.TotalHours, ast.Minutes, ast.Seconds);
                }
                else
                {
                    txt_remain.text = string.Format("{0:00}:{1:00}", ast.Minutes, ast.Seconds);
                }

            }
            else
            {
                txt_remain.text = "--:--";
            }
        }
        else
        {
            return;
        }
    }
}
