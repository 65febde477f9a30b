/// <summary>
/// Three-valued enum choosing left, right, or both left and right.
/// </summary>
public enum ClipType
{
    left = 0,
    right = 1,
    leftAndRight = 2
}
