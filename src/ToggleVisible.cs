/*
 * Turns every object in objects on while the toggle is on and off while it is off. This is applied
 * on enable and on each change through ToggleEffect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleVisible : ToggleEffect
{
    public GameObject[] objects;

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
        foreach (var obj in objects)
        {
            obj.SetActive(isOn);
        }
    }
}
