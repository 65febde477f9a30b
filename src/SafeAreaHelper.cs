/*
 * Keeps a RectTransform's content inside the device safe area when the screen is in landscape, by
 * moving its horizontal anchors. Awake caches the panel and the current orientation, then applies
 * the area once. Update applies it again whenever the orientation changes. GetSafeArea returns
 * Screen.safeArea, or in the editor with SSim set, a rect whose left edge is NotchOffset.
 * ApplySafeArea turns that rect's x and width into anchor fractions. It changes only the side that
 * matches both the orientation and clipType, and leaves the panel's vertical anchors as they were.
 */
using UnityEngine;

public class SafeAreaHelper : MonoBehaviour
{
    private RectTransform Panel;

    static private Vector2 _notchOffset;

    static public Vector2 NotchOffset
    {
        get
        {
            // Reading adds NotchSize to the stored offset, while the setter stores only the raw
            // value, so reading back after a set gives that value plus NotchSize.
            return _notchOffset + new Vector2(NotchSize.x, NotchSize.y);
        }
        set
        {
            _notchOffset = value;
        }
    }

    //安全尺寸
    static public Vector2 NotchSize { get; set; } = new Vector2();

    private ScreenOrientation screenOrientation;

    public ClipType clipType = ClipType.leftAndRight;

    public static bool SSim = false;
    public static Rect SimNotchSize = Rect.zero;

    void Awake()
    {
        Panel = GetComponent<RectTransform>();

        if (Panel == null)
        {
            Debug.LogError("Cannot apply safe area - no RectTransform found on " + name);
            Destroy(this);
        }
        screenOrientation = Screen.orientation;
        ScreenSizeChanged();
    }

    void Update()
    {
        if (Screen.orientation != screenOrientation)
        {
            ScreenSizeChanged();
            // The orientation is recorded after the area is applied again, so the next frame
            // compares against the orientation just handled.
            screenOrientation = Screen.orientation;
        }
    }

    public void ScreenSizeChanged()
    {
        Rect safeArea = GetSafeArea();
        ApplySafeArea(safeArea);
    }

    Rect GetSafeArea()
    {
        var safeArea = Screen.safeArea;
        // 水滴屏模拟适配
        if (Application.isEditor && SSim)
        {
            Rect r = new Rect();
            r.x = NotchOffset.x;
            r.y = NotchOffset.y;
            // Width is cut by the offset so the simulated area still ends at the right edge; a
            // 2400-wide safe area with offset x 80 gives x 80 and width 2320.
            r.width = safeArea.width - r.x;
            r.height = safeArea.height;
            return r;

        }

        return safeArea;
    }

    void ApplySafeArea(Rect r)
    {
        // The vertical extent is forced to the full screen height, so only the horizontal inset
        // matters below.
        r.y = 0f;
        r.height = Screen.height;
        // x is half the horizontal space the safe area leaves unused; a 2400 screen with a 2280
        // width gives 60.
        float x = (Screen.width - r.width) / 2;
        
        if (Screen.width <= 0 || Screen.height <= 0)
            return;
        
        var pos = r.position;
        var size = r.size;

        // A rect with any negative coordinate or size leaves the anchors unchanged.
        if (pos.x < 0f || pos.y < 0f || size.x < 0f || size.y < 0f)
            return;

        if (clipType == ClipType.left || clipType == ClipType.leftAndRight)
        {
            if (Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                // In LandscapeLeft the left anchor moves to where the safe area starts, as a
                // fraction of the screen width (120 / 2400 = 0.05), and the right anchor is set to
                // 1.
                pos.x = pos.x / Screen.width;
                pos.y = Panel.anchorMin.y;
                Panel.anchorMin = pos;

                size.x = 1f;
                size.y = Panel.anchorMax.y;
                Panel.anchorMax = size;              
            }
        }

        if (clipType == ClipType.right || clipType == ClipType.leftAndRight)
        {
            if (Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                pos.x = 0f;
                pos.y = Panel.anchorMin.y;
                Panel.anchorMin = pos;

                // In LandscapeRight the left anchor is 0 and the right anchor is (width + x) /
                // Screen.width; width 2280, x 60 and screen 2400 give 0.975.
                size.x = (size.x + x) / Screen.width;
                size.y = Panel.anchorMax.y;
                Panel.anchorMax = size;
            }
        }
    }
}
