/*
 * Shows a 0..1 progress value as a radial fill on an Image: Awake makes the Image fill clockwise
 * through 360 degrees from the top, and each set of Percentage clamps the value and copies it to
 * fillAmount.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The radial counterpart of SliceProgress: Percentage (0..1) fills a radial Image clockwise from the
/// top. DOTweenExtension.DoProgress animates it.
/// </summary>
public class CircleProgress : MonoBehaviour
{
    [SerializeField] private Image _image;
    [SerializeField, Range(0, 1)] private float _percentage = 1f;

    public Image image
    {
        get
        {
            if (_image == null)
            {
                // With no Image assigned, this one's own is looked up once and kept.
                _image = GetComponent<Image>();
            }
            return _image;
        }
    }

    public float Percentage
    {
        get { return _percentage; }
        set
        {
            // Out-of-range values are clamped, so 1.4 becomes 1 and -0.2 becomes 0.
            _percentage = Mathf.Clamp01(value);
            UpdatePercentage();
        }
    }

    private void Awake()
    {
        var img = image;
        if (img)
        {
            img.type = Image.Type.Filled;
            img.fillMethod = Image.FillMethod.Radial360;
            img.fillOrigin = (int)Image.Origin360.Top;
            img.fillClockwise = true;
        }
        // Shows the serialized percentage before any script sets it.
        UpdatePercentage();
    }

    public void UpdatePercentage()
    {
        var img = image;
        if (img)
        {
            img.fillAmount = _percentage;
        }
    }
}
