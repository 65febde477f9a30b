/*
 * Drives a mesh animated from a texture. Each frame it writes the current and previous clip's
 * frame indices into a MaterialPropertyBlock, cross-fades between them over 0.5 s and applies the
 * clip's root motion to the transform. A clip starts either through Play or by setting
 * playClipName, which Proc notices on its next run.
 */
using UnityEngine;

public class GPUAnimator : MonoBehaviour
{
    public GPUAnimationClip[] clips;

    public string defaultClip;

    public string playClipName;
    public string lastClipName;

    /// <summary>
    /// Layout for each: x is the texture frame index, y and z are the clip's start and end frames,
    /// and w is the in-frame fraction (param0) or the previous clip's weight (param1).
    /// </summary>
    private Vector4 param0;
    private Vector4 param1;

    Quaternion rotation = Quaternion.identity;


    GPUAnimationClip currentClip;
    GPUAnimationClip lastClip;

    MaterialPropertyBlock pb;

    Vector3 position;

    Quaternion rotDelta = Quaternion.identity;
    Vector3 posDelta;


    public Vector4 Param0 { get { return param0; } }
    public Vector4 Param1 { get { return param1; } }

    public GPUAnimationClip CurrentClip { get { return currentClip; } }

    private float mixTime;
    private float clipTime;
    private float lastClipTime;

    private int frame;
    private int lastClipFrame;

    public float NormalizedTime
    {
        get
        {
            if(CurrentClip == null)
            {
                return 1.0f;
            }
            return (this.clipTime / CurrentClip.Length);
        }
    }

    /// <summary>
    /// Picks the clip named defaultClip. If none matches, currentClip stays null and Proc returns
    /// early until a clip is played.
    /// </summary>
    private void Awake()
    {
        this.pb = new MaterialPropertyBlock();
        this.currentClip = null;
        foreach (var clip in clips)
        {
            if (clip.name == defaultClip)
            {
                this.currentClip = clip;
                break;
            }
        }

        this.lastClip = this.currentClip;
        this.mixTime = 0;
        this.clipTime = 0;
        this.frame = 0;
        this.lastClipFrame = 0;
        this.lastClipTime = 0;
    }

    private void Update()
    {
        Proc();
    }
    public void Proc()
    {
        // Setting the public playClipName triggers Play; Play then sets lastClipName, so the call
        // happens only once per change.
        if(playClipName != lastClipName)
        {
            Play(playClipName);
        }
        if(currentClip == null)
        {
            return;
        }
        if(currentClip.loop || clipTime <  currentClip.Length)
        {
            this.clipTime += Time.deltaTime;
        }
        // mixTime reaches 1 after 0.5 s; at 0.25 s it is 0.5, so param1.w is 0.5.
        this.mixTime += Time.deltaTime / 0.5f;
        // Looping clips wrap. Non-looping clips clamp to Length - 0.2, so a 20-frame clip (2.0 s)
        // stops at frame 18.
        float clipLength = currentClip.loop ? this.clipTime % currentClip.Length : Mathf.Min(this.clipTime, currentClip.Length - 0.2f);
        this.frame =  Mathf.FloorToInt(clipLength / 0.1f);
        // Once the blend is complete, the previous-clip slot copies the current clip so both
        // parameter sets match.
        if (this.mixTime > 1.0f)
        {
            this.lastClip = this.currentClip;
            this.mixTime = 1.0f;
            this.lastClipTime = this.clipTime;
            this.lastClipFrame = this.frame;
        }
        else if (this.lastClipTime > 0)
        {
            if(lastClip.loop || this.lastClipTime < lastClip.Length)
            {
                this.lastClipTime += Time.deltaTime;
            }
            this.lastClipFrame = Mathf.FloorToInt((this.lastClipTime % lastClip.Length) / 0.1f);
        }

        Vector3 newPos;
        Quaternion newRot;
        currentClip.Update(this.clipTime, out newPos, out newRot);
        // Root motion is applied as the change from the previous sample. Play resets position and
        // rotation, so the first frame of a new clip adds its whole first sample.
        posDelta = newPos - position;
        rotDelta = newRot * Quaternion.Inverse(rotation);
        position = newPos;
        rotation = newRot;
        transform.localPosition += posDelta;
        transform.localRotation *= rotDelta;

        int animTexIndex = this.currentClip.StartFrame + this.frame;
        int lastAnimTexIndex = this.lastClip.StartFrame + this.lastClipFrame;

        param0 = new Vector4(
            animTexIndex,
            currentClip.StartFrame,
            currentClip.EndFrame,
            (clipLength % 0.1f) / 0.1f
        );
        this.param1 = new Vector4(
            lastAnimTexIndex,
            lastClip.StartFrame,
            lastClip.EndFrame,
            1.0f - this.mixTime
        );

        this.pb.SetVector("_animeInfo", this.param0);
        this.pb.SetVector("_animeInfo2", this.param1);
        GetComponent<MeshRenderer>().SetPropertyBlock(pb);
    }

    /// <summary>
    /// Returns early when the clip is already playing. Otherwise the outgoing clip becomes lastClip
    /// at its current frame, and the new clip starts at norTime times its length. An unknown name
    /// leaves the current clip playing.
    /// </summary>
    public void Play(string name, float norTime = 0.0f)
    {
        if(playClipName == name && lastClipName == name)
        {
            return;
        }
        foreach(var clip in clips)
        {
            if(clip.name == name)
            {
                this.lastClip = this.currentClip;
                this.lastClipFrame = this.frame;
                // Starts the outgoing clip's time at the beginning of its current frame.
                this.lastClipTime = this.frame * 0.1f;
                this.playClipName = name;

                this.currentClip = clip;
                this.position = Vector3.zero;
                this.rotation = Quaternion.identity;

                if(this.lastClip == null)
                {
                    this.lastClip = clip;
                }
                this.mixTime = 0.0f;
                this.clipTime = norTime * clip.Length;
                this.frame = 0;
                break;
            }
        }
        this.lastClipName = this.playClipName;
    }
}
