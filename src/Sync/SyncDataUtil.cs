/*
 * Copies the game's PlayerPrefs state into a SyncData object and writes such an object back.
 * GetAllPlayerPrefData reads each stat twice under the same key: once as an int through
 * DecodeData.Get and once as the stored string through PlayerPrefs.GetString, filling paired
 * fields such as gold and goldDC. SetAllPlayerPrefData walks the same keys and hands each pair to
 * SetEncoded, which picks the form to write. Both methods build keys from GAMESTATE prefixes with
 * 1-based suffixes. Their loop counts must match, or values land under keys the other side never
 * reads.
 */
using UnityEngine;

public static class SyncDataUtil
{
    /// <summary>
    /// Number of campaign levels synced; pass keys run from suffix 1 to 160. TOTAL_BOSS is derived
    /// from it.
    /// </summary>
    public const int MAX_LEVEL = 160;
    public const int MAX_DRONE = 8;
    public const int MAX_WING = 5;
    public const int MAX_SKIN = 30;
    public const int LIMIT_POWER = 4;
    public const int MAX_ACHIVEMENT = 28;
    /// <summary>
    /// 28 × 6 = 168.
    /// </summary>
    public const int TOTAL_ACHIEVEMENT = MAX_ACHIVEMENT * 6;
    /// <summary>
    /// Integer division: 160 / 4 = 40, the same as the number of entries in maxValueCr. Changing
    /// MAX_LEVEL changes this too.
    /// </summary>
    public const int TOTAL_BOSS = MAX_LEVEL / 4;
    public const int MAX_LEVEL_SPECIAL = 8;
    public const int LIFE_TIME_MINI = 10;
    public const int PIECE_UNLOCK_GUN10 = 100;

    /// <summary>
    /// Forty entries, rising by one every four entries from 3 to 12.
    /// </summary>
    public static readonly int[] maxValueCr =
    {
        3, 3, 3, 3, 4, 4, 4, 4, 5, 5,
        5, 5, 6, 6, 6, 6, 7, 7, 7, 7,
        8, 8, 8, 8, 9, 9, 9, 9, 10, 10,
        10, 10, 11, 11, 11, 11, 12, 12, 12, 12
    };

    /// <summary>
    /// The language is stored as a plain int under this key, outside DecodeData.
    /// </summary>
    private const string PREF_LANGUAGE = "Language";

