/*
 * Runs a falling pickup whose int type is a ship code 0..9, power 10 or super 11. The static
 * helpers choose a drop type for a kill and limit how often each type drops, with state shared
 * across all instances. SetType sets the category and sprite. Update moves the pickup down until
 * it leaves the screen, and touching the Player applies the upgrade or ship change before the
 * pickup goes back to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusController : MonoBehaviour
{
    const int TYPE_POWER = 10;
    const int TYPE_SUPER = 11;
    const float DROP_INTERVAL = 2f;

    /// <summary>
    /// Last drop time for each type code, shared by every bonus.
    /// </summary>
    static Dictionary<int, float> lastDropTimes = new Dictionary<int, float>();

    public SpriteRenderer sprBonus;
    public Sprite[] sprTypes;
    public float speed = 2f;
    public eBonusType type;
    int typeBonus;

    Transform mTrans;
    bool taken;

    public static bool IsShip(int type)
    {
        // Ship codes are 0 to 9; 10 and 11 are power-ups.
        return type >= 0 && type < TYPE_POWER;
    }

    public static bool IsDropBonusTimePass(int type)
    {
        float last;
        // Refuses a type that dropped less than 2 seconds ago. A stored time later than the
        // current time does not block. On success the time is recorded, so checking also uses up
        // the slot.
        if (lastDropTimes.TryGetValue(type, out last) && Time.time - last < DROP_INTERVAL && Time.time >= last)
        {
            return false;
        }
        lastDropTimes[type] = Time.time;
        return true;
    }

    public static int GetRandomType(int typeBull, int levelBull)
    {
        int maxLevel = PlayerController.Instance != null ? PlayerController.Instance.maxLevelBull : 9;
        // The kill whose count equals spawBonusIndex always gets a power drop, or super once the
        // bullet level is at max.
        if (ItemManager.spawBonusIndex > 0 && ItemManager.enemyDeathCount == ItemManager.spawBonusIndex)
        {
            return levelBull >= maxLevel ? TYPE_SUPER : TYPE_POWER;
        }
        // 70% chance of the power branch. Below max level it is power. At max level it is super
        // 20% of the time, otherwise -1 (no drop), so about 14% super overall.
        if (Random.Range(0, 100) < 70)
        {
            return levelBull < maxLevel ? TYPE_POWER : (Random.Range(0, 100) < 20 ? TYPE_SUPER : -1);
        }
        List<int> unlocked = new List<int>();
        // One flag per ship 1 to 10. Ship 1 always counts as unlocked, and the others read their
        // saved unlock value.
        for (int i = 1; i <= 10; i++)
        {
            unlocked.Add(i == 1 || DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0) == 1 ? 1 : 0);
        }
        // typeBull is 0-based, so one is added to pass the 1-based ship number.
        ShipType ship = new RandomBonusManager(unlocked).GetRandomShip(typeBull + 1);
        if (ship == ShipType.NoThing)
        {
            // When no ship is chosen, a drop falls back to power below max level, and to nothing
            // at max.
            return levelBull < maxLevel ? TYPE_POWER : -1;
        }
        // ShipType values are 1-based, so subtracting 1 gives the 0..9 ship code.
        return (int)ship - 1;
    }

    void Awake()
    {
        mTrans = transform;
    }

    void OnEnable()
    {
        taken = false;
    }

    public void SetType(int bonusType)
    {
        typeBonus = bonusType;
        // 11 is SUPER, 0 to 9 are SHIP, and every other value, including 10, is POWER.
        type = bonusType == TYPE_SUPER ? eBonusType.SUPER : (IsShip(bonusType) ? eBonusType.SHIP : eBonusType.POWER);
        if (IsShip(bonusType))
        {
            // Counts drops of each ship type, using the 0..9 code as the index.
            GAMESTATE.turnDropSpaceShip[bonusType]++;
        }
        // The sprite is chosen by type code, so sprTypes must be ordered by code. An out-of-range
        // code leaves the current sprite.
        if (sprBonus != null && bonusType >= 0 && bonusType < sprTypes.Length)
        {
            sprBonus.sprite = sprTypes[bonusType];
        }
        CheckTutorial();
    }

    public void SuperPower()
    {
        SetType(TYPE_SUPER);
    }

    void CheckTutorial()
    {
        if (!TSingleton<GameContext>.Instance.isTutorial)
        {
            return;
        }
        TutorialManager tutorial = FindObjectOfType<TutorialManager>();
        if (tutorial == null)
        {
            return;
        }
        MGBossController boss = FindObjectOfType<MGBossController>();
        if (boss != null)
        {
            // During the tutorial, a present boss marks the bonus as BOSS and is frozen and made
            // invulnerable before the tutorial step is shown.
            type = eBonusType.BOSS;
            boss.actionsEnabled = false;
            boss.canTakeDamage = false;
        }
        tutorial.CheckShowTutorialWithItem(this);
    }

    void Update()
    {
        if (taken || GameManager.state == GameManager.State.Pause)
        {
            return;
        }
        mTrans.position += Vector3.down * speed * Time.deltaTime;
        // Goes back to the pool once it falls below y = -10.
        if (mTrans.position.y <= -10f)
        {
            PoolUtils.Despawn(mTrans, 0f);
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (!taken && c.CompareTag("Player"))
        {
            Take();
        }
    }

    void Take()
    {
        // Set first so a second trigger before despawn cannot apply the bonus twice. OnEnable
        // clears it when the pooled object is reused.
        taken = true;
        PlayerController player = PlayerController.Instance;
        if (player != null)
        {
            if (typeBonus == TYPE_SUPER)
            {
                Player.Instance.SuperPower();
            }
            else if (player.typeBull == typeBonus || typeBonus == TYPE_POWER)
            {
                player.LevelBullUp(1);
            }
            else
            {
                player.UpdateLevelBull(typeBonus);
                Player.Instance.ChangePlayer(typeBonus);
                // In PvP modes the new ship, as a 1-based number, and its skill are sent to the
                // other players.
                if (GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
                {
                    PvPGameManager.playerData.ownedShip = player.typeBull + 1;
                    PvPGameManager.playerData.shipSkill = RoomManager.GetSkillSpaceShip(player.typeBull);
                    TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
                }
            }
            if (SingletonGame<PowerController>.Instance != null)
            {
                SingletonGame<PowerController>.Instance.UpdateText();
            }
            Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_COIN);
            Player.Instance.SpawEffectTakeBonus();
        }
        PoolUtils.Despawn(mTrans, 0f);
    }
}
