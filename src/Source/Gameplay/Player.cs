/*
 * Runs the player ship. It picks and skins the active ship model, flies it in, fires fans of
 * bullets on a timer, and counts down temporary invisibility and super power. It also tracks a
 * temperature that can block movement or cause a hit. A hit is absorbed once by the
 * ItemManager.life shield and otherwise kills: a tutorial death only hides the ship, PvP reports a
 * Death event, and endless mode spends a life and revives while lives remain. Every other death
 * ends the game. Firing waits until GameManager.countMove reaches 2, which Entry sets only when
 * its tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key; a missing value or 0 means the first tutorial has not been passed.
    /// </summary>
    public const string PREF_FIRST_TUTORIAL_PASS = "FirstTutorialPass";

    public static bool IsFirstToutorial()
    {
        return PlayerPrefs.GetInt(PREF_FIRST_TUTORIAL_PASS, 0) == 0;
    }

    public static void PassFirstToutorial()
    {
        PlayerPrefs.SetInt(PREF_FIRST_TUTORIAL_PASS, 1);
        // Save writes the flag to disk at once instead of waiting for a normal shutdown.
        PlayerPrefs.Save();
    }

    public static Player Instance;

    public PlayerController playerController;
    public GameObject[] ship;
    public GameObject[] miniShip;
    public GameObject safeZone;
    public GameObject skinEffect;
    public GameObject invisibleEffect;
    public ParticleSystem psTakeBonus;
    public Collider2D col;
    public Component col3D;
    public Ship10Controller ship10Controller;
    public LineRenderer lazeMainLeft10;
    public LineRenderer lazeMainRight10;
    public ParticleSystem[] psLaserMuzzle10;
    public ParticleSystem[] psLaserImpact10;

    /// <summary>
    /// When false, TakeHit ignores every hit.
    /// </summary>
    public bool canDie = true;
    public bool isDie;
    public bool isDieOnTutorial;
    public bool isInvisible;
    public int currentPlayerType;
    public int savePowerDrone;
    /// <summary>
    /// Clamped to 0..100 each frame and drawn back toward 50 at temperatureRecover per second, e.g.
    /// 80 at 5/s returns to 50 in 6 s. At 100 it causes a hit.
    /// </summary>
    public float temperature = NORMAL_TEMPERATURE;
    public float temperatureRecover = 5f;
    public float timeInvisible = 3f;
    public float timeSuperPower = 10f;
    public float fireRate = 0.15f;
    public float bulletSpeed = 15f;
    public float baseDamage = 10f;
    public string bulletName = "BullPlayer";
    public string dieEffectName = "EffDie";

    public const float NORMAL_TEMPERATURE = 50f;

    /// <summary>
    /// Seconds of invisibility left; SetInvisible raises it and Update counts it down.
    /// </summary>
    float invisibleRemain;
    float superRemain;
    float fireTimer;
    /// <summary>
    /// The last temperature sent to the HUD, so the HUD is updated only when the value changes.
    /// </summary>
    float shownTemperature = NORMAL_TEMPERATURE;
    /// <summary>
    /// The last frozen state applied to playerController.canMove.
    /// </summary>
    bool frozen;
    /// <summary>
    /// Captured in Awake, before Entry moves the ship; both Entry and Revive return to it.
    /// </summary>
    Vector3 startPosition;

    public bool IsDeath
    {
        get { return isDie; }
    }

    void Awake()
    {
        // The newest Player to wake becomes Instance, and OnDestroy clears it only if it still
        // points here.
        Instance = this;
        if (playerController == null)
        {
            playerController = GetComponent<PlayerController>();
        }
        startPosition = transform.localPosition;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Start()
    {
        // The ship index is clamped only when ship has entries; with an empty array it passes
        // through unchanged.
        int type = ItemManager.startShip;
        if (ship != null && ship.Length > 0)
        {
            type = Mathf.Clamp(type, 0, ship.Length - 1);
        }
        if (playerController != null)
        {
            // UpdateLevelBull runs first, and ChangePlayer then clamps levelBull to the new ship's
            // maximum.
            playerController.UpdateLevelBull(type);
        }
        ChangePlayer(type);
        if (safeZone != null)
        {
            safeZone.SetActive(ItemManager.life);
        }
        // Without a GameManager there is no entry move, and Update never fires.
        if (GameManager.Instance != null)
        {
            Entry();
        }
    }

    void Entry()
    {
        // countMove is 1 during the 1.5 s climb from 8 units below the start and becomes 2 on
        // completion, so Update fires nothing during the fly-in.
        GameManager.Instance.countMove = 1;
        transform.localPosition = startPosition + Vector3.down * 8f;
        transform.DOLocalMove(startPosition, 1.5f).OnComplete(() => GameManager.Instance.countMove = 2);
    }

    public int GetTypeShip()
    {
        return currentPlayerType;
    }

    public int GetPower()
    {
        return playerController != null ? playerController.levelBull : 0;
    }

    /// <summary>
    /// Activates only ship[type]; an out-of-range type deactivates every model and skips skinning.
    /// </summary>
    public void ChangePlayer(int type)
    {
        currentPlayerType = type;
        if (ship != null)
        {
            for (int i = 0; i < ship.Length; i++)
            {
                if (ship[i] != null)
                {
                    ship[i].SetActive(i == type);
                }
            }
            if (type >= 0 && type < ship.Length && ship[type] != null)
            {
                // The true argument also finds skin controllers on inactive children.
                MGShipSkinController skinCtrl = ship[type].GetComponentInChildren<MGShipSkinController>(true);
                if (skinCtrl != null && skinCtrl.skins != null && skinCtrl.skins.Length > 0)
                {
                    if (skinCtrl.playerCtrl == null)
                    {
                        skinCtrl.playerCtrl = playerController;
                    }
                    skinCtrl.Init();
                    // The stored skin index is clamped to the skins array, e.g. index 5 with 3
                    // skins becomes 2.
                    skinCtrl.ChangeSkin(Mathf.Clamp(GetSkinIndex(type), 0, skinCtrl.skins.Length - 1));
                }
            }
        }
        // Type 9 is the only ship that uses ship10Controller and the twin lasers.
        if (ship10Controller != null)
        {
            ship10Controller.gameObject.SetActive(type == 9);
        }
        if (type != 9)
        {
            ShowLaser10(false);
        }
        if (playerController != null)
        {
            // The maximum is 13 in full-skill PvP. Otherwise it is 9 plus the stored bonus under
            // GAMESTATE.LIMIT_POWER with the 1-based ship number, e.g. a bonus of 2 gives 11.
            playerController.maxLevelBull = ItemManager.isPvpFullSkill ? 13 : 9 + DecodeData.Get(GAMESTATE.LIMIT_POWER + (type + 1), 0);
            playerController.levelBull = Mathf.Clamp(playerController.levelBull, 0, playerController.maxLevelBull);
        }
    }

    /// <summary>
    /// Changes ship and power together, then writes both to PlayerPrefs without calling Save.
    /// </summary>
    public void SetShip(int type, int power)
    {
        if (playerController != null)
        {
            playerController.UpdateLevelBull(type);
        }
        ChangePlayer(type);
        if (playerController != null)
        {
            // Applied after ChangePlayer so the new ship's maximum limits it, e.g. power 12
            // against a maximum of 9 gives 9.
            playerController.levelBull = Mathf.Clamp(power, 0, playerController.maxLevelBull);
            // Keeps the saved level in step, so a super power ending later restores this level.
            playerController.levelBulletSave = playerController.levelBull;
        }
        PlayerPrefs.SetInt("SaveTypeShip", type);
        PlayerPrefs.SetInt("SavePower", GetPower());
    }

    /// <summary>
    /// Saves the current level, raises it to the maximum and starts the timer; UpdateSuper restores
    /// the saved level when the timer runs out.
    /// </summary>
    public void SuperPower()
    {
        if (playerController == null)
        {
            return;
        }
        playerController.levelBulletSave = playerController.levelBull;
        playerController.super = true;
        playerController.levelBull = playerController.maxLevelBull;
        superRemain = timeSuperPower;
    }

    public void SpawEffectTakeBonus()
    {
        if (psTakeBonus != null)
        {
            psTakeBonus.Play();
        }
    }

    public void Invisiable()
    {
        SetInvisible(timeInvisible);
    }

    void SetInvisible(float duration)
    {
        isInvisible = true;
        // Taking the max keeps a shorter grant from cutting a longer one and never adds them, e.g.
        // 2 s left plus a 3 s grant leaves 3 s.
        invisibleRemain = Mathf.Max(invisibleRemain, duration);
        if (invisibleEffect != null)
        {
            invisibleEffect.SetActive(true);
        }
    }

    public void TakeHit()
    {
        // A hit is ignored while dead, undying, invisible, under the global ItemManager.isInvi
        // flag, or outside the Playing state.
        if (isDie || !canDie || isInvisible || ItemManager.isInvi || GameManager.state != GameManager.State.Playing)
        {
            return;
        }
        // The shield absorbs exactly one hit, removes its visual and gives timeInvisible seconds
        // of invisibility.
        if (ItemManager.life)
        {
            ItemManager.life = false;
            if (safeZone != null)
            {
                safeZone.SetActive(false);
            }
            Invisiable();
            return;
        }
        Die();
    }

    void Die()
    {
        // Set first so any later hit in the same frame returns early from TakeHit.
        isDie = true;
        ShowLaser10(false);
        if (col != null)
        {
            col.enabled = false;
        }
        PoolUtils.Spawn(dieEffectName, transform.position, Quaternion.identity);
        Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_BOMB);

        // In the tutorial the ship is only hidden; RealiveOnTutorial brings it back.
        if (TSingleton<GameContext>.Instance.isTutorial)
        {
            isDieOnTutorial = true;
            gameObject.SetActive(false);
            return;
        }

        GameManager gm = GameManager.Instance;
        // In PvP the death is reported as a game event and the local state is never set to
        // GameOver.
        if (gm != null && (gm.multiPlayer || gm.fourPvP))
        {
            TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.Death);
            gameObject.SetActive(false);
            return;
        }

        if (gm != null && gm.endless)
        {
            // If lives remain after LoseLife, the ship revives at its start position; otherwise
            // control falls through to game over.
            gm.LoseLife();
            gm.SaveLife();
            if (gm.endlessLife > 0)
            {
                Revive(timeInvisible);
                return;
            }
        }

        if (gm != null && gm.uiGameplayController != null)
        {
            gm.uiGameplayController.HideUiObj();
        }
        GameManager.state = GameManager.State.GameOver;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reactivates the ship at its start position, turns the collider back on, resets the
    /// temperature to 50 and grants invisibility.
    /// </summary>
    void Revive(float invisibleTime)
    {
        isDie = false;
        isDieOnTutorial = false;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        transform.localPosition = startPosition;
        if (col != null)
        {
            col.enabled = true;
        }
        temperature = NORMAL_TEMPERATURE;
        SetInvisible(invisibleTime);
    }

    public void Relife()
    {
        Revive(timeInvisible);
        // Applies only while ship 9 is active and its controller object is in the hierarchy.
        if (currentPlayerType == 9 && ship10Controller != null && ship10Controller.gameObject.activeInHierarchy)
        {
            ship10Controller.ChangeLife();
        }
    }

    public void RealiveOnTutorial()
    {
        Revive(timeInvisible);
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (IsHostile(c))
        {
            TakeHit();
        }
    }

    static bool IsHostile(Collider2D c)
    {
        // Bullet components count only on the touching collider itself, while Enemy and Stone also
        // count on any parent.
        return c.GetComponent<EBull>() != null || c.GetComponent<Ebomb>() != null || c.GetComponent<UbhBullet>() != null
            || c.GetComponentInParent<Enemy>() != null || c.GetComponentInParent<Stone>() != null;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        // Invisibility keeps counting down whatever the game state, even while dead.
        if (isInvisible)
        {
            invisibleRemain -= dt;
            if (invisibleRemain <= 0f)
            {
                isInvisible = false;
                invisibleRemain = 0f;
                if (invisibleEffect != null)
                {
                    invisibleEffect.SetActive(false);
                }
            }
        }

        // Super power and temperature update every frame before the firing gate, so they also run
        // outside play.
        UpdateSuper(dt);
        UpdateTemperature(dt);

        // Firing stops, and the lasers are hidden, while dead, outside Playing or before the entry
        // move ends.
        if (isDie || GameManager.state != GameManager.State.Playing || GameManager.Instance == null || GameManager.Instance.countMove < 2)
        {
            ShowLaser10(false);
            return;
        }
        fireTimer -= dt;
        if (fireTimer <= 0f)
        {
            // The timer resets to fireRate instead of keeping its overshoot, so at most one volley
            // goes out per frame.
            fireTimer = fireRate;
            Fire();
        }
    }

    void UpdateSuper(float dt)
    {
        // If super was turned off elsewhere, the remaining time is cleared.
        if (playerController == null || !playerController.super)
        {
            superRemain = 0f;
            return;
        }
        // A super flag set without SuperPower starts a full timeSuperPower countdown here.
        if (superRemain <= 0f)
        {
            superRemain = timeSuperPower;
        }
        superRemain -= dt;
        if (superRemain <= 0f)
        {
            superRemain = 0f;
            playerController.super = false;
            // Restores the level saved before super, clamped to the current maximum.
            playerController.levelBull = Mathf.Clamp(playerController.levelBulletSave, 0, playerController.maxLevelBull);
            if (SingletonGame<PowerController>.Instance != null)
            {
                SingletonGame<PowerController>.Instance.UpdateText();
            }
        }
    }

    void UpdateTemperature(float dt)
    {
        // The hit check uses the clamped value before recovery, so a temperature pushed to 100
        // causes a hit that frame.
        temperature = Mathf.Clamp(temperature, 0f, 100f);
        if (temperature >= 100f)
        {
            TakeHit();
        }
        temperature = Mathf.MoveTowards(temperature, NORMAL_TEMPERATURE, temperatureRecover * dt);
        bool nowFrozen = temperature <= 0f;
        // canMove is written only when the frozen state changes, so other code that sets canMove
        // is not overridden every frame.
        if (nowFrozen != frozen && playerController != null)
        {
            playerController.canMove = !nowFrozen;
        }
        frozen = nowFrozen;
        if (Mathf.Approximately(temperature, shownTemperature))
        {
            return;
        }
        shownTemperature = temperature;
        MGCanvasHUD hud = GameManager.Instance != null ? GameManager.Instance.hud : null;
        if (hud != null)
        {
            hud.SetTemperature(temperature);
            hud.SetScreenColorTemp(GetTemperatureState());
        }
    }

    /// <summary>
    /// Frozen is checked first, so 0 is frozen and not chilled. 70 or more is burned, 30 or less is
    /// chilled, and everything else is normal, e.g. 30 is chilled and 69.9 is normal.
    /// </summary>
    public TemperatureState GetTemperatureState()
    {
        if (temperature <= 0f)
        {
            return TemperatureState.frozen;
        }
        if (temperature >= 70f)
        {
            return TemperatureState.burned;
        }
        if (temperature <= 30f)
        {
            return TemperatureState.chilled;
        }
        return TemperatureState.normal;
    }

    /// <summary>
    /// Damage scales with power, then gains 9% per stored upgrade. E.g. base 10 at level 4 gives
    /// 16, and 2 upgrades add 2.88 for 18.88.
    /// </summary>
    void Fire()
    {
        int level = GetPower();
        int upgrade = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + (currentPlayerType + 1), 0);
        float dmg = baseDamage * (1f + level * 0.15f);
        dmg += upgrade * 9f * dmg / 100f;
        // Integer division gives one bullet per two levels, capped at 7, e.g. level 4 fires 3
        // bullets and levels 12 and 13 both fire 7.
        int count = Mathf.Min(1 + level / 2, 7);
        float spread = 6f;
        Vector3 pos = transform.position + Vector3.up * 0.6f;
        for (int i = 0; i < count; i++)
        {
            // Angles are centered on straight up, e.g. 3 bullets fly at -6, 0 and 6 degrees.
            float angle = (i - (count - 1) * 0.5f) * spread;
            BulletController bull = PoolUtils.Spawn<BulletController>(bulletName, pos, Quaternion.Euler(0f, 0f, angle));
            if (bull != null)
            {
                bull.setBull(currentPlayerType, 10, dmg, bulletSpeed, null, currentPlayerType, level, 0f, 0f, 0f, 0);
            }
        }
        if (playerController != null && playerController.psFireMuzzle != null)
        {
            playerController.psFireMuzzle.Play();
        }
        // The twin lasers show only while ship 9 is firing; the gate in Update turns them off
        // otherwise.
        ShowLaser10(currentPlayerType == 9);
    }

    void ShowLaser10(bool on)
    {
        SetLaser(lazeMainLeft10, on, -0.35f);
        SetLaser(lazeMainRight10, on, 0.35f);
        PlayAll(psLaserMuzzle10, on);
        PlayAll(psLaserImpact10, on);
    }

    /// <summary>
    /// Draws a vertical beam from 0.5 above and offsetX beside the ship straight up to y = 8, or
    /// just disables the renderer.
    /// </summary>
    void SetLaser(LineRenderer laser, bool on, float offsetX)
    {
        if (laser == null)
        {
            return;
        }
        laser.enabled = on;
        if (on)
        {
            Vector3 from = transform.position + new Vector3(offsetX, 0.5f, 0f);
            laser.SetPosition(0, from);
            laser.SetPosition(1, new Vector3(from.x, 8f, from.z));
        }
    }

    /// <summary>
    /// Toggles only the systems whose playing state differs from the request, skipping nulls.
    /// </summary>
    static void PlayAll(ParticleSystem[] systems, bool on)
    {
        if (systems == null)
        {
            return;
        }
        foreach (ParticleSystem ps in systems)
        {
            if (ps == null || ps.isPlaying == on)
            {
                continue;
            }
            if (on)
            {
                ps.Play();
            }
            else
            {
                ps.Stop();
            }
        }
    }

    /// <summary>
    /// Maps ship types 0..9 to their stored skin index; any other type gives 0.
    /// </summary>
    static int GetSkinIndex(int type)
    {
        switch (type)
        {
            case 0: return ItemManager.indexSkinSpaceship1;
            case 1: return ItemManager.indexSkinSpaceship2;
            case 2: return ItemManager.indexSkinSpaceship3;
            case 3: return ItemManager.indexSkinSpaceship4;
            case 4: return ItemManager.indexSkinSpaceship5;
            case 5: return ItemManager.indexSkinSpaceship6;
            case 6: return ItemManager.indexSkinSpaceship7;
            case 7: return ItemManager.indexSkinSpaceship8;
            case 8: return ItemManager.indexSkinSpaceship9;
            case 9: return ItemManager.indexSkinSpaceship10;
        }
        return 0;
    }
}
