/*
 * Sets the target frame rate, then plays a click animation wherever the mouse is pressed (editor
 * and desktop players) or the first touch lands (other platforms) on this canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameControl : MonoBehaviour
{
    private void Start()
    {
        ef_click.gameObject.SetActive(false);
        Application.targetFrameRate = _frameRate;
        // This canvas's RectTransform turns screen points into world points; the null camera
        // passed below suits a Screen Space Overlay canvas.
        can = GetComponent<Canvas>();
        ClickCanvas = ef_click.GetComponent<Canvas>();
    }

    [SerializeField] private int _frameRate = 60;

    private void Update()
    {
        if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mousePosition = Input.mousePosition;
                Vector3 worldPos;
                if (RectTransformUtility.ScreenPointToWorldPointInRectangle(can.transform as RectTransform, mousePosition, null, out worldPos))
                {
                    PlayClickEffect(worldPos);
                }
            }
        }
        else
        {
            // This fires on every frame a touch is held, not only when it begins, so the effect
            // restarts each frame.
            if (Input.touchCount > 0)
            {
                Vector2 touchPos = Input.touches[0].position;
                Vector3 worldPos;
                if (RectTransformUtility.ScreenPointToWorldPointInRectangle(can.transform as RectTransform, touchPos, null, out worldPos))
                {
                    PlayClickEffect(worldPos);
                }
            }
        }
    }

    Canvas can;
    [SerializeField] private Animator ef_click;
    Canvas ClickCanvas;
    void PlayClickEffect(Vector3 worldPos)
    {
        ef_click.transform.position = worldPos;
        ef_click.gameObject.SetActive(true);
        // Restarts the clip from time 0 on layer 0, and SetAsLastSibling draws it above its
        // siblings.
        ef_click.Play("ClickEffectImg", 0, 0f);
        ef_click.GetComponent<RectTransform>().SetAsLastSibling();
    }
}
