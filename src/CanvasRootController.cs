using UnityEngine;

/// <summary>
/// Marks the UI root canvas: UnityExtension.GetRootCanvas finds it (its own Canvas, or the one above
/// it), and MessageBox puts its boxes there.
/// </summary>
public class CanvasRootController : MonoBehaviour
{
}
