// Stand-in for Unity's UnityEngine.AudioSource, AudioClip and AudioListener: play state, clip and settings are kept; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public int samples { get; internal set; }
        public int frequency { get; internal set; } = 44100;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing;
        bool paused;
        float startedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public int timeSamples { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                if (loop || clip == null || clip.length <= 0f || pitch == 0f) return true;
                if (Time.unscaledTime - startedAt >= clip.length / Mathf.Abs(pitch))
                {
                    playing = false;
                    return false;
                }
                return true;
            }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startedAt = Time.unscaledTime;
        }

        public void Play(ulong delay)
        {
            Play();
            startedAt += delay / 44100f;
        }

        /// <summary>
        /// PlayOneShot does nothing in this stub and leaves isPlaying unchanged, whereas Unity
        /// plays the clip once alongside whatever is playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause() { paused = playing; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
