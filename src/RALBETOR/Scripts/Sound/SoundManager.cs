/*
 * A persistent audio hub with three sources: music, effects and UI. Awake resolves the SFX and BGM
 * mixer groups and applies the saved on/off preferences. The Set methods later change these by
 * zeroing source volumes and moving the mixer volume parameter to -80 dB or back to 0 dB. Clips
 * are looked up by matching their asset name against the lists, and effects go through
 * PlayOneShot, which limits how often one clip may start per frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class SoundManager : Singleton<SoundManager> {

    /// <summary>
    /// Set in Awake next to the generic Singleton base; DontDestroyOnLoad keeps it across scene
    /// loads.
    /// </summary>
    public static SoundManager instance;

    public AudioMixer mixer;
    [HideInInspector]
    public AudioMixerGroup mixerGroupSFX;
    [HideInInspector]
    public AudioMixerGroup mixerGroupBGM;

    public static float MAX_VOLUME = 0.4f;
    
    public List<AudioClip> listSoundUI;
    public List<AudioClip> listSoundFx;
    public List<AudioClip> listMusic;

    public AudioSource fxSource;
    public AudioSource musicSource;

    public AudioSource uiSource;

    bool isPlayingMenu;

    /// <summary>
    /// Each clip may start at most three times per frame, so a fourth request for the same clip in
    /// that frame is dropped.
    /// </summary>
    int maxOneShots = 3;
    Dictionary<AudioClip, int> oneShotCount = new Dictionary<AudioClip, int>();

	void Awake () 
	{
		instance = this;

		DontDestroyOnLoad(gameObject);

        // init data
        mixerGroupSFX = mixer.FindMatchingGroups("SFX")[0];
        // Each group is the first match for its name; if the mixer has no group with that name,
        // the [0] index throws.
        mixerGroupBGM = mixer.FindMatchingGroups("BGM")[0];

        if (this.GetSoundPref() == 0)
        {
            fxSource.volume = 0;
            uiSource.volume = 0;
            mixer.SetFloat("SFX_Volume", -80f);
        }

        if (this.GetMusicPref() == 0)
        {
            musicSource.volume = 0;
            mixer.SetFloat("BGM_Volume", -80f);
        }
	}

    void LateUpdate()
    {
        // Clearing the counts after every Update makes the one-shot limit apply per frame.
        oneShotCount.Clear();
    }

    #region sound
    public int GetSoundPref(){
		// A missing key reads as 1, so sound starts on; only 0 counts as off.
		int value = PlayerPrefs.GetInt("Sound", 1);
		return value;
	}

    public void SetSoundPref(int value)
    {
        PlayerPrefs.SetInt("Sound", value);

        if(value == 0)
        {
            fxSource.volume = 0;
            uiSource.volume = 0;
            mixer.SetFloat("SFX_Volume", -80f);
		}
        else
        {
            fxSource.volume =1;
            uiSource.volume = 1;
            mixer.SetFloat("SFX_Volume", 0f);
        }
    }

    public int GetMusicPref()
    {
        int value = PlayerPrefs.GetInt("Music", 1);
        return value;
    }

    public void SetMusicPref(int value)
    {
        PlayerPrefs.SetInt("Music", value);

        if (value == 0)
        {
            musicSource.volume = 0;
            mixer.SetFloat("BGM_Volume", -80f);
        }
        else
        {
            musicSource.volume = 1;
            mixer.SetFloat("BGM_Volume", 0f);
        }

		// Of the two setters, only the music setter saves PlayerPrefs right away.
		PlayerPrefs.Save();
    }
    #endregion
#region background music
    public void PlayMusic(string clipName, bool isLoop = false)
    {
        // Any clip other than the two menu tracks clears the flag, so PlayMenuMusicBg will start
        // menu music again on its next call.
        if (clipName != GAMESTATE.MUSIC_MENU1 && clipName != GAMESTATE.MUSIC_MENU2)
        {
            isPlayingMenu = false;
        }
        // The loop has no break, so if names repeat, the last match is the one left playing. With
        // no match, the current music keeps going.
        for (int i = 0; i < listMusic.Count; i++)
        {
            if (clipName == listMusic[i].name)
            {
                musicSource.clip = listMusic[i];
                musicSource.loop = isLoop;
                musicSource.Play();
            }
        }
    }

    public void PlayMenuMusicBg()
    {
        if (!isPlayingMenu)
        {
            // The integer Range excludes its upper bound, so it returns 0 or 1 and picks each menu
            // track equally often.
            int temp = Random.Range(0, 2);
            if (temp == 0)
            {
                PlayMusic(GAMESTATE.MUSIC_MENU1, true);
            }
            else
            {
                PlayMusic(GAMESTATE.MUSIC_MENU2, true);
            }
            isPlayingMenu = true;
        }
    }

	public void StopMusic()
	{
		musicSource.Stop();
	}
#endregion


#region sound fx
    void PlayOneShot(AudioClip clip)
    {
        // A clip not yet counted this frame plays and starts at 1; a counted clip plays only while
        // its count is below maxOneShots.
        if (!oneShotCount.ContainsKey(clip) || oneShotCount[clip] < maxOneShots)
        {
            fxSource.PlayOneShot(clip);
            if (!oneShotCount.ContainsKey(clip))
            {
                oneShotCount[clip] = 1;
            }
            else
            {
                oneShotCount[clip]++;
            }
        }
    }

    public void PlaySoundFx(string clipName)
    {
		for (int i = 0; i < listSoundFx.Count; i++) {
			if (clipName == listSoundFx [i].name) {
                PlayOneShot(listSoundFx[i]);
            }
		}
    }

    public void PlaySoundFx(AudioClip clip)
    {
        PlayOneShot(clip);
    }

    public void StopSoundFx()
    {
        fxSource.loop = false;
        fxSource.Stop();
    }
#endregion

#region sound UI
    /// <summary>
    /// All UI sounds share one source, so starting a new UI sound replaces the clip and cuts off
    /// the one that was playing.
    /// </summary>
    public void PlaySoundUI(string clipName, bool isLoop = false)
    {
        for (int i = 0; i < listSoundUI.Count; i++)
        {
            if (clipName == listSoundUI[i].name)
            {
                uiSource.clip = listSoundUI[i];
                uiSource.loop = isLoop;
				uiSource.Play ();
            }
        }
    }



    public void StopSoundUI()
    {
        uiSource.loop = false;
        uiSource.Stop();
    }
#endregion

#region stop all sound
    public void StopAllSound()
    {
        fxSource.Stop();
		uiSource.Stop(); 
        musicSource.Stop();
    }
    #endregion
}