    /// <summary>
    /// Missing int keys fall back to the 0 passed to each DecodeData.Get. The SyncData arrays
    /// filled below are indexed directly, so they must already hold at least 160, 8, 10 and 30
    /// slots, as each loop needs.
    /// </summary>
    public static SyncData GetAllPlayerPrefData()
    {
        SyncData data = new SyncData();
        data.deviceId = SyncUtils.GetDeviceId();
        data.level = DecodeData.Get(GAMESTATE.LEVEL, 0);
        data.gold = DecodeData.Get(GAMESTATE.GOLD, 0);
        data.crystals = DecodeData.Get(GAMESTATE.CRYSTAl, 0);
        data.vip = DecodeData.Get(GAMESTATE.VIP, 0);
        data.vipPoint = DecodeData.Get(GAMESTATE.VIP_POINT, 0);
        data.rankPoint = DecodeData.Get(GAMESTATE.PVP_POINT, 0);
        data.levelBoss = DecodeData.Get(GAMESTATE.LEVEL_BOSS, 0);
        data.firstTutorialPass = PlayerPrefs.GetInt(Player.PREF_FIRST_TUTORIAL_PASS, 0);
        // -1 marks an unset preference, told apart from language 0. SetAllPlayerPrefData writes
        // the language back only when it is 0 or more.
        data.language = PlayerPrefs.GetInt(PREF_LANGUAGE, -1);
        data.itemSale = PlayerPrefs.GetInt("ItemSale", 0);

        data.goldDC = PlayerPrefs.GetString(GAMESTATE.GOLD);
        data.CrystalDC = PlayerPrefs.GetString(GAMESTATE.CRYSTAl);
        data.LevelDC = PlayerPrefs.GetString(GAMESTATE.LEVEL);
        data.vipPointDC = PlayerPrefs.GetString(GAMESTATE.VIP_POINT);
        data.vipDC = PlayerPrefs.GetString(GAMESTATE.VIP);
        data.pvpPointDC = PlayerPrefs.GetString(GAMESTATE.PVP_POINT);
        data.levelBossDC = PlayerPrefs.GetString(GAMESTATE.LEVEL_BOSS);
        data.cardSuperTimeDC = PlayerPrefs.GetString(GAMESTATE.CARD_SUPER_TIME);
        data.cardDamageDC = PlayerPrefs.GetString(GAMESTATE.CARD_DAMAGE);
        data.cardPowerDC = PlayerPrefs.GetString(GAMESTATE.CARD_POWER);
        data.cardSlowBulletDC = PlayerPrefs.GetString(GAMESTATE.CARD_SLOW_BULLET);
        data.cardSlowEnemyDC = PlayerPrefs.GetString(GAMESTATE.CARD_SLOW_ENEMY);
        data.cardSheildTimeDC = PlayerPrefs.GetString(GAMESTATE.CARD_SHEILD_TIME);
        data.cardBombDameDC = PlayerPrefs.GetString(GAMESTATE.CARD_BOMB_DAME);
        data.cardDroneTimeDC = PlayerPrefs.GetString(GAMESTATE.CARD_DRONE_TIME);
        data.cardQuesrDropDC = PlayerPrefs.GetString(GAMESTATE.CARD_QUEST_DROP);
        data.cardLuckyShipDC = PlayerPrefs.GetString(GAMESTATE.CARD_LUCKY_SHIP);
        data.superTimeCard = DecodeData.Get(GAMESTATE.CARD_SUPER_TIME, 0);
        data.damageCard = DecodeData.Get(GAMESTATE.CARD_DAMAGE, 0);
        data.powerCard = DecodeData.Get(GAMESTATE.CARD_POWER, 0);
        data.slowBulletCard = DecodeData.Get(GAMESTATE.CARD_SLOW_BULLET, 0);
        data.slowEnemyCard = DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0);
        data.sheildTimeCard = DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0);
        data.bomdamageCard = DecodeData.Get(GAMESTATE.CARD_BOMB_DAME, 0);
        data.cardDroneTime = DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0);
        data.cardQuestDrop = DecodeData.Get(GAMESTATE.CARD_QUEST_DROP, 0);
        data.luckyShipCard = DecodeData.Get(GAMESTATE.CARD_LUCKY_SHIP, 0);

        // Slot i maps to key suffix i + 1: slot 0 reads PASS_CAMPAIGN + "1", and slot 159 reads
        // PASS_CAMPAIGN + "160".
        for (int i = 0; i < MAX_LEVEL; i++)
        {
            data.PassCampaignDC[i] = PlayerPrefs.GetString(GAMESTATE.PASS_CAMPAIGN + (i + 1));
            data.passCampains[i] = DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + (i + 1), 0);
        }
        for (int i = 0; i < MAX_DRONE; i++)
        {
            data.miniShipDC[i] = PlayerPrefs.GetString(GAMESTATE.MINI_SHIP + (i + 1));
            data.powerMiniShipDC[i] = PlayerPrefs.GetString(GAMESTATE.POWER_MINI_SHIP + (i + 1));
            data.ownedMiniships[i] = DecodeData.Get(GAMESTATE.MINI_SHIP + (i + 1), 0);
            data.powerMiniships[i] = DecodeData.Get(GAMESTATE.POWER_MINI_SHIP + (i + 1), 0);
        }
        // The ship count 10 is a literal here and in SetAllPlayerPrefData, and the two must stay
        // equal.
        for (int i = 0; i < 10; i++)
        {
            data.spaceShipDC[i] = PlayerPrefs.GetString(UpgradeWP.GetSpaceShipPrefsNew(i + 1));
            data.limitPowerDC[i] = PlayerPrefs.GetString(GAMESTATE.LIMIT_POWER + (i + 1));
            data.powerUpDC[i] = PlayerPrefs.GetString(GAMESTATE.POWER_UP_SHIP + (i + 1));
            data.ownedShips[i] = DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i + 1), 0);
            data.litmitPowers[i] = DecodeData.Get(GAMESTATE.LIMIT_POWER + (i + 1), 0);
            data.powerUpSpaceships[i] = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + (i + 1), 0);
            for (int j = 0; j < 3; j++)
            {
                // Three skins per ship are flattened into slot i * 3 + j, 30 slots in all, the
                // same as MAX_SKIN. The key appends the ship number, then the skin number: ship 2,
                // skin 3 is slot 5, key SKIN + "23". Skins are read only as strings.
                data.skinDC[i * 3 + j] = PlayerPrefs.GetString(GAMESTATE.SKIN + (i + 1) + (j + 1));
            }
        }
        return data;
    }

    /// <summary>
    /// Null input writes nothing and skips Save; deviceId is never written back.
    /// </summary>
    public static void SetAllPlayerPrefData(SyncData data)
    {
        if (data == null)
        {
            return;
        }
        // Each key goes to SetEncoded with its string form and its int form; SetEncoded decides
        // which one is stored.
        SetEncoded(GAMESTATE.GOLD, data.goldDC, data.gold);
        SetEncoded(GAMESTATE.CRYSTAl, data.CrystalDC, data.crystals);
        SetEncoded(GAMESTATE.LEVEL, data.LevelDC, data.level);
        SetEncoded(GAMESTATE.VIP_POINT, data.vipPointDC, data.vipPoint);
        SetEncoded(GAMESTATE.VIP, data.vipDC, data.vip);
        SetEncoded(GAMESTATE.PVP_POINT, data.pvpPointDC, data.rankPoint);
        SetEncoded(GAMESTATE.LEVEL_BOSS, data.levelBossDC, data.levelBoss);
        SetEncoded(GAMESTATE.CARD_SUPER_TIME, data.cardSuperTimeDC, data.superTimeCard);
        SetEncoded(GAMESTATE.CARD_DAMAGE, data.cardDamageDC, data.damageCard);
        SetEncoded(GAMESTATE.CARD_POWER, data.cardPowerDC, data.powerCard);
        SetEncoded(GAMESTATE.CARD_SLOW_BULLET, data.cardSlowBulletDC, data.slowBulletCard);
        SetEncoded(GAMESTATE.CARD_SLOW_ENEMY, data.cardSlowEnemyDC, data.slowEnemyCard);
        SetEncoded(GAMESTATE.CARD_SHEILD_TIME, data.cardSheildTimeDC, data.sheildTimeCard);
        SetEncoded(GAMESTATE.CARD_BOMB_DAME, data.cardBombDameDC, data.bomdamageCard);
        SetEncoded(GAMESTATE.CARD_DRONE_TIME, data.cardDroneTimeDC, data.cardDroneTime);
        SetEncoded(GAMESTATE.CARD_QUEST_DROP, data.cardQuesrDropDC, data.cardQuestDrop);
        SetEncoded(GAMESTATE.CARD_LUCKY_SHIP, data.cardLuckyShipDC, data.luckyShipCard);

        for (int i = 0; i < MAX_LEVEL; i++)
        {
            // Item reads slots through a guard, so a null or short array gives null and 0 for
            // missing slots instead of throwing.
            SetEncoded(GAMESTATE.PASS_CAMPAIGN + (i + 1), Item(data.PassCampaignDC, i), Item(data.passCampains, i));
        }
        for (int i = 0; i < MAX_DRONE; i++)
        {
            SetEncoded(GAMESTATE.MINI_SHIP + (i + 1), Item(data.miniShipDC, i), Item(data.ownedMiniships, i));
            SetEncoded(GAMESTATE.POWER_MINI_SHIP + (i + 1), Item(data.powerMiniShipDC, i), Item(data.powerMiniships, i));
        }
        for (int i = 0; i < 10; i++)
        {
            SetEncoded(UpgradeWP.GetSpaceShipPrefsNew(i + 1), Item(data.spaceShipDC, i), Item(data.ownedShips, i));
            SetEncoded(GAMESTATE.LIMIT_POWER + (i + 1), Item(data.limitPowerDC, i), Item(data.litmitPowers, i));
            SetEncoded(GAMESTATE.POWER_UP_SHIP + (i + 1), Item(data.powerUpDC, i), Item(data.powerUpSpaceships, i));
            for (int j = 0; j < 3; j++)
            {
                // Skins have only a string form. A null or empty one is skipped, so the stored
                // skin stays.
                string skin = Item(data.skinDC, i * 3 + j);
                if (!string.IsNullOrEmpty(skin))
                {
                    PlayerPrefs.SetString(GAMESTATE.SKIN + (i + 1) + (j + 1), skin);
                }
            }
        }
        // Unlike the guarded values above, this value and itemSale are always written, so a 0 in
        // data overwrites the stored value.
        PlayerPrefs.SetInt(Player.PREF_FIRST_TUTORIAL_PASS, data.firstTutorialPass);
        // Example: data read on a device with no saved language carries -1, so this device keeps
        // its own setting.
        if (data.language >= 0)
        {
            PlayerPrefs.SetInt(PREF_LANGUAGE, data.language);
        }
        PlayerPrefs.SetInt("ItemSale", data.itemSale);
        // One Save after all the writes flushes the whole batch to disk.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A non-empty string form is stored verbatim unless GAMESTATE.isUseDataDecode is set.
    /// Otherwise the int goes through DecodeData.Set, but only when it is above 0 or the key is
    /// absent. Example: incoming gold 0 with no string, while the key exists, writes nothing, so
    /// local gold survives. Gold 0 under a fresh key is written.
    /// </summary>
    private static void SetEncoded(string key, string encoded, int value)
    {
        if (!string.IsNullOrEmpty(encoded) && !GAMESTATE.isUseDataDecode)
        {
            PlayerPrefs.SetString(key, encoded);
        }
        else if (value > 0 || !PlayerPrefs.HasKey(key))
        {
            DecodeData.Set(key, value);
        }
    }

    /// <summary>
    /// A null array or an index past the end gives null; callers pass only indices of 0 and up.
    /// </summary>
    private static string Item(string[] array, int index)
    {
        return array != null && index < array.Length ? array[index] : null;
    }

    /// <summary>
    /// The same guard for int arrays, giving 0 when the slot is missing.
    /// </summary>
    private static int Item(int[] array, int index)
    {
        return array != null && index < array.Length ? array[index] : 0;
    }
}
