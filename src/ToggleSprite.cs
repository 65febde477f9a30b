/*
 * Sets the Image's sprite to selected or normal according to the toggle state, once on enable and
 * again on each change through ToggleEffect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSprite : ToggleEffect
{
    public Image graphic;
    public Sprite normal;
    public Sprite selected;

    private void OnEnable()
    {
        _OnValueChanged(onValueChanged);
    }

    private void OnDisable()
    {
        _RemoveListener(onValueChanged);
    }

    private void onValueChanged(bool isOn)
    {
        graphic.sprite = isOn ? selected : normal;
    }
}
