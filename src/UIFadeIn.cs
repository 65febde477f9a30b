/*
 * Each time the object is enabled, sets its CanvasGroup alpha to 0 and tweens it to 1 over
 * fadeInTime seconds with DOTween. Without a CanvasGroup it does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class UIFadeIn : MonoBehaviour
{
    [SerializeField]
    private float fadeInTime = 0.1f;

    [SerializeField]
    private CanvasGroup _canvasGroup;

    public CanvasGroup CanvasGroup
    {
        get
        {
            if (_canvasGroup == null)
            {
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }

    private void OnEnable()
    {
        var canvasGroup = this.CanvasGroup;
        if (canvasGroup)
        {
            canvasGroup.alpha = 0;
            canvasGroup.DOAlpha(1f, fadeInTime);
        }
    }
}
