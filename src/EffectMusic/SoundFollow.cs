/*
 * Plays the AudioSource on the same object according to the global Context sound and music
 * settings. Start copies the settings into shared static flags, can pick a random clip and can
 * play at once, while music objects also poll the music setting every frame and play or pause the
 * source when it flips.
 */
using UnityEngine;

public class SoundFollow : MonoBehaviour
{
    public static bool isMusic;
    public static bool isSound;
    /// <summary>
    /// Latches for the music state: checkMusic is set after Play and checkMusic2 after Pause, and
    /// each call clears the other, so Play or Pause runs once per change of setting rather than
    /// every frame.
    /// </summary>
    bool checkMusic = false, checkMusic2 = false;
    public bool musicNotSound;
    public bool playOnAwake;
    public bool randomMusic;
  

    public AudioClip[] clips;
    AudioSource mAudioSource;
    void Awake()
    {
        // Awake runs before Start, so the cached source is ready when Start calls PlaySound.
        mAudioSource = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        // These flags are static and shared by every instance, so whichever Start runs last sets
        // them; a setting of 0 maps to true.
        if (Context.musicSetting == 0)
        {
            isMusic = true;
        }
        else
        {
            isMusic = false;
        }

        if (Context.soundSetting == 0)
        {
            isSound = true;
        }
        else
        {
            isSound = false;
        }
      

        if (randomMusic)
        {
            // The int overload of Random.Range excludes its upper bound, so the index stays within
            // 0..Length-1; clips must hold at least one entry.
            GetComponent<AudioSource>().clip = clips[Random.Range(0, clips.Length)];
        }

        if (playOnAwake) PlaySound();
    }
  
    // Update is called once per frame
    void Update()
    {
        // Only music objects follow the setting each frame; sound effects play only through
        // PlaySound.
        if (!musicNotSound) return;
        if (Context.musicSetting == 0)
        {
            if (!checkMusic)
            {
                mAudioSource.Play();
            }
            checkMusic = true;
            checkMusic2 = false;
        }
        else
        {
            if (!checkMusic2)
            {
                mAudioSource.Pause();
            }
            checkMusic2 = true;
            checkMusic = false;
        }
    }
    /// <summary>
    /// Uses the same latch pair as Update, so calls here and there stay in step.
    /// </summary>
    void PlayMusic()
    {
        if (!checkMusic)
        {
            mAudioSource.Play();
        }
        checkMusic = true;
        checkMusic2 = false;
      
    }
    void PauseMusic()
    {
        if (!checkMusic2)
        {
            mAudioSource.Pause();
        }
        checkMusic2 = true;
        checkMusic = false;
    }
    public void PlaySound()
    {
        // Reads Context directly rather than isSound, so the current setting applies at each call.
        if (Context.soundSetting == 0)
        {
            mAudioSource.Play();
        }
    }
    public void StopSound()
    {
        mAudioSource.Stop();
    }
}
