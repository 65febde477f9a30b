/*
 * A pooled badge filled from cache data: SetState sets the status icon, text and count, then sizes
 * its width to the text plus 16 and resets its anchored x to 0; SetCityType sets only the city
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FlowGameUnitBuildingState : RecyclePoolItem
{
    public CanvasGroup canvasGroup;
    public Image img_state;
    public Image img_city;
    public TextMeshProUGUI txt_state;

    public void SetState(byte state, int cot)
    {
        GameScene.CacheData.ShowCityStateType(state, img_state, txt_state, cot);

        ((RectTransform)transform).SetWidth(txt_state.preferredWidth + 16.0f);
        ((RectTransform)transform).SetAnchoredPositionX(0.0f);
    }

    public void SetCityType(byte state)
    {
        GameScene.CacheData.ShowNpcCityType(state, img_city);
    }
}
