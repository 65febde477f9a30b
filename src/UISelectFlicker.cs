/*
 * Makes an Image pulse while the object is enabled. On enable it sets the colour to normalColor
 * and starts a DOTween tween to endColor, each leg lasting speed seconds. On disable it kills that
 * tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UISelectFlicker : MonoBehaviour
{
    //闪烁速度
    [SerializeField]
    private float speed = 1;

    //正常颜色
    [SerializeField]
    private Color normalColor = Color.white;

    //结束颜色
    [SerializeField]
    private Color endColor = new Color(1, 1, 1, 0);

    private Tweener _tweener;

    [SerializeField]
    private Image _img;

    public Image img
    {
        get
        {
            if (_img == null)
            {
                _img = GetComponent<Image>();
            }
            return _img;
        }
    }

    private void OnEnable()
    {
        img.color = normalColor;
        _tweener = img.DOColor(endColor,speed);
        // A loop count of -1 repeats without end, and Yoyo plays each cycle back the other way, so
        // the colour swings between the two.
        _tweener.SetLoops(-1,LoopType.Yoyo);
    }

    private void OnDisable()
    {
        // Kill(false) stops without jumping to the end colour; the next OnEnable sets normalColor
        // again.
        if(_tweener != null) _tweener.Kill(false);
        _tweener = null;
    }
}
