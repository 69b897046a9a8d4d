/*
 * Runs a boss built from per-phase child modules. Awake gathers child components and builds the
 * phase tables. Start expands the per-phase shot counts into shot lists, scales and spreads
 * health, and starts a once-per-second loop that raises speed while the boss is angry. During
 * play, SwitchShotType draws shot types from a per-phase pool that InitPhaseShotRandom rebuilds
 * under delay, gap, limit and temporary-disable rules. OnChildDie drops shot types whose modules
 * are all dead and moves to the next phase once every module of the current phase is dead; a phase
 * timer in Update can also advance the phase. Stat multipliers, stun and death effects are applied
 * across the child animators, shooters, movers and audio sources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;
using Firebase.Analytics;
using DG.Tweening;

public class MGBossController : MGBaseModule
{
    [HeaderAttribute("[ BOSS CONTROLLER ]")]
    public int[] phaseShots = new int[3] { 1, 1, 1};
    /// <summary>
    /// When false, SwitchShotType returns at once and no shot animation is started.
    /// </summary>
    public bool actionsEnabled = true;

    public float pongOffsetY = 5f;
    public Transform pongScaleT = null;
    public float pongScale = 0.5f;
    public UnityEvent onShieldDown = null;
    public MGBossMovePong mgBossMovePong = null;
    public bool useRandomShot = true;
    /// <summary>
    /// Copied into each module's canDie by InitPhaseObjects. When false, Start uses an hpMult of 1
    /// and OnModuleGetHit destroys the boss once its own hp reaches zero.
    /// </summary>
    public bool modulesCanDie = true;

    /// <summary>
    /// Start multiplies the starting hp by this once, unless a multiplayer or world HP was set
    /// first. For example, hp 1000 becomes 1800.
    /// </summary>
    private float hpMult = 1.8f;
    public GameObject shieldPrefab = null;
    public Transform shieldContainer = null;
    public MGShield shield;
    /// <summary>
    /// Minimum and maximum of the random impulse torque given to each death piece; the sign is
    /// picked at random.
    /// </summary>
    public float[] expTorque = new float[2] { 2f, 3f };
    public float expForce = 4f;
    public float switchShotChance = 0.25f;
    /// <summary>
    /// Added to the animation multiplier on each angry tick of PerSecond.
    /// </summary>
    public float angryIncrAnim = 0.01f;
    /// <summary>
    /// Added to the bullet multiplier on each angry tick of PerSecond.
    /// </summary>
    public float angryIncrBullet = 0.01f;
    /// <summary>
    /// Per-phase flag. ChangePhase starts the angry ramp when it enters a flagged phase, and
    /// SetHP_BossWorld rescales the hp of modules in flagged phases.
    /// </summary>
    public bool[] phaseAngry = new bool[3];

    public MGBoss_Disc bossDisc = null;
    /// <summary>
    /// Gate for RefreshDeadFlashes; while true, modules of earlier phases lose their hitboxes and
    /// health bars on a phase change.
    /// </summary>
    private bool disablePrevPhasesFlashes = true;
    public AudioClip acStunStart;
    public AudioSource asStunned;
    public GameObject[] activateOnStunned;
    public GameObject[] deactivateOnStunned;
    public ParticleSystem[] psStunned;
    public ParticleSystem[] psLife;

    /// <summary>
    /// Keyed by moduleId and filled by InitPhaseObjects; Multi_SetBossData looks modules up here,
    /// so the ids must match incoming data.
    /// </summary>
    public Dictionary<string, MGBaseModule> allModules = new Dictionary<string, MGBaseModule>();
    public List<MGBaseModule[]> phaseObjects = new List<MGBaseModule[]>();
    public List<GameObject[]> phaseOnlyObjects = new List<GameObject[]>();
    public List<PrefabPool> objsToPool = new List<PrefabPool>();

    public MGCloaking cloak;
    public SpriteRenderer[] removeMaskOnDes;
    public float expGrav;
    public Text txtPhaseTimer;
    public AudioSource asIntro;
    public AudioSource asShotSwitch;
    public AudioSource asShotSwitchBack;

    [Tooltip("Delay shot cycles before these shot got included.")]
    public MGArrayInt[] phaseShotDelay;
    [Tooltip("Shot type got excluded after a number of shots. 0 means unlimited.")]
    public MGArrayInt[] phaseShotLimit;
    [Tooltip("The gap (in cycles) between each time these shot get fired.")]
    public MGArrayInt[] phaseShotGap;
    /// <summary>
    /// Running gap counters, copied from phaseShotGap in Awake so that the configured gaps stay
    /// intact and can be reloaded each time a type is let through.
    /// </summary>
    private MGArrayInt[] curPhaseShotGap;
    /// <summary>
    /// Seconds per phase. A positive value starts a countdown that calls ChangePhase when it runs
    /// out.
    /// </summary>
    public float[] phaseDuration;
    
    /// <summary>
    /// -1 means no phase timer is running; positive values count down in Update.
    /// </summary>
    public float curPhaseDur = -1f;
    public float curPhaseDurTotal = 0f;

    public MGSimpleSpawner mainSpawner = null;
    public bool hideHealthBars = false;
    public static MGBossController instance = null;
    /// <summary>
    /// Live shot-type indices per phase. Entries are removed when their limit expires or when every
    /// module tied to them dies.
    /// </summary>
    public List<int>[] listPhaseShots;
    /// <summary>
    /// Per phase, maps a shot index to the modules that list it in disableShotsOnDes. When that
    /// list empties, OnChildDie removes the shot.
    /// </summary>
    public Dictionary<int, List<MGBaseModule>>[] listPhaseShotModules;
    List<MGBaseModule> jumpers;
    [HideInInspector]
    public List<MGBaseModule> shieldGens;
    public Animator anim;
    public Animator[] anims;
    public MGSpin[] mGSpins;
    [HideInInspector]
    public UbhShotCtrl[] allShotCtrls;
    public MGLaserMatrix[] allLaserMatrixes;

    [HideInInspector]
    public List<List<MGBaseModule>> phaseMainShots = new List<List<MGBaseModule>>();

    public int currentPhase;
    public MGBaseModule[] phase0Objs;
    public MGBaseModule[] phase1Objs;
    public MGBaseModule[] phase2Objs;
    public GameObject[] phase0OnlyObjs;
    public GameObject[] phase1OnlyObjs;
    public GameObject[] phase2OnlyObjs;

    public GameObject[] deadExpPieces;
    public Transform explosionCenter;
    public ParticleSystem effectDeadExplosion;
    public GameObject prefabDeadExplosion;

    [HideInInspector]
    public MGBossMove mgBossMove;
    [HideInInspector]
    public MGAnimEvent animEvent;
    [HideInInspector]
    public MGSpawner[] spawners;
    public bool isJumping;
    public float[] jumpRate = new float[3];
    /// <summary>
    /// Current draw pool. GetNextShotIndex removes each type it draws and rebuilds the pool when it
    /// is empty.
    /// </summary>
    public List<int> phaseShotRandom;

    [Header("STAT MULT")]
    [Tooltip("Dynamic values that will modify maxHP, bullet speed, animation speed of each component")]
    public float healthMult = 1f;
    public float bulletSpeedMult = 1f;
    public float animSpeedMult = 1f;

    public bool manualMainShot = false;
    /// <summary>
    /// Extra amounts added to animSpeedMult and bulletSpeedMult; both are 0 while the boss is not
    /// angry.
    /// </summary>
    float curAngryRateAnim;
    float curAngryRateBullet;
    UbhBaseShot[] baseShots;

    /// <summary>
    /// The ori* fields hold component values captured on first use. Because 0 means "not yet
    /// captured", an original value of 0 is read again on every call.
    /// </summary>
    float oriAnimSpeed;
    float oriMoveDurMult;
    float oriJumpDur;
    AudioSource[] audioSources;
    BossMinimove miniMove;
    float oriRotSpeed;
    float oriNonLerp;

    Dictionary<UbhShotCtrl.ShotInfo, float> shotCtrlInfoADlayOri = new Dictionary<UbhShotCtrl.ShotInfo, float>();
    UbhShotCtrl[] shotCtrls;
    MGAnimGroup[] animGrps;
    MGAnimFire[] animFires;

    /// <summary>
    /// Original pitch of each child AudioSource, so pitch scaling does not build up across calls.
    /// </summary>
    Dictionary<AudioSource, float> oriPitch;
    /// <summary>
    /// -1 marks that the disc's original rotation duration has not been captured yet.
    /// </summary>
    float oriDiscRotDur = -1f;
    /// <summary>
    /// Set by the multiplayer and world HP setters. While true, Start skips the hpMult scaling and
    /// the summed max-HP override.
    /// </summary>
    bool isMultiHpSet = false;
    List<int> expiredPhaseShots = new List<int>();

    public int minMainShotCount = 3;

    bool initedTDS;

    [Space]
    public bool isUsingBeam = false;
    
    [HideInInspector]
    public int mainShotCount = 0;    
    string currentShotTypeName;

    public float enableShotDelay = 5f;
    /// <summary>
    /// Per phase, shot types removed from each rebuilt pool until DelayEnableShot takes them out of
    /// this list.
    /// </summary>
    public List<MGListInt> tmpDisabledShots = new List<MGListInt>();

    /// <summary>
    /// Last shot type played. Sequential drawing uses it, and OnChildDie uses it to decide whether
    /// to play the "_Out" clip.
    /// </summary>
    private int currentShotTypeIndex;

    public Transform shakeOnceTarget = null;
    private Tween twnShakeOnce = null;

    public bool[] flyAwayPhases;

    public MGBossFlyAway objFlyAway = null;

    public GameObject objDialog = null;

    /// <summary>
    /// The preStun_* fields are saved by ApplyStun and restored by RemoveStun. A non-empty
    /// preStun_animSpeed marks that the stun visuals are active.
    /// </summary>
    bool preStun_usingBeam = false;
    float preStun_miniMoveMult = 1f;
    Dictionary<Animator, float> preStun_animSpeed = new Dictionary<Animator, float>();
    List<MGSpin> preStun_mGSpins = new List<MGSpin>();
    List<ParticleSystem> preStun_psLifePlaying = new List<ParticleSystem>();
    Tween twnAsStunned = null;

    public bool hasDieAnim = false;
    [HideInInspector]
    public bool isPlayingDieAnim = false;

    /// <summary>
    /// Hides the base member through "new", so it only applies when the object is accessed as
    /// MGBossController. Setting it pushes the flag to every child module.
    /// </summary>
    public new bool canTakeDamage
    {
        get { return enableDamage; }
        set {
            enableDamage = value;
            foreach (var module in childModules)
            {
                module.enableDamage = value;
            }
        }
    }

    /// <summary>
    /// Turning it on starts each rate at one step, so the ramp begins on the next tick. Turning it
    /// off only zeroes the rates; the speeds already applied stay until the next Set*Mult call.
    /// </summary>
    public void SetAngry(bool isOn)
    {
        curAngryRateAnim = isOn ? angryIncrAnim : 0f;
        curAngryRateBullet = isOn ? angryIncrBullet : 0f;
    }

    /// <summary>
    /// Each tick applies the current angry rates, raises them by one step, waits one second and
    /// starts a new copy of itself. With animSpeedMult 1 and a step of 0.01, the animation
    /// multiplier goes 1.01, 1.02, 1.03 and so on. The bullet ramp is tied to the animation rate
    /// being above zero.
    /// </summary>
    IEnumerator PerSecond()
    {
        if (curAngryRateAnim > 0f)
        {
            SetAnimSpeedMult();
            SetBulletSpeedMult();
            curAngryRateAnim += angryIncrAnim;
            curAngryRateBullet += angryIncrBullet;
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(PerSecond());
    }

    /// <summary>
    /// Health first, so module hp is rescaled before the speed settings, which do not depend on it.
    /// </summary>
    public void ApplyStatMult()
    {
        SetHPMult();
        SetBulletSpeedMult();
        SetAnimSpeedMult();
    }

    /// <summary>
    /// A mult of zero or less keeps the current healthMult. The boss maxHp and hp are rebuilt as
    /// sums of the child modules after each one applies the multiplier, and the spawners get the
    /// same multiplier. Needs spawners, which Awake fills.
    /// </summary>
    public void SetHPMult(float mult = 0f)
    {
        if (mult > 0f)
        {
            healthMult = mult;
        }

        float newMaxHP = 0f;
        float newHP = 0f;
        foreach (var module in childModules)
        {
            module.SetHealthMult(healthMult);
            newMaxHP += module.maxHp;
            newHP += module.hp;
        }
        maxHp = newMaxHP;
        hp = newHP;

        foreach (var spawner in spawners)
        {
            spawner.healthMult = healthMult;
        }
    }

    /// <summary>
    /// A negative value keeps the current bulletSpeedMult; 0 is accepted. Shots are cached once,
    /// including inactive ones. The effective speed is base plus angry rate, for example 1.2 + 0.03
    /// = 1.23.
    /// </summary>
    public void SetBulletSpeedMult(float spdMult = -1f)
    {
        if (spdMult >= 0f)
        {
            bulletSpeedMult = spdMult;
        }

        if (baseShots == null || baseShots.Length == 0)
        {
            baseShots = GetComponentsInChildren<UbhBaseShot>(true);
        }

        float fullMult = bulletSpeedMult + curAngryRateBullet;
        foreach (var shot in baseShots)
        {
            shot.SetSpeedMult(fullMult);
        }
    }

    /// <summary>
    /// A value of zero or less keeps the current animSpeedMult. Every animator is set from the main
    /// animator's speed, captured once, times base plus angry rate. The same multiplier then drives
    /// shot delays, movement and jump durations, audio pitch and the mini-move rotation.
    /// </summary>
    public void SetAnimSpeedMult(float spdMult = 0f)
    {
        if (spdMult > 0f)
        {
            animSpeedMult = spdMult;
        }

        if (oriAnimSpeed == 0f)
        {
            oriAnimSpeed = anim.speed;
        }

        float animMult = animSpeedMult + curAngryRateAnim;

        foreach (var _anim in anims)
        {
            _anim.speed = oriAnimSpeed * animMult;
        }

        if (shotCtrls == null || shotCtrls.Length == 0)
        {
            shotCtrls = GetComponentsInChildren<UbhShotCtrl>();
        }

        // Delays shrink as animation speeds up: an animMult of 1.25 gives 0.75, and an animMult of
        // 2 or more reaches the 0.001 floor.
        float shotDelayMul = Mathf.Clamp(2f - animMult, 0.001f, 999f);
        foreach (var shotCtrl in allShotCtrls)
        {
            shotCtrl.shotDelayMult = shotDelayMul;
        }

        foreach(var lm in allLaserMatrixes)
        {
            lm.timeMult = shotDelayMul;
        }

        if (animGrps == null || animGrps.Length == 0)
        {
            animGrps = GetComponentsInChildren<MGAnimGroup>();
        }

        foreach (var animGrp in animGrps)
        {
            animGrp.shotDelayMult = shotDelayMul;
        }

        if (animFires == null || animFires.Length == 0)
        {
            animFires = GetComponentsInChildren<MGAnimFire>();
        }

        foreach (var animFire in animFires)
        {
            animFire.shotDelayMult = shotDelayMul;
        }

        if (bossMove == null)
        {
            bossMove = GetComponentInChildren<BossMove>(true);
        }
        
        if (oriMoveDurMult == 0f)
        {
            oriMoveDurMult = bossMove.moveDurMult;
        }
        // With an original multiplier of 1 and animMult 1.2 this gives 0.8. The 0.5 floor is
        // reached from animMult 1.5 upward.
        bossMove.moveDurMult = Mathf.Clamp(1f + oriMoveDurMult - animMult, 0.5f, 999f);

        if(mgBossMove == null)
        {
            mgBossMove = GetComponentInChildren<MGBossMove>(true);
        }

        if(oriJumpDur == 0f)
        {
            oriJumpDur = mgBossMove.jumpDuration;
        }
        // The jump duration follows the already clamped move multiplier, so jumps and moves speed
        // up together.
        mgBossMove.jumpDuration = oriJumpDur * bossMove.moveDurMult;

        // On the first call only, each source is routed to the SFX mixer group and its pitch is
        // recorded. Later calls scale pitch from those originals.
        if (audioSources == null || audioSources.Length == 0)
        {
            audioSources = GetComponentsInChildren<AudioSource>(true);

            oriPitch = new Dictionary<AudioSource, float>();
            foreach (var _as in audioSources)
            {
                _as.outputAudioMixerGroup = SoundManager.instance.mixerGroupSFX;
                oriPitch[_as] = _as.pitch;
            }
        }
        foreach (var _as in audioSources)
        {
            _as.pitch = oriPitch[_as] * animMult;
        }

        if(miniMove == null)
        {
            miniMove = GetComponentInChildren<BossMinimove>();
        }
        if (miniMove != null)
        {
            if (oriRotSpeed == 0f)
            {
                oriRotSpeed = miniMove.rotSpeed;
            }
            miniMove.rotSpeed = oriRotSpeed * animMult;

            if (oriNonLerp == 0f)
            {
                oriNonLerp = miniMove.nonLerpDegPerSec;
            }
            miniMove.nonLerpDegPerSec = oriNonLerp * animMult;
        }

        // Runs only when a nonzero spdMult is passed, and divides by spdMult rather than animMult.
        // For example, a 4 s rotation with spdMult 2 becomes 2 s.
        if(bossDisc != null && spdMult != 0f)
        {
            if (oriDiscRotDur < 0)
            {
                oriDiscRotDur = bossDisc.rotDuration;
			}

			bossDisc.rotDuration = oriDiscRotDur / spdMult;
        }
    }

    /// <summary>
    /// The current hp becomes the boss maximum. Each module with a positive share, and not fixed
    /// unless forced, gets hp times share as full health; hp 1000 with share 0.25 gives 250. The
    /// shares are not normalised here.
    /// </summary>
    public void DistributeHealth(bool forced = false)
    {
        Debug.Log("DISTRIBUTE HEALTH; forced: " + forced);
        maxHp = hp;
        foreach (var module in childModules)
        {
            if (!module.isMaxHPFixed || forced)
            {
                if (module.parentHealthShare > 0f)
                {
                    module.maxHp = hp * module.parentHealthShare;
                    module.hp = module.maxHp;
                    Debug.Log("Distribute health: " + module.name + ": " + module.hp);
                }
            }
        }
    }

    /// <summary>
    /// Expects a "modules" object keyed by names of siblings under the boss's parent, each with an
    /// "hp" share, plus top-level "hp", "anim" and "bullet" multipliers. The multipliers are only
    /// stored here; ApplyStatMult applies them. Each module name must resolve to an object that has
    /// an MGBaseModule.
    /// </summary>
    public void ApplyConfig(string config)
    {
        JsonData json = JsonMapper.ToObject(config);

        for (int i = 0; i < json["modules"].Count; i++)
        {
            string moduleName = json["modules"].GetKeyByIndex(i);
            MGBaseModule module = transform.parent.Find(moduleName).GetComponent<MGBaseModule>();
            module.parentHealthShare = json["modules"][moduleName]["hp"].ToFloat();
        }

        DistributeHealth();

        healthMult = json["hp"].ToFloat();
        animSpeedMult = json["anim"].ToFloat();
        bulletSpeedMult = json["bullet"].ToFloat();
    }

    /// <summary>
    /// Sets the total first so DistributeHealth has a base, then lets each module apply its own
    /// data. Every data id must exist in allModules.
    /// </summary>
    public void Multi_SetBossData(MGBossData bData)
    {
        hp = maxHp = (float)bData.totalHP;
        DistributeHealth();

        foreach (var mData in bData.moduleDatas)
        {
            allModules[mData.id].Multi_SetModuleData(mData);
        }
    }

    /// <summary>
    /// currentHP is matched to childModules by index; modules beyond its length keep their
    /// distributed full health. Resetting damageTaken makes Multi_GetDamageTaken count from this
    /// point.
    /// </summary>
    public void Multi_SetBossHP(long totalHP, long[] currentHP)
    {
        hp = maxHp = totalHP;
        DistributeHealth();
        for (int i = 0; i < childModules.Length; i++)
        {
            if (currentHP.Length > i)
            {
                childModules[i].health = currentHP[i];
                childModules[i].damageTaken = 0f;
            }
        }
        isMultiHpSet = true;
    }

    /// <summary>
    /// Damage per child module in childModules order, truncated to whole numbers.
    /// </summary>
    public long[] Multi_GetDamageTaken()
    {
        long[] damage = new long[childModules.Length];

        for (int i = 0; i < childModules.Length; i++)
        {
            damage[i] = (long)childModules[i].damageTaken;
        }

        return damage;
    }

    public long[] Multi_GetBossHP()
    {
        long[] currentHP = new long[childModules.Length];

        for (int i = 0; i < childModules.Length; i++)
        {
            currentHP[i] = (long)childModules[i].hp;
        }

        return currentHP;
    }

    /// <summary>
    /// Sets each share from the current hp: modules with 300 and 700 hp get 0.300 and 0.700. The
    /// boss hp and maxHp are reset to the sum.
    /// </summary>
    public void DebugSetHealthShare()
    {
        float total = 0;
        foreach (var module in childModules)
        {
            total += module.hp;
        }

        Debug.Log("HEALTH SHARE: TOTAL HP: " + total);
        foreach (var module in childModules)
        {
            module.parentHealthShare = module.hp / total;
            Debug.Log(module.name + ": " + module.parentHealthShare.ToString("F3"));
        }
        hp = total;
        maxHp = total;
    }

    /// <summary>
    /// Rebuilds the draw pool for the current phase. Type 0 is never added. A type is left out
    /// while its gap counter or delay counter is above zero, and both counters tick down on this
    /// rebuild. Only a type that gets through uses up one of its limit, and then is added unless
    /// mainSpawner is tied to this phase and type and still has live ships.
    /// </summary>
    public void InitPhaseShotRandom()
    {
        expiredPhaseShots.Clear();
        phaseShotRandom = new List<int>();
        foreach (int type in listPhaseShots[currentPhase])
        {
            if (type != 0)
            {
                bool excludingShotRand = false;

                // Gap trace for a configured gap of 2: the first rebuild takes the counter to 1
                // and the second to 0, both leaving the type out; the third reloads 2 and lets it
                // in, so the type appears on every third rebuild.
                if (currentPhase < phaseShotGap.Length && type < phaseShotGap[currentPhase].array.Length)
                {
                    if (curPhaseShotGap[currentPhase].array[type] > 0)
                    {
                        curPhaseShotGap[currentPhase].array[type]--;
                        excludingShotRand = true;
                    }
                    else
                    {
                        curPhaseShotGap[currentPhase].array[type] = phaseShotGap[currentPhase].array[type];
                    }
                }

                if (currentPhase < phaseShotDelay.Length && type < phaseShotDelay[currentPhase].array.Length && phaseShotDelay[currentPhase].array[type] > 0)
                {
                    phaseShotDelay[currentPhase].array[type]--;
                    excludingShotRand = true;
                }

                if (!excludingShotRand)
                {
                    if (currentPhase < phaseShotLimit.Length && type < phaseShotLimit[currentPhase].array.Length && phaseShotLimit[currentPhase].array[type] > 0)
                    {
                        phaseShotLimit[currentPhase].array[type]--;
                        if (phaseShotLimit[currentPhase].array[type] == 0)
                        {
                            expiredPhaseShots.Add(type);
                        }
                    }

                    if (mainSpawner == null || mainSpawner.spawnPhaseShot.Length != 2 || mainSpawner.spawnPhaseShot[0] != currentPhase || mainSpawner.spawnPhaseShot[1] != type
                        || mainSpawner.GetAliveShipCount() == 0)
                    {
                        phaseShotRandom.Add(type);
                    }
                }
            }
        }

        // Expired types are removed after the loop, since listPhaseShots is being enumerated
        // inside it.
        foreach (var shot in expiredPhaseShots)
        {
            listPhaseShots[currentPhase].Remove(shot);
        }

        FilterTmpDisabledShots();
    }

    /// <summary>
    /// Needs a tmpDisabledShots entry for the current phase, which InitTmpDisabledShots provides
    /// for each phaseShots index.
    /// </summary>
    public void FilterTmpDisabledShots()
    {
        if (phaseShotRandom != null)
        {
            foreach (var type in tmpDisabledShots[currentPhase].array)
            {
                if (phaseShotRandom.Contains(type))
                {
                    phaseShotRandom.Remove(type);
                }
            }
        }
    }

    /// <summary>
    /// Returns -1 when even a fresh rebuild gives an empty pool, and SwitchShotType then does
    /// nothing. Each drawn type is removed from the pool.
    /// </summary>
    public int GetNextShotIndex()
    {
        int result = 0;

        if (phaseShotRandom == null || phaseShotRandom.Count == 0)
        {
            InitPhaseShotRandom();
        }
        if (phaseShotRandom.Count == 0)
        {
            return -1;
        }

        int index = 0;
        if (useRandomShot)
        {
            index = UnityEngine.Random.Range(0, phaseShotRandom.Count);
        }
        else
        {
            // Drawn types leave the pool, so the last type is usually missing and index 0 is
            // taken. Pool [1,2,3] therefore yields 1, then 2, then 3. If the last type is still
            // present, for example after an explicit SwitchShotType, the type after it is taken.
            index = phaseShotRandom.IndexOf(currentShotTypeIndex);
            if (index >= 0 && index < phaseShotRandom.Count - 1)
            {
                index++;
            }
            else
            {
                index = 0;
            }
        }

        result = phaseShotRandom[index];
        phaseShotRandom.RemoveAt(index);

        return result;
    }

    /// <summary>
    /// Must run before Start: it fills the gap counters, the temporary-disable lists, the component
    /// caches and the phase tables that Start and the stat setters read.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        instance = this;

        if (shield == null && shieldPrefab != null && shieldContainer != null)
        {
            shield = Instantiate(shieldPrefab).GetComponent<MGShield>();
            shield.transform.SetParent(shieldContainer);
            shield.transform.ZeroToParent(true, true, true);
            shield.gameObject.layer = shieldContainer.gameObject.layer;
            shield.gameObject.tag = shieldContainer.gameObject.tag;
        }

        // Copies the counters so the configured gaps stay available for reloading. Phases with a
        // null gap entry get no counter array.
        curPhaseShotGap = new MGArrayInt[phaseShotGap.Length];
        for (int i = 0; i < phaseShotGap.Length; i++)
        {
            if (phaseShotGap[i] != null)
            {
                curPhaseShotGap[i] = new MGArrayInt();
                curPhaseShotGap[i].array = new int[phaseShotGap[i].array.Length];
                for(int j = 0; j < phaseShotGap[i].array.Length; j ++)
                {
                    curPhaseShotGap[i].array[j] = phaseShotGap[i].array[j];
                }
            }
        }

        InitTmpDisabledShots();

        if (effectDeadExplosion == null && prefabDeadExplosion != null)
        {
            effectDeadExplosion = Instantiate(prefabDeadExplosion).GetComponent<ParticleSystem>();
            // The explosion effect is placed beside the main animator's object, at its position.
            effectDeadExplosion.transform.SetParent(anim.transform.parent);
            effectDeadExplosion.transform.position = anim.transform.position;
        }

        // Includes inactive animators; the stat, stun and death code all work through this array.
        anims = GetComponentsInChildren<Animator>(true);
        mGSpins = GetComponentsInChildren<MGSpin>(true);

        if (mgBossMove == null)
        {
            mgBossMove = GetComponentInChildren<MGBossMove>(true);
        }
        if (mgBossMove != null)
        {
            // Links the mover and every MGAnimEvent and MGSpawner child back to this controller.
            mgBossMove.owner = this;
            if (mgBossMove.miniMove == null)
            {
                mgBossMove.miniMove = GetComponentInChildren<BossMinimove>();
            }
        }
        if (animEvent == null)
        {
            animEvent = GetComponentInChildren<MGAnimEvent>(true);
        }

        foreach (var animEvt in GetComponentsInChildren<MGAnimEvent>(true))
        {
            animEvt.owner = this;
        }

        spawners = GetComponentsInChildren<MGSpawner>(true);
        foreach(var spawner in spawners)
        {
            spawner.owner = this;
        }
        allShotCtrls = GetComponentsInChildren<UbhShotCtrl>(true);
        allLaserMatrixes = GetComponentsInChildren<MGLaserMatrix>(true);
        
        InitPhaseObjects();
    }

    /// <summary>
    /// Always builds exactly three phases from the phase0/1/2 arrays. Modules with an empty
    /// moduleId get a running index across all phases: if phase 0 holds two modules, the first
    /// phase 1 module gets "2". An explicit id that equals a generated one makes Dictionary.Add
    /// throw.
    /// </summary>
    public void InitPhaseObjects()
    {
        phaseObjects = new List<MGBaseModule[]>();
        phaseOnlyObjects = new List<GameObject[]>();
        allModules = new Dictionary<string, MGBaseModule>();

        phaseObjects.Add(phase0Objs);
        phaseObjects.Add(phase1Objs);
        phaseObjects.Add(phase2Objs);

        phaseOnlyObjects.Add(phase0OnlyObjs);
        phaseOnlyObjects.Add(phase1OnlyObjs);
        phaseOnlyObjects.Add(phase2OnlyObjs);

        int max = 0;
        int i = 0;
        foreach (var phase in phaseObjects)
        {
            foreach (var module in phase)
            {
                if (string.IsNullOrEmpty(module.moduleId))
                {
                    module.moduleId = "" + max;
                }
                module.myPhase = i;

                allModules.Add(module.moduleId, module);
                max++;
            }
            i++;
        }

        foreach (var module in allModules.Values)
        {
            // The boss itself may appear in a phase list; it keeps its own health bar and canDie
            // value.
            if(module != this)
            {
                if (hideHealthBars)
                {
                    module.healthBar.gameObject.SetActive(false);
                }
                module.canDie = modulesCanDie;
            }
            
        }
    }

	/// <summary>
	/// Only acts when modules cannot die. Once the summed boss hp reaches zero, BossDes plays the
	/// die animation or runs the base destruction.
	/// </summary>
	public void OnModuleGetHit(MGBaseModule module) {
        if (!modulesCanDie && hp <= 0) {
			BossDes();
		}
	}

    /// <summary>
    /// Deactivates objects that belong only to phases before the current one; the current and later
    /// phases are left as they are.
    /// </summary>
    public void RefreshPhaseOnlyObjects()
    {
        for (int i = 0; i < phaseOnlyObjects.Count; i ++)
        {
            if(phaseOnlyObjects[i] != null && i < currentPhase)
            {
                foreach(var pobj in phaseOnlyObjects[i])
                {
                    if(pobj != null)
                    {
                        pobj.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For earlier phases, disables module hitboxes and hides their health bars so defeated parts
    /// stop taking hits.
    /// </summary>
    public void RefreshDeadFlashes()
    {
        if (!disablePrevPhasesFlashes) {
            return;
        }
        for (int i = 0; i < phaseObjects.Count; i++)
        {
            if (phaseObjects[i] != null && i < currentPhase)
            {
                foreach (var module in phaseObjects[i])
                {
                    if (module != null)
                    {
                        if(module.hitBox != null)
                        {
                            module.hitBox.enabled = false;
                        }
                        
                        module.healthBar.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs once, guarded by initedTDS. Pads the list to one entry per phase and replaces null
    /// entries, keeping any lists set in the inspector.
    /// </summary>
    public void InitTmpDisabledShots()
    {
        if (initedTDS)
        {
            return;
        }

        MGDebug.Log(DevId.Syvaza, "InitTmpDisabledShots");

        initedTDS = true;
        if (tmpDisabledShots == null)
        {
            tmpDisabledShots = new List<MGListInt>();
        }
        for (int i = 0; i < phaseShots.Length; i++)
        {
            if (tmpDisabledShots.Count <= i)
            {
                tmpDisabledShots.Add(new MGListInt());
            }
            else
            {
                if (tmpDisabledShots[i] == null)
                {
                    tmpDisabledShots[i] = new MGListInt();
                }
            }
        }
    }

    /// <summary>
    /// Order matters here. The shot lists are built before any pool draw. Health is scaled and
    /// distributed before ApplyStatMult, which sums module hp. The modules are then registered, and
    /// their summed health becomes the boss health unless a multiplayer or world HP was already
    /// set.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        currentPhase = 0;

        listPhaseShots = new List<int>[phaseShots.Length];
        for (int i = 0; i < phaseShots.Length; i++)
        {
            listPhaseShots[i] = new List<int>();
            for (int j = 0; j < phaseShots[i]; j++)
            {
                listPhaseShots[i].Add(j);
            }
        }

        if (!modulesCanDie)
        {
            hpMult = 1f;
        }

        if (!isMultiHpSet)
        {
            hp = maxHp = hpMult * hp;
            DistributeHealth();
        }

        ApplyStatMult();

        jumpers = new List<MGBaseModule>();

        float totalHP = 0f;

        phaseMainShots = new List<List<MGBaseModule>>();
        listPhaseShotModules = new Dictionary<int, List<MGBaseModule>>[listPhaseShots.Length];
        for (int i = 0; i < listPhaseShotModules.Length; i++)
        {
            listPhaseShotModules[i] = new Dictionary<int, List<MGBaseModule>>();
        }

        for (int i = 0; i < phaseObjects.Count; i++)
        {
            phaseMainShots.Add(new List<MGBaseModule>());
        }

        for (int i = 0; i < phaseObjects.Count; i++)
        {
            foreach (var module in phaseObjects[i])
            {
                module.parentBossController = this;
                totalHP += module.health;

                if (prefabBurning != null && module.prefabBurning == null)
                {
                    module.prefabBurning = prefabBurning;
                }

                if (module.isJumper) {
                    jumpers.Add(module);
                }

                if (module.isShieldGen) {
                    shieldGens.Add(module);
                }

                // phaseMainShot indexes phaseMainShots, so it must be below the number of phases.
                if (module.phaseMainShot >= 0)
                {
                    phaseMainShots[module.phaseMainShot].Add(module);
                }

                // Records which modules keep each shot alive, per phase, for OnChildDie.
                foreach (var shotIdx in module.disableShotsOnDes)
                {
                    if (!listPhaseShotModules[i].ContainsKey(shotIdx))
                    {
                        listPhaseShotModules[i].Add(shotIdx, new List<MGBaseModule>());
                    }
                    listPhaseShotModules[i][shotIdx].Add(module);
                }
                
            }
        }

        if (!isMultiHpSet)
        {
            health = totalHP;
            maxHp = health;
        }

        InitPool();

        if(asIntro != null)
        {
            asIntro.Play(2205);
        }

        // Starts the phase-0 timer when phase 0 has a positive duration.
        RefreshPhaseDuration();

        StartCoroutine(PerSecond());
    }

    /// <summary>
    /// Leaves curPhaseDur unchanged when the phase has no positive duration, which is -1 after a
    /// timer has expired.
    /// </summary>
    void RefreshPhaseDuration()
    {
        if (phaseDuration.Length > currentPhase && phaseDuration[currentPhase] > 0)
        {
            curPhaseDur = phaseDuration[currentPhase];
            curPhaseDurTotal = curPhaseDur;
        }
    }

    /// <summary>
    /// Entries without a prefab are skipped. The others are built from their inspector settings and
    /// registered with PoolUtils.
    /// </summary>
    void InitPool()
    {
        for (int i = 0; i < objsToPool.Count; i++)
        {
            if(objsToPool[i].prefab == null)
            {
                continue;
            }

            objsToPool[i].inspectorInstanceConstructor();
            PoolUtils.AddToPool(objsToPool[i]);
        }
    }

    public void ReleaseAllAnimOverrides()
    {
        foreach (var phase in phaseObjects)
        {
            foreach (var module in phase)
            {
                module.ReleaseAnimOverride();
            }
        }
    }

    /// <summary>
    /// Covers only active children, because GetComponentsInChildren is called without
    /// includeInactive.
    /// </summary>
    public void StopAllWeapons()
    {
        UbhBaseShot[] weapons = GetComponentsInChildren<UbhBaseShot>();
        foreach (var w in weapons)
        {
            w.enabled = false;
        }
    }

    public void StopAllMovements()
    {
        BossMove[] bossMoves = GetComponentsInChildren<BossMove>();
        foreach (var m in bossMoves)
        {
            m.enabled = false;
        }

        BossMinimove[] miniMoves = GetComponentsInChildren<BossMinimove>();
        foreach (var m in miniMoves)
        {
            m.enabled = false;
        }
    }

    /// <summary>
    /// Name of the first clip on layer 0, or an empty string when the animator's object is inactive
    /// or no clip is playing.
    /// </summary>
    public string currentClipName
    {
        get {
            if (!anim.gameObject.activeSelf)
            {
                return "";
            }

            AnimatorClipInfo[] clipsInfo = anim.GetCurrentAnimatorClipInfo(0);
            if (clipsInfo.Length > 0)
            {
                return clipsInfo[0].clip.name;
            }
            return "";
        }
    }

    /// <summary>
    /// Counts the phase timer down. When it reaches zero or less while still above -1, it is set to
    /// -1 and the phase advances once. The label shows minutes and seconds, so 75.4 s reads
    /// "01:15".
    /// </summary>
    protected override void Update()
    {
        base.Update();
		if (curPhaseDur > 0)
		{
            curPhaseDur -= Time.deltaTime;
		}
        else
        {
            if (curPhaseDur > -1)
            {
                curPhaseDur = -1;
                ChangePhase(currentPhase + 1);
            }
        }

        if (txtPhaseTimer != null)
        {
            var t = TimeSpan.FromSeconds(curPhaseDur);
            txtPhaseTimer.text = t.Minutes.ToString("D2") + ":" + t.Seconds.ToString("D2");
        }
    }

    /// <summary>
    /// Ignores a target phase that is out of range or has no modules. A fly-away check on the
    /// outgoing phase can stop the change. Otherwise it resets the main shot count, drives the
    /// animator's "phase" integer, activates the target modules, retires earlier phases, then
    /// rebuilds the pool and timer.
    /// </summary>
    public void ChangePhase(int toPhase)
    {
		if (phaseObjects.Count <= toPhase || phaseObjects[toPhase].Length == 0)
		{
			return;
		}

        if(toPhase > 0 && FlyAway())
        {
            return;
        }

        mainShotCount = 0;
        
        anim.SetInteger("phase", toPhase);
        ReleaseAllAnimOverrides();
        currentPhase = toPhase;

        if (phaseObjects != null)
        {
            if (phaseObjects.Count >= toPhase + 1)
            {
                if (phaseObjects[toPhase] != null)
                {
                    foreach (var phaseModule in phaseObjects[toPhase])
                    {
                        phaseModule.gameObject.SetActive(true);
                    }
                }
            }
        }

        RefreshPhaseOnlyObjects();
        RefreshDeadFlashes();
        InitPhaseShotRandom();
        RefreshPhaseDuration();

        // The ramp starts only if the boss is not already angry and the new phase is flagged. An
        // already angry boss entering another flagged phase has its ramp reset to zero.
        SetAngry(curAngryRateAnim <= 0f && curAngryRateBullet <= 0f && phaseAngry.Length > currentPhase && phaseAngry[currentPhase]);
    }

    public void DisableJumping()
    {
        // Replaces the rates with three zeros, one per phase.
        jumpRate = new float[3];
        isJumping = false;
    }

    public void EngageShield(bool engaged)
    {
        if (shield != null)
        {
            shield.Engage(engaged);
        }
        anim.SetBool("isShielded", engaged);
    }

    /// <summary>
    /// After enableShotDelay seconds, the shot is allowed again only if the phase has not changed.
    /// It can return only at the next pool rebuild, because filtering only removes types.
    /// </summary>
    IEnumerator DelayEnableShot(int shotIndex, int phaseIndex)
    {
        yield return new WaitForSeconds(enableShotDelay);
        if (phaseIndex == currentPhase && tmpDisabledShots[currentPhase].array.Contains(shotIndex))
        {
            tmpDisabledShots[currentPhase].array.Remove(shotIndex);
        }
    }

    /// <summary>
    /// Updates animator flags, jumpers, shield generators, main shots and shot tables for a dead
    /// module, plays its death clip, and advances the phase once all current-phase modules are
    /// dead. The last jumper turns jumping off; the last shield generator drops the shield and
    /// fires onShieldDown if it was engaged.
    /// </summary>
    public override void OnChildDie(MGBaseModule child)
    {
        base.OnChildDie(child);

        if (anim.HasParameter(child.name))
        {
            anim.SetBool(child.name, false);
        }

        if (child.isJumper) {
            if (jumpers.Contains(child)) {
                jumpers.Remove(child);
            }
            if (jumpers.Count == 0) {
                DisableJumping();
            }
        }

        if (child.isShieldGen) {
            if (shieldGens.Contains(child)) {
                shieldGens.Remove(child);
            }
            if(shieldGens.Count == 0) {
                if(shield != null && shield.isEngaged && onShieldDown != null) {
                    onShieldDown.Invoke();
				}
                EngageShield(false);
			}
        }

        if (child.invokeOnDes != null)
        {
            child.invokeOnDes.Invoke();
        }

        if (child.phaseMainShot >= 0 && phaseMainShots[child.phaseMainShot].Contains(child))
        {
            phaseMainShots[child.phaseMainShot].Remove(child);
        }

        // Read before any Play call here, so the later checks compare against the clip that was
        // playing when the module died.
        string origAnimName = currentClipName;
        foreach (int shot in child.disableShotsOnDes)
        {
            if (listPhaseShotModules[currentPhase][shot].Contains(child))
            {
                listPhaseShotModules[currentPhase][shot].Remove(child);
            }

            // A shot is removed only when the last module tied to it dies. Rebuilding the pool
            // stops it from being drawn, and the rebuild also ticks the gap and delay counters.
            if(listPhaseShots[currentPhase].Contains(shot)
            && listPhaseShotModules[currentPhase][shot].Count == 0)
            {
                listPhaseShots[currentPhase].Remove(shot);
                string shotAnimName = string.Format("P{0}_S{1}", currentPhase, shot);
                if (anim.HasParameter(shotAnimName))
                {
                    anim.SetBool(shotAnimName, false);
                }

                // If the removed shot is playing and the module has autoDesAnim set, the clip
                // jumps to its "_Out" state unless it is already there.
                if (child.autoDesAnim && currentShotTypeIndex == shot && origAnimName != currentShotTypeName + "_Out")
                {
                    anim.Play(currentShotTypeName + "_Out");
                }

                InitPhaseShotRandom();
            }
        }

        if (child.directAnim != null)
        {
            foreach (int stateIndex in child.disableAnimStateOnDes)
            {
                // Uses the module's own phase, not the current one, when building the state names.
                animEvent.ExcludeChildAnimState(child.directAnim, string.Format("P{0}_S{1}", child.myPhase, stateIndex));
                animEvent.ExcludeChildAnimState(child.directAnim, string.Format("P{0}_S{1}_Fire", child.myPhase, stateIndex));
            }
        }

        // Schedules re-enabling only when the shot is currently in the temporary-disable list.
        if (child.enableShotOnDes >= 0 && tmpDisabledShots[currentPhase].array.Contains(child.enableShotOnDes))
        {
            StartCoroutine(DelayEnableShot(child.enableShotOnDes, currentPhase));
        }

        if (!string.IsNullOrEmpty(child.playAnimOnDes))
        {
            // Plays on the boss animator unless the module asks for its own animator and has one;
            // the boss clip is not restarted if it is already playing.
            if (!child.useDirectDesAnim || child.directAnim == null)
            {
                if (origAnimName != child.playAnimOnDes)
                {
                    anim.Play(child.playAnimOnDes);
                }
            }
            else
            {
                child.directAnim.Play(child.playAnimOnDes);
            }
        }

        if (this.isAllPhaseChildrenDead())
        {
            ChangePhase(currentPhase + 1);
        }

        foreach (var path in child.disablePathStateOnDes)
        {
            animEvent.OnDisableAnimator(path);
        }
    }

    /// <summary>
    /// Returns true for a phase with no modules.
    /// </summary>
    public bool isAllPhaseChildrenDead()
    {
        bool result = true;

        foreach (var child in phaseObjects[currentPhase])
        {
            if (!child.isDead)
            {
                result = false;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Falls back in order: the object's own sprite, then a child named "Sprite", then a running
    /// average of all child sprite centres, then the transform position. Averaging with Lerp 0.5
    /// weights later sprites more: centres a, b, c give a/4 + b/4 + c/2. A centre exactly at the
    /// origin counts as "not found".
    /// </summary>
    public Vector3 GetCenterOfObject(GameObject go)
    {
        Vector3 result = new Vector3();
        if (go != null)
        {
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                result = sr.bounds.center;
            }
            else
            {
                var tfSpr = go.transform.Find("Sprite");
                if (tfSpr != null)
                {
                    sr = tfSpr.GetComponent<SpriteRenderer>();
                }

                if (sr != null)
                {
                    result = sr.bounds.center;
                }
                else
                {
                    var srs = go.GetComponentsInChildren<SpriteRenderer>();
                    foreach (var eachSr in srs)
                    {
                        if (result == default(Vector3))
                        {
                            result = eachSr.bounds.center;
                        }
                        else
                        {
                            result = Vector3.Lerp(result, eachSr.bounds.center, 0.5f);
                        }
                    }
                }
            }
        }

        if (result == default(Vector3))
        {
            result = go.transform.position;
        }
        return result;
	}

	/// <summary>
	/// Freezes weapons, movement and animators, then throws the death pieces apart with physics and
	/// shrinks them. The base call always receives true and 0.01, whatever arguments were passed.
	/// Exceptions are logged and also shown in the debug hotkey error text.
	/// </summary>
	protected override void ObjBossDes(bool disableOnly = false, float destroyDelay = 0f)
    {
        try
        {
            ReleaseAllAnimOverrides();
            StopAllWeapons();
            StopAllMovements();

            foreach (var _anim in anims)
            {
                if (_anim != null)
                {
                    _anim.enabled = false;
                }
            }

            if (explosionCenter == null)
            {
                explosionCenter = transform;
            }
            Transform desParent = parentDes == null ? mTransform.parent : parentDes.transform;

            for (int i = 0; i < deadExpPieces.Length; i++)
            { 
                // Each piece gets a new parent placed at its visual centre, so torque spins it
                // about that point. The array entry is swapped for the wrapper, so the physics and
                // cleanup below act on wrappers.
                GameObject pieceParent = new GameObject();
                pieceParent.name = "Fragment - " + deadExpPieces[i].name;
                pieceParent.transform.position = GetCenterOfObject(deadExpPieces[i]);
                deadExpPieces[i].transform.SetParent(pieceParent.transform);
                deadExpPieces[i] = pieceParent;
            }

            foreach (var spriteToHide in removeMaskOnDes)
            {
                spriteToHide.maskInteraction = SpriteMaskInteraction.None;
            }

            foreach (var piece in deadExpPieces)
            {
                Rigidbody2D rb = piece.GetOrAddComponent<Rigidbody2D>();
                rb.gravityScale = expGrav;

                // X and y are each a random magnitude from 0.5 to 1 with a random sign, then
                // scaled by expForce and a further 0.7 to 1.
                Vector3 rndDir = new Vector3(MGUtils.GetRandomPosOrNeg(0.5f, 1f),
                    MGUtils.GetRandomPosOrNeg(0.5f, 1f));
                rndDir.z += UnityEngine.Random.Range(-20, 20);
                rb.AddForce(rndDir * expForce * UnityEngine.Random.Range(0.7f, 1f), ForceMode2D.Impulse);
                rb.AddTorque(UnityEngine.Random.value > 0.5f ? UnityEngine.Random.Range(expTorque[0], expTorque[1])
                    : UnityEngine.Random.Range(-expTorque[0], -expTorque[1]), ForceMode2D.Impulse);

                // Shrinks each piece to 0.1% of its x scale over 4 s, the same time
                // CleanUpExplosion waits.
                DOTween.To(() => piece.transform.localScale, x => piece.transform.localScale = x, Vector3.one * piece.transform.localScale.x * 0.001f, 4f).SetEase(Ease.InQuad);
            }

            if (effectDeadExplosion != null)
            {
                effectDeadExplosion.transform.SetParent(desParent.parent);
                effectDeadExplosion.gameObject.SetActive(true);
            }

            // Runs on GameManager so the cleanup still happens after the boss object is disabled.
            GameManager.Instance.StartCoroutine(CleanUpExplosion());

            base.ObjBossDes(true, 0.01f);
        }
        catch (Exception ex)
        {
            Debug.LogError("EXCEPTION > ObjBossDes: " + name + " :: " + ex);
            if (MGDebugHotkey.instance != null)
            {
                MGDebugHotkey.instance.txtError.text = "ERROR: ObjBossDes: " + name + " :: " + ex.ToString();
            }
        }
    }

    /// <summary>
    /// Destroys the piece wrappers and the explosion effect four seconds after the death.
    /// </summary>
    IEnumerator CleanUpExplosion()
    {
        yield return new WaitForSeconds(4f);
        foreach (var go in deadExpPieces)
        {
            Destroy(go);
        }

        if(effectDeadExplosion != null)
        {
            Destroy(effectDeadExplosion.gameObject);
        }
    }

    /// <summary>
    /// Only modules active in the hierarchy are killed; to1HP is passed straight to each module.
    /// </summary>
    public void KillCurrentPhase(bool to1HP)
    {

        foreach (var module in phaseObjects[currentPhase])
        {
            if (module.gameObject.activeInHierarchy)
            {
                module.Kill(to1HP);
            }
        }

    }

    /// <summary>
    /// A negative typeIndex asks the pool for the next type. The clip name is
    /// "P{phase}_S{type}{postFix}", so phase 1, type 2 and postFix "_B" play "P1_S2_B". The switch
    /// sound plays only for types above 0.
    /// </summary>
    public void SwitchShotType(int typeIndex = -1, string postFix = "")
    {
        if(!actionsEnabled)
        {
            return;
        }

        if (typeIndex < 0)
        {
            typeIndex = GetNextShotIndex();
        }

        if(typeIndex < 0)
        {
            return;
        }
        
        currentShotTypeIndex = typeIndex;
        currentShotTypeName = string.Format("P{0}_S{1}{2}", currentPhase, typeIndex, postFix);
        anim.Play(currentShotTypeName);
        if(typeIndex > 0 && asShotSwitch != null)
        {
            asShotSwitch.Play();
        }
    }

	/// <summary>
	/// Kills a shake still in progress, snaps the target's local Y to from and tweens it to to. The
	/// defaults move 0.2 to 0 in 0.09 s. Needs shakeOnceTarget set.
	/// </summary>
	public void ShakeOnce(float from = 0.2f, float to = 0f, float dur = 0.09f)
	{
        if (twnShakeOnce != null && twnShakeOnce.IsPlaying())
		{
			twnShakeOnce.Kill();
		}

        shakeOnceTarget.SetLocalPositionY(from);
        twnShakeOnce = shakeOnceTarget.DOLocalMoveY(to, dur);
	}

    /// <summary>
    /// Works only when objFlyAway is set and the current phase is flagged. Enemy components are
    /// collected first, while the animator is still in the hierarchy. The animator is then moved
    /// under a new root object placed where its parent was, so the fly-away animation moves on its
    /// own. Returns true so ChangePhase stops.
    /// </summary>
    public bool FlyAway()
    {
        if(objFlyAway != null && flyAwayPhases.Length > currentPhase && flyAwayPhases[currentPhase])
        {
            Enemy[] enms = GetComponentsInChildren<Enemy>(true);
            GameObject tmpParent = new GameObject();
            tmpParent.transform.SetParent(anim.transform.parent);
            tmpParent.transform.ZeroToParent(true, true, true);
            // Setting parent through the property keeps the world position, so the new root stays
            // where the animator's parent was.
            tmpParent.transform.parent = null;

            anim.transform.SetParent(tmpParent.transform);
            anim.Play(string.Format("P{0}_FlyAway", currentPhase));

            if(objDialog != null)
            {
                objDialog.transform.parent = null;
                objDialog.SetActive(true);
            }

            foreach(var enm in enms)
            {
                enm.enabled = false;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// A positive totalHP resets the maximum and splits it across non-fixed modules by their
    /// shares, normalised: shares 0.2 and 0.3 become 0.4 and 0.6, so 1000 gives 400 and 600.
    /// DebugSetHealthShare then sets new shares from the resulting hp, fixed modules included, and
    /// sets the boss hp to the sum.
    /// </summary>
    public void SetHP_BossWorld(float currentHP = -1f, float totalHP = 0)
    {
        Debug.Log("<color=red>SetHP_BossWorld " + currentHP + " " + totalHP + "</color>");
        if (totalHP > 0)
        {
            maxHp = totalHP;
            isMaxHPInitted = true;
            hp = totalHP;

            float nonRatio = 0f;

            foreach (var module in childModules)
            {
                if (!module.isMaxHPFixed)
                {
                    nonRatio += module.parentHealthShare;
                }
            }

            foreach (var module in childModules)
            {
                if (!module.isMaxHPFixed)
                {
                    module.maxHp = totalHP * module.parentHealthShare / nonRatio;
                    module.isMaxHPInitted = true;
                    module.hp = module.maxHp;
                }
            }

            DebugSetHealthShare();
        }
        
        // Puts the boss at currentHP. Modules of angry phases get the same fraction of their max,
        // jittered by ±10% and clamped to 0..1: 500 of 1000 gives each module 45% to 55%.
        if(currentHP > -1f)
        {
            hp = currentHP;
            for (int i = 0; i < phaseAngry.Length; i++)
            {
                if (phaseObjects.Count > i && phaseAngry[i])
                {
                    float ratio = currentHP / (totalHP > 0 ? totalHP : maxHp);
                    foreach (var module in phaseObjects[i])
                    {
                        module.hp = module.maxHp * Mathf.Clamp(ratio * UnityEngine.Random.Range(0.9f, 1.1f), 0f, 1f);
                        module.UpdateHealthBar();
                        Debug.Log(">> Set M hp " + module.name + " " + module.hp);
                    }
                }
            }
        }

        isMultiHpSet = true;
    }

    /// <summary>
    /// The base stun always runs, but the visual freeze is applied only when none is active, so
    /// repeated stuns do not overwrite the saved values. Animator speeds and enabled spins are
    /// saved and frozen, movement stops, playing life particles are stopped and remembered, and the
    /// stun loop restarts at half volume, replacing any fade-out in progress.
    /// </summary>
    public override void ApplyStun(float duration)
    {
        base.ApplyStun(duration);
        if (preStun_animSpeed.Count == 0)
        {
            foreach (var ps in psStunned)
            {
                if (ps != null)
                {
                    ps.Play(true);
                }
            }

            foreach (var anim in anims)
            {
                if(anim == null)
                {
                    continue;
                }
                preStun_animSpeed.Add(anim, anim.speed);
                anim.speed = 0f;
            }

            foreach (var spin in mGSpins)
            {
                if (spin == null)
                {
                    continue;
                }

                if (spin.enabled)
                {
                    preStun_mGSpins.Add(spin);
                }
                // Turns off the zeroing flags before disabling, so a spin keeps its current
                // rotation while frozen.
                spin.zeroOnDisable = false;
                spin.zeroOnEnable = false;
                spin.enabled = false;
            }

            mgBossMove.StopMoving(false);
            preStun_usingBeam = isUsingBeam;
            isUsingBeam = true;
            preStun_miniMoveMult = mgBossMove.miniMove.speedMult;
            foreach (var ps in psLife)
            {
                if (ps != null && ps.isPlaying)
                {
                    preStun_psLifePlaying.Add(ps);
                    ps.Stop(true);
                }
            }

            foreach (var go in activateOnStunned)
            {
                go.SetActive(true);
            }

            foreach (var go in deactivateOnStunned)
            {
                go.SetActive(false);
            }

            if(asStunned != null)
            {
                if(twnAsStunned != null && twnAsStunned.IsActive())
                {
                    twnAsStunned.Kill();
                }
                asStunned.volume = 0.5f;
                asStunned.Play();
            }

            if (acStunStart != null)
            {
                SoundManager.instance.PlaySoundFx(acStunStart);
            }
        }
    }

    /// <summary>
    /// Restores only what ApplyStun saved. Animators, spins, the beam flag, the mini-move
    /// multiplier and the life particles still listed in psLife return to their earlier state. The
    /// stun loop fades out over 0.3 s and then stops; the tween is kept so a new stun can cancel
    /// it.
    /// </summary>
    protected override void RemoveStun()
    {
        base.RemoveStun();
        if (preStun_animSpeed.Count > 0)
        {
            foreach (var ps in psStunned)
            {
                if (ps != null)
                {
                    ps.Stop(true);
                }
            }

            foreach (var anim in anims)
            {
                if (anim != null)
                {
                    // Each animator in anims was recorded by ApplyStun, so the lookup is valid as
                    // long as anims has not been rebuilt in between.
                    anim.speed = preStun_animSpeed[anim];
                }
            }
            preStun_animSpeed.Clear();

            foreach (var spin in preStun_mGSpins)
            {
                if (spin != null)
                {
                    spin.enabled = true;
                }
            }
            preStun_mGSpins.Clear();

            mgBossMove.OnCompleteMove();
            isUsingBeam = preStun_usingBeam;
            mgBossMove.miniMove.speedMult = preStun_miniMoveMult;
            foreach (var ps in preStun_psLifePlaying)
            {
                if (ps != null && MGExtensionMethods.Contains(psLife, ps))
                {
                    ps.Play(true);
                }
            }
            preStun_psLifePlaying.Clear();

            foreach (var go in activateOnStunned)
            {
                go.SetActive(false);
            }

            foreach (var go in deactivateOnStunned)
            {
                go.SetActive(true);
            }

            if (asStunned != null)
            {
                twnAsStunned = asStunned.DOFade(0, 0.3f).OnComplete(() =>
                {
                    asStunned.Stop();
                });
            }
        }
    }

    public void PlayDieAnim()
    {
        isPlayingDieAnim = true;
        // Plays "Die" from its start on the first layer that has that state.
        anim.Play("Die", -1, 0f);
        mgBossMove.miniMove.enabled = false;
        isUsingBeam = true;
        mgBossMove.StopMoving(true);
        mgBossMove.enabled = false;
    }

    /// <summary>
    /// With a die animation, the first call only starts it. Any later call, made once
    /// isPlayingDieAnim is set, runs the base destruction.
    /// </summary>
    protected override void BossDes()
    {
        if (hasDieAnim && !isPlayingDieAnim)
        {
            PlayDieAnim();
        }
        else
        {
            base.BossDes();
        }
    }
}
