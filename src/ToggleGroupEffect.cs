/*
 * Moves one shared effect RectTransform onto whichever Toggle in the group is currently on. Start
 * and every Update read the current toggle through GetCurToggle; when it differs from the last
 * one, ChangeToggle moves the effect under it and tweens it to effect_offset with DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ToggleGroupEffect : MonoBehaviour
{
    [SerializeField]
    private ToggleGroup _toggleGroup;

    public ToggleGroup toggleGroup
    {
        get
        {
            if (_toggleGroup == null)
            {
                _toggleGroup = GetComponent<ToggleGroup>();
            }
            return _toggleGroup;
        }

        set
        {
            _toggleGroup = value;
            // Assigning a group moves the effect to that group's current toggle at once.
            ChangeToggle(_toggleGroup.GetCurToggle());
        }
    }

    public RectTransform effect_transform;
    public Vector2 effect_offset = Vector2.zero;
    public float effect_delta = 0.2f;

    private Toggle current_sel_toggle;

    private void Start()
    {
        Toggle toggle = toggleGroup.GetCurToggle();
        ChangeToggle(toggle);
    }

    private void Update()
    {
        Toggle toggle = toggleGroup.GetCurToggle();
        if (toggle != current_sel_toggle)
        {
            ChangeToggle(toggle);
        }
    }

    private void ChangeToggle(Toggle toggle)
    {
        current_sel_toggle = toggle;
        // When no toggle is on, the effect stays under its previous parent until one is.
        if (current_sel_toggle != null)
        {
            // Keeping the world position leaves the effect where it was on screen. After DOKill
            // stops any running tween, it animates to effect_offset over effect_delta seconds.
            effect_transform.SetParent(current_sel_toggle.transform.transform, true);
            effect_transform.DOKill();
            effect_transform.DOAnchorPos(effect_offset, effect_delta);
        }
    }
}
