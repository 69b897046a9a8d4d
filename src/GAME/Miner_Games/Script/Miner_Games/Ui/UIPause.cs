/*
 * Pause popup for gameplay. PauseActive freezes time, sets the pause flag and mutes the listener,
 * but only while the game state is Playing; ClickResume undoes those three. ClickMenu clears the
 * run's temporary power-up and try-out state, restores saved skin choices and, after the popup
 * hides, loads the scene for the current mode. The sound, music and vibrate buttons toggle their
 * preferences between 0 and 1 and keep the button sprites in step.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIPause : SingletonPopup<UIPause>
{
    /// <summary>
    /// Together with bossLevel, this triggers a tournament detail update when leaving through the
    /// menu.
    /// </summary>
    public bool endless;

    public bool bossLevel;
    public Button btnResume,btnMenu,btnSound,btnMusic,btnVibrate;

    public Sprite sprEnable,sprDisable;

    private Image imgSound,imgMusic,imgVibrate;

    private int soundSetting,musicSetting;

    void Start()
    {
        btnResume.onClick.AddListener(() =>
        {
            ClickResume();
        });
        btnMenu.onClick.AddListener(() =>
        {
            ClickMenu();
        });
        btnSound.onClick.AddListener(() =>
        {
            ClickSound();
        });
        btnMusic.onClick.AddListener(() =>
        {
            ClickMusic();
        });
        btnVibrate.onClick.AddListener(() =>
        {
            ClickVibrate();
        });
        // The images are cached here because the click handlers swap their sprites.
        imgSound        = btnSound.GetComponent<Image>();
        imgMusic        = btnMusic.GetComponent<Image>();
        imgVibrate      = btnVibrate.GetComponent<Image>();

        soundSetting    = Singleton<SoundManager>.Instance.GetSoundPref();
        musicSetting    = Singleton<SoundManager>.Instance.GetMusicPref();
        

        // 0 means off; any other stored value shows the enabled sprite.
        if (soundSetting == 0)
        {
            imgSound.sprite = sprDisable;
        }
        else
        {
            imgSound.sprite = sprEnable;
        }
        if (musicSetting == 0)
        {
            imgMusic.sprite = sprDisable;
        }
        else 
        {
            imgMusic.sprite = sprEnable;
        }
        if (Singleton<ItemManager>.Instance.GetVibrate() == 0)
        {
            imgVibrate.sprite = sprDisable;
        }
        else
        {
            imgVibrate.sprite = sprEnable;
        }
    }

    public void Show()
    {
        Show(null,true,null);
    }
    public void PauseActive()
    {
       // Ignored outside the Playing state, so pausing from any other game state changes nothing.
       if(GameManager.state != GameManager.State.Playing)
        {
            return;
        }
        // timeScale 0 stops scaled time for Update deltas, physics and WaitForSeconds, and
        // AudioListener.volume 0 silences all audio until resume.
        Time.timeScale = 0;
        ItemManager.isPause = true;
        AudioListener.volume = 0;

        Show();

       
        
    }

    public void ClickResume()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Time.timeScale = 1;
        ItemManager.isPause = false;
        // Restores SoundManager.MAX_VOLUME rather than any earlier volume level.
        AudioListener.volume = SoundManager.MAX_VOLUME;
        Hide();
    }

    void ClickMenu()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // On level scene 0, an active bomb of type 1 is dropped back to 0 when the stored
        // ITEM_BOMB_THUNDER count is 0.
        if (GameManager.levelScene == 0 && ItemManager.typeActiveBomb == 1 &&
            DecodeData.Get(GAMESTATE.ITEM_BOMB_THUNDER, 0) == 0)
        {
            ItemManager.typeActiveBomb = 0;
        }
        // Clears in-run power-up and try-out flags so they do not carry into the next scene.
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        ItemManager.isInvi = false;
        ItemManager.life = false;
        ItemManager.powerUp = false;
        ItemManager.superPower = false;
        ItemManager.shipTryNow = 0;
        ItemManager.skinTryNow = 0;
        ItemManager.miniShipTryNow = 0;
        AudioListener.volume = SoundManager.MAX_VOLUME;
        ItemManager.isPause = false;

        GameManager.difficultLevelCampaign = 0;
        // Time must be unfrozen before leaving, because the pause set timeScale to 0 and that
        // value persists across scene loads.
        Time.timeScale = 1;
        // Reloads the active skin index of each of the ten ship slots from PlayerPrefs keys
        // SkinActive1 to SkinActive10, defaulting to 0.
        ItemManager.indexSkinSpaceship1 = PlayerPrefs.GetInt("SkinActive" + 1 , 0);
        ItemManager.indexSkinSpaceship2 = PlayerPrefs.GetInt("SkinActive" + 2, 0);
        ItemManager.indexSkinSpaceship3 = PlayerPrefs.GetInt("SkinActive" + 3, 0);
        ItemManager.indexSkinSpaceship4 = PlayerPrefs.GetInt("SkinActive" + 4, 0);
        ItemManager.indexSkinSpaceship5 = PlayerPrefs.GetInt("SkinActive" + 5, 0);
        ItemManager.indexSkinSpaceship6 = PlayerPrefs.GetInt("SkinActive" + 6, 0);
        ItemManager.indexSkinSpaceship7 = PlayerPrefs.GetInt("SkinActive" + 7, 0);
        ItemManager.indexSkinSpaceship8 = PlayerPrefs.GetInt("SkinActive" + 8, 0);
        ItemManager.indexSkinSpaceship9 = PlayerPrefs.GetInt("SkinActive" + 9, 0);
        ItemManager.indexSkinSpaceship10 = PlayerPrefs.GetInt("SkinActive" +10, 0);
        
        if (endless && bossLevel)
        {
            TSingleton<TournamentHandler>.Instance.UpdateOnlyTournamentDetail();
        }
        
        // The destination is chosen after the hide completes, in priority order: boss world, clan
        // boss, event, then Home.
        Hide(() =>
        {
            if (GameManager.Instance.isBossWorld)
            {
                SceneManager.LoadScene("BossWorldLoopy");
            }
            else if (GameManager.Instance.isClanBoss)
            {
                Singleton<DungRequestBehaviour>.Instance.InitClanBoss();
            }
            else if (GameManager.Instance.isEvent)
            {
                SceneManager.LoadScene("Event");
            }
            else
            {
                SceneManager.LoadScene("Home");
            }
        });
    }

    /// <summary>
    /// The click sound plays after the new preference is stored, so it follows the new setting.
    /// </summary>
    void ClickSound()
    {
        if (soundSetting == 0)
        {
            soundSetting = 1;
            imgSound.sprite = sprEnable;
        } else
        {
            soundSetting = 0;
            imgSound.sprite = sprDisable;
        }
        Singleton<SoundManager>.Instance.SetSoundPref(soundSetting);
       
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
    }

    void ClickMusic()
    {
        // Here the click plays before the toggle. Values other than 0 or 1 leave the setting and
        // sprite unchanged, but they are still written back.
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (musicSetting == 0)
        {
            musicSetting = 1;
            imgMusic.sprite = sprEnable;
        } else if (musicSetting == 1)
        {
            musicSetting = 0;
            imgMusic.sprite = sprDisable;
        }
        Singleton<SoundManager>.Instance.SetMusicPref(musicSetting);
        
    }

    /// <summary>
    /// Reads the stored vibrate flag on each click instead of caching it; enabling it gives one
    /// vibration through UIRewardAll as feedback.
    /// </summary>
    void ClickVibrate()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (Singleton<ItemManager>.Instance.GetVibrate() == 1 )
        {
            Singleton<ItemManager>.Instance.SetVibrate(0);
            imgVibrate.sprite = sprDisable;
        } else if (Singleton<ItemManager>.Instance.GetVibrate() == 0)
        {
            Singleton<ItemManager>.Instance.SetVibrate(1);
            imgVibrate.sprite = sprEnable;
            UIRewardAll.instance.Vibrate(1);
        }
    }
    /// <summary>
    /// Clears some run flags and the starting ship, then quits the application.
    /// </summary>
    void ClickQuit()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        ItemManager.life = false;
        ItemManager.startShip = 0;
        GameManager.difficultLevelCampaign = 0;
        Application.Quit();
    }

}
