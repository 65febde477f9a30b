/*
 * Base class for effects driven by a toggle. It links a subclass's handler to a UnityEngine.UI
 * Toggle (Native) or to an IToggle (Custom), chosen by _type. Subclasses call _OnValueChanged in
 * OnEnable and _RemoveListener in OnDisable. Each component is fetched from the same GameObject on
 * first use when it is not assigned.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleEffect : MonoBehaviour
{
    public enum ToggleType
    {
        Native,
        Custom
    }

    [SerializeField]
    private ToggleType _type;

    ///效果 原生
    [SerializeField]
    private Toggle _toggle;

    public Toggle toggle
    {
        get
        {
            if (_toggle == null)
            {
                _toggle = GetComponent<Toggle>();
            }
            return _toggle;
        }
    }

    ///效果 非原生
    [SerializeField]
    private IToggle _iToggle;

    public IToggle iToggle
    {
        get
        {
            if (_iToggle == null)
            {
                _iToggle = GetComponent<IToggle>();
            }
            return _iToggle;
        }
    }

    ///添加按钮响应
    protected void _OnValueChanged(UnityAction<bool> action)
    {
        // If _type matches neither case, or its component is missing, nothing is called or
        // registered.
        switch (_type)
        {
            case ToggleType.Native:
                {
                    var toggle = this.toggle;
                    if (toggle)
                    {
                        // The handler runs once with the current state so the effect matches
                        // before any change. Removing it before adding keeps repeated enables from
                        // registering it twice.
                        action(toggle.isOn);
                        toggle.onValueChanged.RemoveListener(action);
                        toggle.onValueChanged.AddListener(action);
                    }
                    break;
                }
            case ToggleType.Custom:
                {
                    var iToggle = this.iToggle;
                    if (iToggle)
                    {
                        action(iToggle.isOn);
                        iToggle.onValueChanged.RemoveListener(action);
                        iToggle.onValueChanged.AddListener(action);
                    }
                    break;
                }
        }
    }

    ///移除按钮响应
    protected void _RemoveListener(UnityAction<bool> action)
    {
        // Removes from both cached fields whatever _type is, and reads the fields rather than the
        // properties, so no component lookup happens here.
        if (_iToggle)
        {
            _iToggle.onValueChanged.RemoveListener(action);
        }
        if (_toggle)
        {
            _toggle.onValueChanged.RemoveListener(action);
        }
    }
}
