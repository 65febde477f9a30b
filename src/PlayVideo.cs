/*
 * Plays a video by URL on the VideoPlayer that Awake caches from the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class PlayVideo : MonoBehaviour
{
    VideoPlayer videoPlayer;

    void Awake()
    {
        videoPlayer = GetComponent<VideoPlayer>();
    }

    public void Play(string path)
    {
        // Assigns the URL and starts playback.
        videoPlayer.url = path;
        videoPlayer.Play();
    }

}
