/*
 * Static PvP helpers for a quick-play popup that build the matchmaking room filter, check entry
 * conditions and show shortage dialogs. Full-skill players get a single super-league room code
 * chosen by room size and type. Other players get the filter that CombatPowerManager derives from
 * the remote combat-power ranges. Entry checks show a localized dialog for the first failing
 * condition and return false.
 */
using System;
using ABIPlugins;
using Localization;

public class UIQuickPlay1vs1 : SingletonPopup<UIQuickPlay1vs1>
{
    public static void GetQuickRoomFilter(PvPGameConfig config, int combatPower, Action<int[]> callback)
    {
        int[] roomFilter;
        if (ItemManager.isPvpFullSkill)
        {
            int superCode = PvPConst.SUPER_LEAGUE_ROOM_CODE_1vs1;
            if (config.maxPlayer == 4)
            {
                // In four-player rooms both 2vs2 types use the 2vs2 code and every other type uses
                // the 1vs3 code; other room sizes keep the 1vs1 code.
                superCode = config.pvpType == PVPType.PvP2vs2 || config.pvpType == PVPType.PvP2vs2Super
                    ? PvPConst.SUPER_LEAGUE_ROOM_CODE_2vs2 : PvPConst.SUPER_LEAGUE_ROOM_CODE_1vs3;
            }
            roomFilter = new int[] { superCode };
        }
        else
        {
            // ranges stays null when the remote config is missing, and it is passed to
            // CombatPowerManager as it is.
            float[] ranges = null;
            if (CrossAdsManager.Instance.Config != null)
            {
                ranges = CrossAdsManager.Instance.Config.combatPowerPvPRanges;
            }
            CombatPowerManager combatPowerManager = new CombatPowerManager();
            int range = combatPowerManager.GetPvPRangeByCombat(combatPower, ranges);
            roomFilter = combatPowerManager.GetDevideCPRange(ranges, range);
        }
        // The filter index is reset to 0 before the callback runs; the callback is called
        // synchronously, and a null callback is skipped.
        config.roomFilterIndex = 0;
        if (callback != null)
        {
            callback(roomFilter);
        }
    }

    /// <summary>
    /// Created rooms always use the single filter value 0.
    /// </summary>
    public static int[] GetCreateRoomFilter()
    {
        return new int[] { 0 };
    }

    public static bool CheckPlayCondition(int level, int combatPower = 0)
    {
        // Checks run in order: connection, then campaign level, then combat power, so only the
        // first failure shows a dialog.
        if (!RoomManager.CheckConnection())
        {
            return false;
        }
        // Example: level 5 needs a saved level of at least 5, and the dialog is passed 4.
        if (DecodeData.Get(GAMESTATE.LEVEL, 0) < level)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_pass_x_lv_campaign_first, level - 1));
            return false;
        }
        if (ItemManager.combatPower < combatPower)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_cp_at_least_x, combatPower));
            return false;
        }
        return true;
    }

    public static bool CheckCPCrazyMode(int crystal, int combatPower)
    {
        // Combat power is checked first; after that, GoldInapp.CheckCrystal decides on the crystal
        // cost and its result is returned as it is.
        if (ItemManager.combatPower < combatPower)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_cp_at_least_x, combatPower));
            return false;
        }
        return Singleton<GoldInapp>.Instance.CheckCrystal(crystal);
    }

    public static void ShowNotEnoghGold()
    {
        // Confirming opens DialogInapp with argument 0; the crystal variant below passes 3.
        SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_you_not_enough_gold),
            () => { SingletonPopup<DialogInapp>.Instance.Show(0, true); });
    }

    public static void ShowNotEnoughCrystal()
    {
        SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_you_not_enough_crystal),
            () => { SingletonPopup<DialogInapp>.Instance.Show(3, true); });
    }
}
