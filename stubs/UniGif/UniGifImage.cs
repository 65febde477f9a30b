// Stand-in for UniGif (WestHillApps: UniGifImage, UniGifImageAspectController) (the package is not on this
// machine; README, "Stand-ins"). SetGifFromUrl reads the GIF (a local path or file:// URL, or http(s) through
// HttpClient), takes its size from the header and its loop count from the NETSCAPE2.0 block, and keeps the
// play state; frames are not decoded or drawn.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class UniGifImage : MonoBehaviour
{
    public enum State { None, Loading, Ready, Playing, Pause }

    [SerializeField] RawImage m_rawImage;
    [SerializeField] UniGifImageAspectController m_imgAspectCtrl;

    public State nowState { get; private set; } = State.None;
    public int loopCount { get; private set; }
    public int width { get; private set; }
    public int height { get; private set; }

    /// <summary>Loads the GIF; with autoPlay it plays once loaded.</summary>
    public void SetGifFromUrl(string url, bool autoPlay = true) => StartCoroutine(SetGifFromUrlCoroutine(url, autoPlay));

    public IEnumerator SetGifFromUrlCoroutine(string url, bool autoPlay = true)
    {
        if (string.IsNullOrEmpty(url)) { Debug.LogError("URL is nothing."); yield break; }
        if (nowState == State.Loading) { Debug.LogWarning("Already loading."); yield break; }
        nowState = State.Loading;
        Task<byte[]> load = Load(url);
        while (!load.IsCompleted) yield return null;
        if (load.IsFaulted || load.Result is null || !ReadHeader(load.Result))
        {
            Debug.LogError("File load error. " + url);
            nowState = State.None;
            yield break;
        }
        if (m_imgAspectCtrl != null) m_imgAspectCtrl.FixAspectRatio(width, height);
        nowState = State.Ready;
        if (autoPlay) Play();
    }

    static Task<byte[]> Load(string url)
    {
        if (url.StartsWith("http://") || url.StartsWith("https://"))
            return Task.Run(async () => { using var http = new HttpClient(); return await http.GetByteArrayAsync(url); });
        string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
        return Task.FromResult(File.Exists(path) ? File.ReadAllBytes(path) : null);
    }

    bool ReadHeader(byte[] data)
    {
        if (data.Length < 13 || data[0] != 'G' || data[1] != 'I' || data[2] != 'F') return false;
        width = data[6] | data[7] << 8;
        height = data[8] | data[9] << 8;
        loopCount = -1;
        for (int i = 13; i + 16 < data.Length; i++)
            if (data[i] == 0x21 && data[i + 1] == 0xFF && data[i + 2] == 11
                && System.Text.Encoding.ASCII.GetString(data, i + 3, 11) == "NETSCAPE2.0")
            {
                loopCount = data[i + 16] | data[i + 17] << 8;
                break;
            }
        return true;
    }

    /// <summary>
    /// Play only changes the state: nothing is drawn to m_rawImage, whereas the package shows the
    /// decoded frames in turn.
    /// </summary>
    public void Play() { if (nowState == State.Ready) nowState = State.Playing; }
    public void Stop() { if (nowState == State.Playing || nowState == State.Pause) nowState = State.Ready; }
    public void Pause() { if (nowState == State.Playing) nowState = State.Pause; }
    public void Resume() { if (nowState == State.Pause) nowState = State.Playing; }
    public void Clear()
    {
        if (m_rawImage != null) m_rawImage.texture = null;
        nowState = State.None;
        width = height = loopCount = 0;
    }
}

public class UniGifImageAspectController : MonoBehaviour
{
    public int m_originalWidth;
    public int m_originalHeight;
    public bool m_fixOnUpdate;
    Vector2 m_lastSize;

    public RectTransform rectTransform => transform as RectTransform;

    void Update()
    {
        if (m_fixOnUpdate && rectTransform != null && rectTransform.sizeDelta != m_lastSize) FixAspectRatio();
    }

    /// <summary>Keeps the width and sets the height to the GIF's aspect ratio (-1: the remembered size).</summary>
    public void FixAspectRatio(int originalWidth = -1, int originalHeight = -1)
    {
        if (originalWidth > 0) m_originalWidth = originalWidth;
        if (originalHeight > 0) m_originalHeight = originalHeight;
        if (m_originalWidth <= 0 || m_originalHeight <= 0 || rectTransform == null) return;
        Vector2 size = rectTransform.sizeDelta;
        size.y = size.x * m_originalHeight / m_originalWidth;
        rectTransform.sizeDelta = size;
        m_lastSize = size;
    }
}
