/*
 * Each time the object is enabled, resets its scale and starts an endless linear yoyo pulse toward
 * 1.03 x 1.04, stopping it when disabled.
 */
using DG.Tweening;
using UnityEngine;

public class Select : MonoBehaviour
{
    private Vector3 scale;

    private void Awake()
    {
        scale = transform.localScale;
    }

    private void OnEnable()
    {
        // Kills earlier tweens without completing them and restores the Awake scale, so each
        // enable pulses from the same base.
        transform.DOKill(false);
        transform.localScale = scale;
        transform.DOScale(new Vector3(1.03f, 1.04f, 1f), .7f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    private void OnDisable()
    {
        transform.DOKill(false);
    }
}
