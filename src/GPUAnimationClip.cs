/*
 * Describes one clip of a baked animation texture by its frame range, together with per-frame root
 * translations and rotations. Frames are spaced 0.1 s apart.
 */
using UnityEngine;

[System.Serializable]
public class GPUAnimationClip
{
    [SerializeField]
    private Texture2D animTexture;

    [SerializeField]
    private int startFrame;

    [SerializeField]
    private int endFrame;

    [SerializeField]
    public string name;

    [SerializeField]
    public bool loop;

    [SerializeField]
    Vector3[] frameTransList;

    [SerializeField]
    Quaternion[] frameRotList;

    public GPUAnimationClip(Texture2D texture, int startFrame, int endFrame, Vector3[] trans, Quaternion[] rots)
    {
        this.animTexture = texture;
        this.startFrame = startFrame;
        this.endFrame = endFrame;
        this.frameTransList = trans;
        this.frameRotList = rots;
    }
    
    public int StartFrame { get { return this.startFrame; } }
    public int EndFrame { get { return this.endFrame; } }
    /// <summary>
    /// At 0.1 s per frame, frames 10 to 30 give 2.0 s.
    /// </summary>
    public float Length { get { return (this.endFrame - this.startFrame) * 0.1f; } }

    /// <summary>
    /// idx = floor(time / 0.1) and f is the fraction inside that frame, so 0.25 s gives idx 2 and f
    /// 0.5. The pose is lerped between idx and idx+1, each clamped to the last element, so past the
    /// end the last sample holds. A non-looping clip past Length uses f = 1. Both arrays must be
    /// non-empty.
    /// </summary>
    public void Update(float time, out Vector3 pos, out Quaternion rot)
    {
        int idx = Mathf.FloorToInt(time / 0.1f);
        float f = (time % 0.1f) / 0.1f;
        if (!loop)
        {
            f = time > Length ? 1.0f : f;
        }
        pos = Vector3.Lerp(frameTransList[Mathf.Min(idx, frameTransList.Length - 1)], frameTransList[Mathf.Min(idx+1, frameTransList.Length - 1)], f);
        rot = Quaternion.Lerp(frameRotList[Mathf.Min(idx, frameRotList.Length - 1)], frameRotList[Mathf.Min(idx + 1, frameRotList.Length - 1)], f);
    }
}
