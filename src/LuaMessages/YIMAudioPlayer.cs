/*
 * Plays audio files one at a time on the game object's AudioSource and queues any requests that
 * arrive while a clip is busy. PlayAudio starts a LoadAndPlayAudio coroutine when _current is
 * empty or an interrupt is asked for, and otherwise enqueues the path. Each coroutine loads the
 * clip, plays it, waits out its length, raises onPlay and then onComplete, or raises onError, and
 * finally starts the next queued path. _current is the shared busy flag, so it must be set before
 * any yield and cleared only when a clip ends or fails. StopPlay resets the queue, the flag and
 * every running coroutine.
 */
namespace LuaMessages
{
    using UnityEngine;
    using UnityEngine.Networking;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Debug = UnityEngine.Debug;
    /// <summary>
    /// yim audio player
    /// </summary>
    [DisallowMultipleComponent]
    public class YIMAudioPlayer:
        _Message<YIMAudioPlayer>
    {
        /// <summary>
        /// Paths waiting while another clip loads or plays; one is taken each time a coroutine
        /// finishes.
        /// </summary>
        Queue<string> audio_queues = new Queue<string>();
        /// <summary>
        /// Receives the wait time in seconds, which is the clip length plus 0.1.
        /// </summary>
        public Action<float> onPlay;
        public Action<string> onError;
        public Action onComplete;
        public string playerID;
        AudioSource audioSource;
        /// <summary>
        /// Path being loaded or played; null or empty means idle, so the next PlayAudio starts at
        /// once instead of queuing.
        /// </summary>
        string _current;
        /// <summary>
        /// the main audio source
        /// </summary>
        public AudioSource Source
        {
            get
            {
                // Finds or adds the AudioSource only on first access and turns looping off, so the
                // timed wait below matches one playback.
                if (audioSource == null)
                {
                    audioSource = gameObject.GetComponent<AudioSource>();
                    if (audioSource == null)
                    {
                        audioSource = gameObject.AddComponent<AudioSource>();
                    }
                    audioSource.loop = false;
                }
                return audioSource;
            }
        }


        public string CurrentPlayPath
        {
            get
            {
                return _current;
            }
        }

        void Awake()
        {
            
        }


        public void setVolume(float value)
        {
            // Reading Source creates the AudioSource if it is missing, so a volume set before any
            // playback still applies.
            if (Source)
                Source.volume = value;
        }
        /// <summary>
        /// Plays the audio.
        /// </summary>
        /// <param name="audioFilPath">Audio path, if path's protocol is not included, this method will use file protocol by default</param>
        /// <param name="interrupt">Whether to interrupt</param>
        public void PlayAudio(string audioFilPath, bool interrupt = false)
        {
            if (string.IsNullOrEmpty(audioFilPath))
            {
                return;
            }
            else
            {
                // With a clip busy and interrupt false, the path is queued; with interrupt true,
                // StopPlay first empties the queue and stops coroutines, so this path replaces
                // everything pending.
                if (string.IsNullOrEmpty(_current) || interrupt)
                {
                    if (interrupt)
                    {
                        StopPlay();
                    }
                    StartCoroutine(LoadAndPlayAudio(audioFilPath));
                }
                else
                {
                    audio_queues.Enqueue(audioFilPath);
                }
            }
        }
        /// <summary>
        /// Loads the audio.
        /// </summary>
        /// <returns>The audio.</returns>
        /// <param name="audioPath">Audio path.</param>
        IEnumerator LoadAndPlayAudio(string audioPath)
        {
            // Marked busy before the first yield so that PlayAudio calls made during loading are
            // queued rather than run in parallel.
            _current = audioPath;
            if (!audioPath.StartsWith("file://") && !audioPath.StartsWith("http"))
            {
                audioPath = "file:///" + audioPath;
            }
            Debug.Log("audio path:" + audioPath);
            if (Uri.TryCreate(audioPath, UriKind.Absolute, out var myUri))
            {
                var audio_request = UnityWebRequestMultimedia.GetAudioClip(myUri, AudioType.UNKNOWN);
                yield return audio_request.SendWebRequest();
                if (audio_request.isDone && !audio_request.isHttpError && !audio_request.isNetworkError)
                {
                    AudioClip audioClip = null;
                    // Any exception from decoding is swallowed and treated as a failed load in the
                    // null check below.
                    try
                    {
                        audioClip = DownloadHandlerAudioClip.GetContent(audio_request);
                    }
                    catch
                    {
                        
                    }
                    if (audioClip != null)
                    {
                        Source.PlayOneShot(audioClip);
                        onPlay?.Invoke(audioClip.length + 0.1f);
                        // PlayOneShot gives no end signal, so completion is timed instead: a 2.5 s
                        // clip holds _current for 2.6 s.
                        yield return new WaitForSeconds(audioClip.length + 0.1f);
                        _current = null;
                        onComplete?.Invoke();
                    }
                    else
                    {
                        _current = null;
                        onError?.Invoke("load audio clip failed");
                    }
                }
                else
                {
                    _current = null;
                    onError?.Invoke(audio_request.error);
                }
            }
            else
            {
                // This branch clears the current path and raises onError, then the queue is
                // advanced below.
                Debug.Log("audio path create audio path failed!");
                _current = null;
                onError?.Invoke("audio path create audio path failed!");
            }

            // Marking the next path as current before the one-frame yield keeps PlayAudio calls in
            // that frame queued behind it.
            if (audio_queues.Count > 0)
            {
                _current = audio_queues.Peek();
            }
            yield return 0;
            if (audio_queues.Count > 0)
            {
                // The started coroutine sets _current to this same path again and continues the
                // chain.
                StartCoroutine(LoadAndPlayAudio(audio_queues.Dequeue()));
            }
        }

        /// <summary>
        /// Stops the play.
        /// </summary>
        public void StopPlay()
        {
            // Stopping every coroutine also ends the chain and the timed wait, so onComplete is
            // not raised for the stopped clip.
            _current = null;
            audio_queues.Clear();
            Source?.Stop();
            StopAllCoroutines();
        }

        void OnDestroy()
        {
            onPlay = null;
            onError = null;
        }
    }
}
