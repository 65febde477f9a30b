/*
 * Hides every object in objects while the toggle is on and shows them while it is off, the reverse
 * of ToggleVisible. This is applied on enable and on each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleInvisible : ToggleEffect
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
            obj.SetActive(!isOn);
        }
    }
}
