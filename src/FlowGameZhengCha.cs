/*
 * Countdown label placed over a map point. UpdateLocation projects the world position to screen
 * space and adds the scaled flowOffset, and UpdateTimer shows the milliseconds left as minutes and
 * seconds.
 */
using UnityEngine;
using TMPro;
using System;

public class FlowGameZhengCha : RecyclePoolItem
{
    [SerializeField]
    public Vector2 flowOffset = Vector2.zero;

   
    public TextMeshProUGUI txt_buidState;
    public TextMeshProUGUI txt_buidRemain;

    

    public override void Recycle()
    {
        base.Recycle();
    }

    public override void RecycleTemp()
    {
        base.RecycleTemp();
    }

    public  void UpdateLocation(Vector2 worldpos)
    {
        Vector2 pos = DRAVIREX.MapPositionHelper.WorldPosToScreenPos(worldpos);

        transform.position = (Vector3)(pos + flowOffset * CanvasAdaptor.ScaleFactor);
    }

    public void UpdateTimer(long endtime, long serverTime)
    {
        long showTime =Mathf.CeilToInt((endtime - serverTime) * 0.001f);

        if (showTime > 0)
        {
            TimeSpan ast = TimeSpan.FromSeconds(showTime);
            // Only minutes and seconds are shown, so 3725 s displays "02:05"; the hour is not
            // shown.
            txt_buidRemain.text = string.Format("{0:00}:{1:00}", ast.Minutes, ast.Seconds);
        }
        else
        {
            txt_buidRemain.text = "--:--";
        }
    }


}
