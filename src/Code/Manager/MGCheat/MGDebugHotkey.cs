/*
 * Provides a debug overlay that persists across scenes and offers cheat controls for testing. On
 * each scene load it switches between the menu and in-game panels. Each Update mirrors the
 * player's bullet level, gun type, skin, time scale, AI and EBomb state into its sliders and
 * toggles, while UI callbacks such as OnSetTimeScale, OnSetGunType and OnSetShipSkin write values
 * back the other way. It can also load a chosen boss level, kill bosses or all enemies, and grant
 * a timed shield. The boss choice and hitbox setting are kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MGDebugHotkey : MonoBehaviour
{
    public bool enableLevelBull = true;
    public Text txtError;
    public CanvasGroup cgSub;
    public MGBossEdit_BossInfo bossInfo;
    public GameObject prefabBossInfo;
    public Text txtTimeScale;
    public Slider sliderTimeScale;
    public Text txtDeaths;
    public Toggle togglePlayerAI;
    public Toggle toggleEBomb;

    public Dropdown ddBoss;
    /// <summary>
    /// These are the dropdown options in order. The saved PlayerPrefs value is an index into this
    /// list, so reordering the list changes which boss a saved index selects.
    /// </summary>
    string[] bossIds = new string[]
    {
        "402","4","8","12","16","20","24",
        "504","508","512","516","520","524",
        "136","160","20181010"
    };
    public Dropdown ddBossDif;
    public GameObject fps;

    // SKINS
    public Text txtGunType;
    public Slider sliderGunType;
    public Text txtSkinIndex;
    public Slider sliderSkinIndex;
    public Text txtBulletLevel;
    public Slider sliderBulletLevel;
    public Toggle toggleHitBox;

    public KeyCode pauseKey = KeyCode.F1;
    public KeyCode slowMotionKey = KeyCode.F2;
    public KeyCode dropBombKey = KeyCode.F4;
    public GameObject menuContainer;
    public GameObject gameContainer;
    public static MGDebugHotkey instance;
    public CanvasGroup cg;
    /// <summary>
    /// Reset to false on each game-scene load, so SetGameSetting does its work once per game scene.
    /// </summary>
    private bool isGameSettingSet;
    bool isGameScene;

    private int maxHeight = 1280;

    public Toggle tglUseOldBoss;

    void Awake()
    {
        // Keeps the overlay, and its sceneLoaded subscription, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    public void EditBoss()
    {
        // Does nothing without a boss controller. The first call creates the info panel one
        // sorting order below this canvas so it draws beneath the overlay; later calls toggle its
        // visibility.
        if (MGBossController.instance != null)
        {
            if (bossInfo == null)
            {
                if (prefabBossInfo == null)
                    prefabBossInfo = Resources.Load<GameObject>("MG/MGBossInfo");
                bossInfo = Instantiate(prefabBossInfo).GetComponent<MGBossEdit_BossInfo>();
                bossInfo.boss = MGBossController.instance;
                bossInfo.GetComponent<Canvas>().sortingOrder = GetComponent<Canvas>().sortingOrder - 1;
            }
            else if (bossInfo != null)
            {
                bossInfo.gameObject.SetActive(!bossInfo.gameObject.activeSelf);
            }
        }
    }

    public int editorFrameRate = 1000;

    IEnumerator DelaySetSettings()
    {
        yield return new WaitForSeconds(.1f);
        // vSyncCount must be 0 for targetFrameRate to take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = editorFrameRate;
    }

    void Start()
    {
        if (isEditor)
        {
            StartCoroutine(DelaySetSettings());
        }
        else
        {
            // Keeps the aspect ratio while capping the height. A 2560x1440 screen has a ratio of
            // about 1.778, so it becomes 2276x1280 fullscreen.
            var ratio = Screen.currentResolution.width * 1.0f / Screen.currentResolution.height;
            if (Screen.currentResolution.height > maxHeight)
            {
                Screen.SetResolution(Mathf.RoundToInt(ratio * maxHeight), maxHeight, true);
            }
        }
        SceneManager.sceneLoaded += OnSceneLoaded;

        ddBoss.ClearOptions();
        ddBoss.AddOptions(new List<string>(bossIds));
        // Restores the saved dropdown index; the boss id itself comes from that option's text.
        if (PlayerPrefs.HasKey("lvBossToLoad"))
        {
            ddBoss.value = PlayerPrefs.GetInt("lvBossToLoad");
            lvBossToLoad = int.Parse(ddBoss.options[ddBoss.value].text);
        }
        if(PlayerPrefs.HasKey("customBossToLoad"))
        {
            txtBossIdOverride.text = PlayerPrefs.GetString("customBossToLoad");
        }
    }

    void OnApplicationPause(bool pause)
    {
    }

    public void SetGameSetting()
    {
        // Called from every Update but only does work once per game scene. It needs
        // PlayerController.Instance with a Player component.
        if (!isGameScene || isGameSettingSet)
            return;
        isGameSettingSet = true;

        // A missing key reads as 0, so the toggle starts off and canDie is false.
        toggleHitBox.isOn = PlayerPrefs.GetInt("enableHitBox") > 0;
        PlayerController.Instance.GetComponent<Player>().canDie = toggleHitBox.isOn;
        UpdateSliderTimeScale();
        if (!enableLevelBull)
            return;
    }

    void OnSceneLoaded(Scene arg0, LoadSceneMode arg1)
    {

        // Loading a scene named Buffer leaves the fps object as it is.
        if (arg0.name != "Buffer")
            fps.SetActive(true);

        if (arg0.name.In("Level", "EndLess", "MultiPlayerGame", "GameTournament", "BossWorldPlay", "4PlayerGame", "LevelEvent", "BossCampaign", "ClanBossPlay", "4PlayerTeamGame", "MultiClanTour"))
        {
            menuContainer.SetActive(false);
            gameContainer.SetActive(true);
            isGameScene = true;
            // Lets SetGameSetting apply the hitbox setting again in the new scene.
            isGameSettingSet = false;
            txtDeaths.text = string.Empty;
        }
        else
        {
            // Non-game scenes always hide the game panel, but only Home and DebugHome show the
            // menu; other scenes leave the menu as it was.
            if (arg0.name.In("Home", "DebugHome"))
                menuContainer.SetActive(true);
            gameContainer.SetActive(false);
            isGameScene = false;
        }

    }
    public static bool isEditor
    {
        get
        {
            return Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor;
        }
    }

    void Update()
    {
        SetGameSetting();
        if (PlayerController.Instance != null)
        {
            // levelBull and typeBull are zero-based and shown one-based, so typeBull 0 is
            // displayed as gun 1.
            var lv = PlayerController.Instance.levelBull + 1;
            txtBulletLevel.text = lv.ToString();
            sliderBulletLevel.Set(lv);
            var type = PlayerController.Instance.typeBull + 1;
            txtGunType.text = type.ToString();
            sliderGunType.Set(type);
            var skinIndex = GetShipSkin();
            txtSkinIndex.text = skinIndex.ToString();
            if (sliderSkinIndex.value != skinIndex)
                sliderSkinIndex.Set(skinIndex);

            UpdateSkinLimit();
            UpdateSliderTimeScale();
            togglePlayerAI.Set(playerAI != null && playerAI.enabled);
            toggleEBomb.Set(PlayerController.Instance.hasEBomb);
        }
    }

    void UpdateSkinLimit()
    {
        // typeBull values outside 0 to 9 leave the slider maximum unchanged.
        switch (PlayerController.Instance.typeBull)
        {
            case 0:
            case 1:
            case 2:
            case 6:
                sliderSkinIndex.maxValue = 3;
                break;
            case 3:
            case 4:
            case 5:
            case 7:
            case 8:
                sliderSkinIndex.maxValue = 2;
                break;
            case 9:
                sliderSkinIndex.maxValue = 1;
                break;
        }
    }

    public float maxTimeScale = 10f;

    /// <summary>
    /// This is the inverse of OnSetTimeScale. The lower half of the slider covers 0x to 1x, and the
    /// upper half covers 1x to maxTimeScale. With maxValue 100 and maxTimeScale 10, a time scale of
    /// 4 puts the slider at 50 + 50*3/9, about 66.7.
    /// </summary>
    public void UpdateSliderTimeScale()
    {
        if (Time.timeScale <= 1f)
        {
            sliderTimeScale.Set(Time.timeScale * (sliderTimeScale.maxValue / 2f));
        }
        else
        {
            sliderTimeScale.Set(0.5f * (sliderTimeScale.maxValue * 1f) + 0.5f * (sliderTimeScale.maxValue * 1f) * (Time.timeScale - 1f) / (maxTimeScale - 1));
        }
        // The label rounds up, so 0.333 shows as 34%.
        txtTimeScale.text = Mathf.CeilToInt(Time.timeScale * 100f).ToString() + "%";
    }

    public int lvBossToLoad;

    public void OnEditDD(int index)
    {
        lvBossToLoad = int.Parse(ddBoss.options[ddBoss.value].text);
        PlayerPrefs.SetInt("lvBossToLoad", ddBoss.value);
    }

    public void SetPause()
    {
        // Pauses play mode in the editor.
        Debug.Break();
    }

    public void KillBoss()
    {
        // The cheat actions below do nothing unless the game is in the Playing state.
        if (GameManager.state != GameManager.State.Playing)
            return;
        var boss = FindObjectOfType<MGBossController>();
        if (boss != null)
            boss.KillCurrentPhase(bombTo1HP);
    }

    public void SetHitbox(bool isOn)
    {
        if (GameManager.state != GameManager.State.Playing)
            return;
        if (PlayerController.Instance != null)
            PlayerController.Instance.GetComponent<Player>().canDie = isOn;
        PlayerPrefs.SetInt("enableHitBox", isOn ? 1 : 0);
    }

    public bool bombTo1HP;

    public void DropBomb()
    {
        if (GameManager.state != GameManager.State.Playing)
            return;
        Debug.Log("Bomb");
        Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_BOMB);
        UIGameplay.instance.mCamera.ShakeCamera();
        var enemys = FindObjectsOfType<Enemy>();
        var stones = FindObjectsOfType<Stone>();
        foreach (var enemy in enemys)
        {
            if (!enemy.boss)
            {
                // With bombTo1HP, the damage is floor(health - 1), so health 10.5 takes 9 damage
                // and is left at 1.5. Otherwise 999999 damage is dealt.
                enemy.TakeDame(bombTo1HP ? Mathf.FloorToInt(enemy.health - 1) : 999999);
            }
            else
            {
                // Bosses with an MGBaseModule are handled through MGBossController phases, and
                // nothing happens if that controller is absent. Bosses without the module take
                // damage directly.
                var bossModule = enemy.GetComponent<MGBaseModule>();
                if (bossModule != null)
                {
                    var bc = enemy.GetComponent<MGBossController>();
                    if (bc != null)
                        bc.KillCurrentPhase(bombTo1HP);
                }
                else
                    enemy.TakeDame(bombTo1HP ? Mathf.FloorToInt(enemy.health - 1) : 999999);
            }
        }

        foreach (var stone in stones)
        {
            stone.TakeDame(bombTo1HP ? Mathf.FloorToInt(stone.hp - 1) : 999999);
        }
    }

    public void Shield()
    {
        if (GameManager.state != GameManager.State.Playing)
            return;
        // Ignored while already invincible, so a second timer is not started.
        if (ItemManager.isInvi)
        {
            return;
        }
        Debug.Log("Shield");
        Singleton<ItemInGamePlay>.Instance.objShied.SetActive(true);
        ItemManager.isInvi = true;
        StartCoroutine(StartInvi());
    }

    IEnumerator StartInvi()
    {
        float invisibleTime = 10f;
        // WaitForSeconds uses scaled time, so the time-scale slider changes how long the shield
        // lasts.
        yield return new WaitForSeconds(invisibleTime);
        ItemManager.isInvi = false;
        Singleton<ItemInGamePlay>.Instance.objShied.SetActive(false);
    }

    public void ShowDebug(bool isOn)
    {
        cg.alpha = isOn ? .7f : 0f;
        // Clicks reach the sub-controls only while the overlay is shown.
        cgSub.blocksRaycasts = isOn;
    }

    public void LoadBossLevel()
    {
        lvBossToLoad = int.Parse(ddBoss.options[ddBoss.value].text);

        GameManager.levelScene = lvBossToLoad;
        // Dropdown index 0 maps to difficulty 1.
        GameManager.difficultLevelBoss = ddBossDif.value + 1;
        // Goes through the LoadingBoss flow when WaitScene and its loading content exist;
        // otherwise loads BossCampaign directly.
        if (Singleton<WaitScene>.Instance != null && Singleton<WaitScene>.Instance.contentLoading != null)
        {
            Singleton<WaitScene>.Instance.LoadScene("LoadingBoss");
        }
        else
        {
            SceneManager.LoadScene("BossCampaign");
        }
    }

    public void ClearAssetBundle()
    {
        MGLoadBundle.ClearCache();
    }

    public void OnSetBulletLevel(float val)
    {
        if (!enableLevelBull)
            return;
        // The slider is one-based and the stored level zero-based, so slider 3 sets levelBull to
        // 2.
        var iVal = Mathf.FloorToInt(val);
        if (PlayerController.Instance != null)
        {
            PlayerController.Instance.levelBull = iVal - 1;
            PlayerController.Instance.levelBulletSave = iVal - 1;
        }
        txtBulletLevel.text = iVal.ToString();
    }

    public void OnSetGunType(float val)
    {
        if (!enableLevelBull)
            return;
        // Converts the one-based slider value to a zero-based type, so slider 1 passes type 0 to
        // SetPlayerBonus.
        var iVal = Mathf.FloorToInt(val - 1);
        if (PlayerController.Instance != null)
        {
            SetPlayerBonus(iVal);
        }
    }

    public void OnSetTimeScale(float val)
    {
        var scaled = val / sliderTimeScale.maxValue;
        if (scaled <= .5f)
        {
            Time.timeScale = scaled * 2;
        }
        else
        {
            Time.timeScale = 1 + ((scaled - .5f) * 2) * (maxTimeScale - 1);
        }
        txtTimeScale.text = Mathf.CeilToInt(Time.timeScale * 100f).ToString() + "%";
    }

    public void SetPlayerBonus(int type)
    {
        if (!enableLevelBull)
            return;
        if (PlayerController.Instance == null)
        {
            return;
        }
        int max = 10;
        // Picking the current type or type 10 raises the bullet level by one. Type 11 grants
        // SuperPower, and any other type switches ship. For example, with typeBull 2, type 2
        // levels up.
        if (PlayerController.Instance.typeBull == type || type == max)
        {
            PlayerController.Instance.LevelBullUp(1);
        }
        else
        {
            if (type != 11)
            {
                PlayerController.Instance.UpdateLevelBull(type);
                Player.Instance.ChangePlayer(type);
                if (GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
                {
                    // In multiplayer modes, the one-based ship and its skill are sent as a
                    // GameDataChange event.
                    PvPGameManager.playerData.ownedShip = PlayerController.Instance.typeBull + 1;
                    PvPGameManager.playerData.shipSkill = RoomManager.GetSkillSpaceShip(PlayerController.Instance.typeBull);
                    TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
                }
            }
        }
        if (type == 11)
        {
            Player.Instance.SuperPower();
        }

        if (SingletonGame<PowerController>.Instance != null)
        {
            SingletonGame<PowerController>.Instance.UpdateText();
        }
        Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_COIN);
        Player.Instance.SpawEffectTakeBonus();
    }

    public void OnSetShipSkin(float val)
    {
        SetShipSkin(Mathf.FloorToInt(val));
    }

    /// <summary>
    /// Stores the index in the skin slot for the current typeBull, where 0 to 9 map to
    /// indexSkinSpaceship1 to 10. It then calls ChangePlayer with the current type so the new skin
    /// is applied.
    /// </summary>
    public void SetShipSkin(int index)
    {
        switch (PlayerController.Instance.typeBull)
        {
            case 0:
                ItemManager.indexSkinSpaceship1 = index;
                break;
            case 1:
                ItemManager.indexSkinSpaceship2 = index;
                break;
            case 2:
                ItemManager.indexSkinSpaceship3 = index;
                break;
            case 3:
                ItemManager.indexSkinSpaceship4 = index;
                break;
            case 4:
                ItemManager.indexSkinSpaceship5 = index;
                break;
            case 5:
                ItemManager.indexSkinSpaceship6 = index;
                break;
            case 6:
                ItemManager.indexSkinSpaceship7 = index;
                MGBull7Sub.RefreshAll();
                break;
            case 7:
                ItemManager.indexSkinSpaceship8 = index;
                break;
            case 8:
                ItemManager.indexSkinSpaceship9 = index;
                break;
            case 9:
                ItemManager.indexSkinSpaceship10 = index;
                break;
        }
        txtSkinIndex.text = GetShipSkin().ToString();
        Player.Instance.ChangePlayer(Player.Instance.currentPlayerType);
    }

    public int GetShipSkin()
    {
        switch (PlayerController.Instance.typeBull)
        {
            case 0:
                return ItemManager.indexSkinSpaceship1;
            case 1:
                return ItemManager.indexSkinSpaceship2;
            case 2:
                return ItemManager.indexSkinSpaceship3;
            case 3:
                return ItemManager.indexSkinSpaceship4;
            case 4:
                return ItemManager.indexSkinSpaceship5;
            case 5:
                return ItemManager.indexSkinSpaceship6;
            case 6:
                return ItemManager.indexSkinSpaceship7;
            case 7:
                return ItemManager.indexSkinSpaceship8;
            case 8:
                return ItemManager.indexSkinSpaceship9;
            case 9:
                return ItemManager.indexSkinSpaceship10;
            default:
                // Returns -1 for types outside 0 to 9.
                return -1;
        }
    }

    public void OnClickUnloadAB(bool all)
    {
        // With true, assets already loaded from the bundles are unloaded as well.
        AssetBundle.UnloadAllAssetBundles(all);
    }

    public LayerMask playerAILayer;

    public void OnClickToggleAI(bool isOn)
    {
        if (isOn)
        {
            // The AI object is created once and kept. Toggling off only disables the component.
            if (playerAI == null)
            {
                GameObject aiObj = new GameObject();
                aiObj.name = "MGPlayerAI";
                aiObj.transform.parent = null;
                aiObj.transform.localPosition = Vector3.zero;
                // Gravity 0 keeps the Rigidbody2D from falling.
                aiObj.AddComponent<Rigidbody2D>().gravityScale = 0;
                playerAI = aiObj.AddComponent<MGPlayerAI>();
                playerAI.sensorLayer = playerAILayer;
            }
            playerAI.enabled = true;
        }
        else
        {
            if (playerAI != null)
                playerAI.enabled = false;
        }
    }

    MGPlayerAI playerAI;

    public void OnClickToggleEBomb(bool isOn)
    {
        PlayerController.Instance.hasEBomb = isOn;
    }

    public void OnEndEditCustomBossId(string val)
    {
        // Saves the input field's text rather than the val argument.
        PlayerPrefs.SetString("customBossToLoad", txtBossIdOverride.text);
        PlayerPrefs.Save();
    }

    public InputField txtBossIdOverride;
}
