/*
 * DOTween helpers that tween alpha, color and progress values, or delay the activation or
 * destruction of GameObjects. The tweens are targeted at the object they change, so DOKill on a
 * GameObject, or DOTween.Kill on the object, cancels them before they finish.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// Static class defining DOTween extensions
public static class DOTweenExtension
{
    #region Additional Tweeners

    public static Tweener DOAlpha(this CanvasGroup cg, float alphaValue, float time)
    {
        var t = DOTween.To(() => cg.alpha, (value) => { cg.alpha = value; }, alphaValue, time);
        t.SetTarget(cg);
        return t;
    }

    public static Tweener DOAlpha(this Material mt, float alphaValue, float time, string name = "_Color")
    {
        // Starts from the material's current color, so only alpha changes; mt.DOColor animates
        // that same color.
        Color toColor = mt.color;
        toColor.a = alphaValue;
        return mt.DOColor(toColor, time);
    }

    public static Tweener DOColor(this TextMesh mesh, Color color, float time)
    {
        var t = DOTween.To(() => mesh.color, (value) => { mesh.color = value; }, color, time);
        t.SetTarget(mesh);
        return t;
    }

    public static Tween DOActive(this GameObject go, float time)
    {
        var t = DOTween.Sequence();
        // Nothing happens until the interval ends, so killing the sequence first leaves the active
        // state unchanged.
        t.AppendInterval(time).AppendCallback(() => { go.SetActive(true); });
        t.SetTarget(go);
        return t;
    }

    public static Tween DOInActive(this GameObject go, float time)
    {
        var t = DOTween.Sequence();
        t.AppendInterval(time).AppendCallback(() => { go.SetActive(false); });
        t.SetTarget(go);
        return t;
    }

    public static Tween DODestroy(this GameObject go, float time)
    {
        var t = DOTween.Sequence();
        t.AppendInterval(time).AppendCallback(() => { GameObject.Destroy(go); });
        t.SetTarget(go);
        return t;
    }

    public static int DOKill(this GameObject target, bool complete = false)
    {
        // Returns how many tweens targeting this GameObject were killed; complete true first jumps
        // them to their end values.
        return DOTween.Kill(target, complete);
    }

    #endregion

    #region CircleProgress


    public static Tween DoProgress(this CircleProgress self, float value, float time)
    {
        // Percentage is tweened from its current value to value over time seconds.
        var t = DOTween.To(() => self.Percentage, (_value) => { self.Percentage = _value; }, value, time);
        t.SetTarget(self);
        return t;
    }

    #endregion


    #region SliceProgress


    public static Tween DoProgress(this SliceProgress self, float value, float time)
    {
        var t = DOTween.To(() => self.Percentage, (_value) => { self.Percentage = _value; }, value, time);
        t.SetTarget(self);
        return t;
    }

    #endregion
}
