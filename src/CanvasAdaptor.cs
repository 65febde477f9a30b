using UnityEngine;

/// <summary>
/// Screen and canvas units of the UI root canvas (the CanvasRootController's canvas, else any; its
/// CanvasScaler sets the canvas scale factor). Without a canvas a canvas unit is a screen pixel.
///   ScaleFactor: screen pixels per canvas unit (canvas-unit offsets times it give screen offsets).
///   RealWidth / RealHeight: the screen's size in canvas units.
///   WidthRate / HeightRate: canvas units per screen pixel (screen sizes times them give canvas sizes).
/// </summary>
public static class CanvasAdaptor
{
    public static float ScaleFactor
    {
        get
        {
            var root = Object.FindObjectOfType<CanvasRootController>();
            var canvas = root != null ? root.Canvas : Object.FindObjectOfType<Canvas>();
            var factor = canvas != null ? canvas.rootCanvas.scaleFactor : 1f;
            return factor > 0f ? factor : 1f;
        }
    }

    public static float RealWidth => Screen.width / ScaleFactor;

    public static float RealHeight => Screen.height / ScaleFactor;

    public static float WidthRate => Screen.width > 0 ? RealWidth / Screen.width : 1f;

    public static float HeightRate => Screen.height > 0 ? RealHeight / Screen.height : 1f;
}
