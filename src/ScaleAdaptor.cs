/*
 * On Start, scales the object uniformly by whichever is larger: CanvasAdaptor.HeightRate, or
 * CanvasAdaptor.RealWidth divided by this RectTransform's own width, so it covers at least that
 * width.
 */
using UnityEngine;

public class ScaleAdaptor : MonoBehaviour
{
    private float scaleRate;

    private void Start()
    {
        DoScale();
    }

    private void DoScale()
    {
        var rt = transform as RectTransform;
        var rate = CanvasAdaptor.RealWidth / rt.GetSize().x;
        var delRate = Mathf.Max(CanvasAdaptor.HeightRate, rate);
        if (scaleRate != delRate)
        {
            scaleRate = delRate;
            transform.localScale = new Vector3(scaleRate, scaleRate, scaleRate);
        }
    }
}
