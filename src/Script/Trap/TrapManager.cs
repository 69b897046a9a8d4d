/*
 * Schedules arena traps and ship-skill effects. Start chooses one loop by mode: drone mission,
 * campaign from level 149 except three levels, or events past level 10. Each loop waits a random
 * time, plays the danger sound, activates one trap different from the previous one, and restarts
 * itself. Trap kinds come from indices below maxTrapEnable, so higher levels unlock more of them.
 * ActiveFrozen sets the public isFrozen flag for five seconds, and ship 7's skill repeats it every
 * 90 seconds.
 */
using System.Collections;
using UnityEngine;
public class TrapManager : MonoBehaviour
{
    /// <summary>
    /// Trap items such as TrapGhostItem reach this manager, and through it trapGhost, via this
    /// static field.
    /// </summary>
    public static TrapManager instance;

    public TrapRocket trapRocket;

    public TrapExploseArena trapExplose;

    public TrapPoisonArena trapPoison;

    public TrapLaserArena trapLaser;

    public TrapWebSpider trapWeb;

    public TrapGhostFly trapGhost;

    public TrapGift trapGift;

    public TrapTotemArena trapTotem;

    public TrapWallArena trapWall;

    public TrapBlackHole trapBlackHole;

    public bool isFrozen;

    /// <summary>
    /// Cleared together with isFrozen when a five-second freeze ends.
    /// </summary>
    public int countEnemyFrozen;

    private WaitForSeconds coolDownSkill73;

    private Coroutine corActiveSkill73;

    private int randomTrap;

    /// <summary>
    /// Starts at 0, so the first roll of any loop never picks index 0, the explosion trap.
    /// </summary>
    private int currentTrap;

    private float timeNext;

    private int maxTrapEnable;

    private void Awake()
    {
        instance = this;
        coolDownSkill73 = new WaitForSeconds(90f);
    }

    private void Start()
    {
        if (ItemManager.isSpecialDrone)
        {
            StartCoroutine(ActiveInDroneMission());
        }
        else if (GameManager.Instance.isCampaign && GameManager.levelScene >= 149 && GameManager.levelScene != 152 && GameManager.levelScene != 156 && GameManager.levelScene != 160)
        {
            StartCoroutine(ActiveInCampaign());
        }
        else if (GameManager.Instance.isEvent && DecodeData.Get("Level" + GAMESTATE.nameEvent, 1) > 10)
        {
            StartCoroutine(ActiveInEvent());
        }
    }

    public void StopAll()
    {
        StopAllCoroutines();
    }

