/*
 * Colours every Graphic in graphics with colorSelected while the toggle is on and colorNormal
 * while it is off. The colour is applied on enable and on each change through ToggleEffect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ToggleColor : ToggleEffect
{
    public Color colorNormal = Color.white;

    public Color colorSelected = Color.white;

    public Graphic[] graphics;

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
        var color = isOn ? colorSelected : colorNormal;
        for (int i = 0; i < graphics.Length; i++)
        {
            var graphic = graphics[i];
            graphic.color = color;
        }
    }
}
