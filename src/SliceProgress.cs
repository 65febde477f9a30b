/*
 * Shows a progress value from 0 to 1 by resizing a child Image's RectTransform rather than using
 * the image's fill amount. The fill's length is the percentage times this object's width
 * (Horizontal) or height (any other method). It grows from the side chosen by FillOrigin. The
 * Percentage, FillMethod and FillOrigin setters store the value and call UpdatePercentage. The min
 * and max setters clamp again by assigning Percentage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 百分比进度
/// </summary>
public class SliceProgress : MonoBehaviour
{
    [SerializeField]
    private Image _fillImage;

    public Image FillImage
    {
        get { return _fillImage; }
        set { _fillImage = value; }
    }

    [SerializeField]
    public Image.FillMethod _fillMethod;

    /// <summary>
    /// 填充方式
    /// </summary>
    public Image.FillMethod FillMethod
    {
        get { return _fillMethod; }
        set
        {
            _fillMethod = value;
            // Switching method redraws at once but does not reset the pivot, position or size
            // values the other axis set earlier.
            UpdatePercentage();
        }
    }

    /// <summary>
    /// 填充起始位置
    /// [-1:左,0:中,1:右]     Horizontal
    /// [-1:底,0:中,1:顶]     Vertical
    /// </summary>
    [Range(-1, 1)]
    [SerializeField]
    public int _fillOrigin;

    public int FillOrigin
    {
        get { return _fillOrigin; }
        set
        {
            _fillOrigin = value;
            UpdatePercentage();
        }
    }

    [Tooltip("当前进度")]
    [SerializeField, Range(0, 1)]
    private float _percentage;

    public float Percentage
    {
        get { return _percentage; }
        set
        {
            // The value is clamped against the current bounds; with min 0.2, setting 0.1 stores
            // 0.2.
            _percentage = Mathf.Clamp(value, _minPercentage, _maxPercentage);
            UpdatePercentage();
        }
    }

    [Tooltip("最小值")]
    [SerializeField, Range(0, 1)]
    private float _minPercentage;

    private float MinPercentage
    {
        get { return _minPercentage; }
        set
        {
            _minPercentage = value;
            // Assigning through Percentage runs UpdatePercentage, so the fill shows the new bound
            // right away.
            Percentage = Mathf.Clamp(_percentage, _minPercentage, _maxPercentage);
        }
    }

    private RectTransform _rect;

    /// <summary>
    /// Caches this object's RectTransform on first use; its size sets the full fill length.
    /// </summary>
    public RectTransform rect
    {
        get
        {
            if (_rect == null)
            {
                _rect = GetComponent<RectTransform>();
            }
            return _rect;
        }
    }

    [Tooltip("最大值")]
    [SerializeField, Range(0, 1)]
    private float _maxPercentage = 1;

    private float MaxPercentage
    {
        get { return _maxPercentage; }
        set
        {
            _maxPercentage = value;
            Percentage = Mathf.Clamp(_percentage, _minPercentage, _maxPercentage);
        }
    }

    /// <summary>
    /// 更新百分比
    /// </summary>
    public void UpdatePercentage()
    {
        if (_fillImage != null)
        {
            // Clamping here also covers values edited directly on the serialized field.
            _percentage = Mathf.Clamp(_percentage, _minPercentage, _maxPercentage);
            var pivot = Vector2.zero;
            // Every method other than Horizontal, radial ones included, is laid out along the
            // vertical axis.
            switch (_fillMethod)
            {
                case Image.FillMethod.Horizontal:
                {
                    pivot = _fillImage.rectTransform.pivot;
                    // Origin -1, 0 or 1 sets pivot x to 0, 0.5 or 1, so the fill grows from the
                    // left, the centre or the right.
                    pivot.x = 0.5f + _fillOrigin * 0.5f;
                    _fillImage.rectTransform.pivot = pivot;
                    // The x offset is half this object's width times the origin; width 400 with
                    // origin -1 gives -200. If the fill is anchored at the centre, this puts its
                    // pivot edge on the matching side.
                    pivot.x = this.rect.rect.width * 0.5f * _fillOrigin;
                    pivot.y = _fillImage.rectTransform.anchoredPosition.y;
                    _fillImage.rectTransform.anchoredPosition = pivot;
                    // Length is this object's width times the percentage, e.g. 400 × 0.25 = 100;
                    // the height keeps its sizeDelta.
                    pivot.x = this.rect.rect.width * _percentage;
                    pivot.y = _fillImage.rectTransform.sizeDelta.y;
                    _fillImage.rectTransform.sizeDelta = pivot;
                    break;
                }
                default:
                {
                    pivot = _fillImage.rectTransform.pivot;
                    // Same mapping on the vertical axis: -1 grows from the bottom, 1 from the top.
                    pivot.y = 0.5f + _fillOrigin * 0.5f;
                    _fillImage.rectTransform.pivot = pivot;
                    pivot.x = _fillImage.rectTransform.anchoredPosition.x;
                    pivot.y = this.rect.rect.height * 0.5f * _fillOrigin;
                    _fillImage.rectTransform.anchoredPosition = pivot;
                    pivot.x = _fillImage.rectTransform.sizeDelta.x;
                    // Height is this object's height times the percentage; the width keeps its
                    // sizeDelta.
                    pivot.y = this.rect.rect.height * _percentage;
                    _fillImage.rectTransform.sizeDelta = pivot;
                    break;
                }
            }
        }
    }
}
