/*
 * A singleton that plays music through two AudioSource components on its own GameObject. The
 * background source is added in Start and immediately starts the default track. The effect source
 * is added lazily by the first PlayEffect call. Volumes are kept in fields and reapplied after
 * every Play, so a volume set before a source exists or before a clip loads still takes effect.
 * Clips given by path are loaded asynchronously through Assets.LoadAsset and are assigned in the
 * completion callback.
 */
using libx;
using UnityEngine;
using XLua;

namespace GameScene
{
    [LuaCallCSharp]
    public class AudioManager : MonoSingleton<AudioManager>
    {
        /// <summary>
        /// The last volumes requested, in the 0 to 1 range. They are applied whenever a clip starts
        /// playing.
        /// </summary>
        private float currentVolume = 1f;
        private float currentEffectVolume = 1f;
        private AudioSource bgmMusic;
        private AudioSource effect;

        private void Start()
        {
            bgmMusic = gameObject.AddComponent<AudioSource>();
            PlayBgmMusic("Assets/SGResources/Audios/BGM01.mp3");
        }

        public void Go()
        {
        }
        //设置背景音乐音量
        public void SetMusicVolume(float v)
        {
            // Values above 1 are treated as percentages, so 80 becomes 0.8. A value of exactly 1
            // stays at full volume.
            if (v > 1f)
            {
                v /= 100f;
            }

            if (bgmMusic)
            {
                bgmMusic.volume = v;
            }

            this.currentVolume = v;
        }

        public float GetMusicVolume()
        {
            // Reads the source rather than currentVolume, so this returns 0 until Start has added
            // the source, even if a volume was already set.
            if (bgmMusic)
            {
                return bgmMusic.volume;
            }

            return 0f;
        }

        //设置特效音量
        public void SetEffectMusicVolume(float v)
        {
            if (v > 1f)
            {
                v /= 100f;
            }

            if (effect)
            {
                effect.volume = v;
            }

            this.currentEffectVolume = v;
        }


        public float GetEffectMusicVolume()
        {
            // The effect source only exists after the first PlayEffect, so this returns 0 until
            // then.
            if (effect)
            {
                return effect.volume;
            }

            return 0f;
        }


        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="audioClip">音效</param>
        public void PlayEffect(AudioClip audioClip)
        {
            // One effect source is shared, so a new effect replaces the clip of any effect still
            // playing.
            if (effect == null)
            {
                effect = gameObject.AddComponent<AudioSource>();
            }

            if (audioClip != null)
            {
                effect.clip = audioClip;
                effect.loop = false;
                effect.Play();
                effect.volume = this.currentEffectVolume;
            }
        }

        public void PlayEffect(string path)
        {
            // An empty path plays nothing here, unlike PlayBgmMusic, which falls back to a default
            // track.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            if (effect == null)
            {
                effect = gameObject.AddComponent<AudioSource>();
            }

            // The source is created before the load so the callback can use it. Playback starts
            // when the load completes, not when this is called. With overlapping calls, the load
            // that finishes last decides the clip.
            Assets.LoadAsset(path, typeof(AudioClip)).completed = delegate(AssetRequest res)
            {
                var clip = res.asset as AudioClip;

                this.effect.clip = clip;
                this.effect.loop = false;
                this.effect.Play();
                this.effect.volume = this.currentEffectVolume;
            };
        }

        public void PlayBgmMusic(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                // A null or empty path falls back to the same default track that Start plays.
                path = "Assets/SGResources/Audios/BGM01.mp3";
            }

            // bgmMusic is only assigned in Start, so this callback needs Start to have run before
            // the load completes.
            Assets.LoadAsset(path, typeof(AudioClip)).completed = delegate(AssetRequest res)
            {
                var clip = res.asset as AudioClip;

                this.bgmMusic.clip = clip;
                this.bgmMusic.loop = true;
                this.bgmMusic.Play();
                this.bgmMusic.volume = this.currentVolume;
            };
        }
    }
}
