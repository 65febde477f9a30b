/*
 * Fires an Animator trigger that matches the toggle state: selectedTrigger when on, normalTrigger
 * when off. On enable it registers through ToggleEffect, which also calls the handler once with
 * the current state. On disable it unregisters. Both trigger names must exist as parameters on the
 * Animator.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ToggleAnime : ToggleEffect
{
    public string normalTrigger = "normal";
    public string selectedTrigger = "selected";

    [SerializeField]
    private Animator _animator;

    public Animator animator
    {
        get
        {
            if (_animator == null)
            {
                _animator = GetComponent<Animator>();
            }
            return _animator;
        }
    }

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
        string trigger = isOn ? selectedTrigger : normalTrigger;
        if (animator)
        {
            animator.SetTrigger(trigger);
        }
    }
}
