using UnityEngine;

/// <summary>
/// Screen and canvas units of the UI root canvas (UnityExtension.GetRootCanvas; its CanvasScaler sets the
/// canvas scale factor). Without a canvas a canvas unit is a screen pixel.
///   ScaleFactor: screen pixels per canvas unit (canvas-unit offsets times it give screen offsets).
///   RealWidth: the screen's width in canvas units.
///   WidthRate / HeightRate: canvas units per screen pixel (screen sizes times them give canvas sizes).
/// </summary>
public static class CanvasAdaptor
{
    public static float ScaleFactor
    {
        get
        {
            var canvas = UnityExtension.GetRootCanvas();
            var factor = canvas != null ? canvas.rootCanvas.scaleFactor : 1f;
            return factor > 0f ? factor : 1f;
        }
    }

    public static float RealWidth => Screen.width / ScaleFactor;

    public static float WidthRate => 1f / ScaleFactor;

    public static float HeightRate => 1f / ScaleFactor;
}