    private IEnumerator ActiveInCampaign()
    {
        timeNext = Random.Range(15f, 30f);
        // For example, level 150 gives 3 + 150 - 148 = 5 kinds (indices 0 to 4), and level 155 and
        // beyond reach the cap of 10.
        maxTrapEnable = 3 + GameManager.levelScene - 148;
        if (maxTrapEnable >= 10)
        {
            maxTrapEnable = 10;
        }
        // The integer Range excludes maxTrapEnable. The reroll loop below repeats until the pick
        // differs from the previous trap; here there are always at least four kinds, since
        // levelScene is at least 149.
        randomTrap = Random.Range(0, maxTrapEnable);
        while (randomTrap == currentTrap)
        {
            randomTrap = Random.Range(0, maxTrapEnable);
        }
        yield return new WaitForSeconds(timeNext);
        // The danger sound plays at the moment the trap fires, after the wait.
        SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_DANGER);
        switch (randomTrap)
        {
            case 0:
                trapExplose.Active();
                break;
            case 1:
                trapBlackHole.Active();
                break;
            case 2:
                trapPoison.Active();
                break;
            case 3:
                trapRocket.Active();
                break;
            case 4:
                trapTotem.Active();
                break;
            case 5:
                trapWeb.Active();
                break;
            case 6:
                trapGhost.Active();
                break;
            case 7:
                trapWall.Active();
                break;
            case 8:
                trapLaser.Active();
                break;
            case 9:
                trapGift.Active();
                break;
        }
        currentTrap = randomTrap;
        // Each pass starts the next one as a new coroutine, and StopAll ends the chain.
        StartCoroutine(ActiveInCampaign());
    }

    private IEnumerator ActiveInDroneMission()
    {
        // Higher special-drone levels lower the upper bound of the delay and unlock more kinds.
        // For example, level 3 waits 15 to 22 seconds and picks from 8 kinds.
        timeNext = Random.Range(15f, 25f - (float)ItemManager.levelDroneSpecial);
        maxTrapEnable = 5 + ItemManager.levelDroneSpecial;
        if (maxTrapEnable >= 10)
        {
            maxTrapEnable = 10;
        }
        randomTrap = Random.Range(0, maxTrapEnable);
        while (randomTrap == currentTrap)
        {
            randomTrap = Random.Range(0, maxTrapEnable);
        }
        yield return new WaitForSeconds(timeNext);
        SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_DANGER);
        switch (randomTrap)
        {
            case 0:
                trapExplose.Active();
                break;
            case 1:
                trapBlackHole.Active();
                break;
            case 2:
                trapPoison.Active();
                break;
            case 3:
                trapRocket.Active();
                break;
            case 4:
                trapTotem.Active();
                break;
            case 5:
                trapWeb.Active();
                break;
            case 6:
                trapGhost.Active();
                break;
            case 7:
                trapWall.Active();
                break;
            case 8:
                trapLaser.Active();
                break;
            case 9:
                trapGift.Active();
                break;
        }
        currentTrap = randomTrap;
        StartCoroutine(ActiveInDroneMission());
    }

    private IEnumerator ActiveInEvent()
    {
        timeNext = Random.Range(20f, 40f);
        // Start only runs this loop past event level 10. For example, level 12 gives 3 + 12 - 10 =
        // 5 kinds.
        maxTrapEnable = 3 + DecodeData.Get("Level" + GAMESTATE.nameEvent, 1) - 10;
        if (maxTrapEnable >= 10)
        {
            maxTrapEnable = 10;
        }
        randomTrap = Random.Range(0, maxTrapEnable);
        while (randomTrap == currentTrap)
        {
            randomTrap = Random.Range(0, maxTrapEnable);
        }
        yield return new WaitForSeconds(timeNext);
        SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_DANGER);
        switch (randomTrap)
        {
            case 0:
                trapExplose.Active();
                break;
            case 1:
                trapBlackHole.Active();
                break;
            case 2:
                trapPoison.Active();
                break;
            case 3:
                trapRocket.Active();
                break;
            case 4:
                trapTotem.Active();
                break;
            case 5:
                trapWeb.Active();
                break;
            case 6:
                trapGhost.Active();
                break;
            case 7:
                trapWall.Active();
                break;
            case 8:
                trapLaser.Active();
                break;
            case 9:
                trapGift.Active();
                break;
        }
        currentTrap = randomTrap;
        // Unlike the other loops, this one stops scheduling once LevelManager reports wave 10 or
        // later. The check runs after the current trap has fired.
        if (SingletonGame<LevelManager>.Instance.GetWave() < 10)
        {
            StartCoroutine(ActiveInEvent());
        }
    }

    private void ActiveSkillInPVP(int typeSkinShip)
    {
        switch (typeSkinShip)
        {
            case 2:
                trapExplose.Active();
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                ActiveFrozen();
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
        }
    }

    /// <summary>
    /// Function keys fire traps directly whatever the mode. F11 triggers both the web trap and the
    /// frozen state in the same frame.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            trapRocket.Active();
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            trapExplose.Active();
        }
        if (Input.GetKeyDown(KeyCode.F3))
        {
            trapPoison.Active();
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            trapLaser.Active();
        }
        if (Input.GetKeyDown(KeyCode.F11))
        {
            trapWeb.Active();
        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            trapGhost.Active();
        }
        if (Input.GetKeyDown(KeyCode.F7))
        {
            trapGift.Active();
        }
        if (Input.GetKeyDown(KeyCode.F8))
        {
            trapTotem.Active();
        }
        if (Input.GetKeyDown(KeyCode.F9))
        {
            trapWall.Active();
        }
        if (Input.GetKeyDown(KeyCode.F10))
        {
            trapBlackHole.Active();
        }
        if (Input.GetKeyDown(KeyCode.F11))
        {
            ActiveFrozen();
        }
    }

    public void ActiveFrozen()
    {
        MGDebug.Log(DevId.Quarelix, "Active Frozen");
        StartCoroutine(WaitActiveFrozen());
    }

    /// <summary>
    /// Each call runs its own five-second timer, so overlapping freezes are cleared by whichever
    /// timer finishes first.
    /// </summary>
    private IEnumerator WaitActiveFrozen()
    {
        isFrozen = true;
        yield return new WaitForSeconds(5f);
        isFrozen = false;
        countEnemyFrozen = 0;
    }

    public void ActiveSkillShip(int typeShip)
    {
        switch (typeShip)
        {
            case 2:
                trapExplose.Active();
                break;
            case 3:
                trapRocket.Active();
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                // The handle is kept so StopSkillShip(7) can stop the repeating freeze;
                // SkillShip73 refreshes the handle each cycle.
                corActiveSkill73 = StartCoroutine(SkillShip73());
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
        }
    }

    public void StopSkillShip(int typeShip)
    {
        switch (typeShip)
        {
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                // Stops only the repeat loop. A freeze already under way still runs its five
                // seconds, because WaitActiveFrozen is a separate coroutine.
                StopCoroutine(corActiveSkill73);
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
        }
    }

    /// <summary>
    /// Freezes at once, then again every 90 seconds by restarting itself with a new handle.
    /// </summary>
    private IEnumerator SkillShip73()
    {
        ActiveFrozen();
        yield return coolDownSkill73;
        corActiveSkill73 = StartCoroutine(SkillShip73());
    }
}
