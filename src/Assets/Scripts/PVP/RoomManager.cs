/*
 * Room-scene controller for PvP matches. On Start it tells the game-flow handler that the room has
 * loaded, then reacts to flow events: it locks leaving, loads the match scene or shows a join
 * error. It also builds the local player's data record and fills the profile slots on each
 * player-data update. From those updates it works out the points the local player would gain or
 * lose, kept in static fields for other code to read. Static helpers pick a combat-power bracket,
 * check connectivity and map ship numbers to their chosen skin.
 */
using ABIPlugins;
using System.Collections.Generic;
using UnityEngine;

public class RoomManager : PvPRoomMonoBehaviour
{
    /// <summary>
    /// Points for a win and for a loss of the current match, set by CalcEndPoints on player-list
    /// updates. They keep their last values when a list has no local player or no opponent.
    /// </summary>
    public static int winPointEnd;
    public static int losePointEnd;
    /// <summary>
    /// Id of the opponent in two-player rooms; it is empty when that player's id is null.
    /// </summary>
    public static string opponentId = string.Empty;
    /// <summary>
    /// Cleared once all players have joined the room, and set again when joining fails.
    /// </summary>
    public static bool isCanLeaveRoom = true;

    /// <summary>
    /// Upper bounds of the brackets used when the remote config gives no ranges; see CalcCPRange.
    /// </summary>
    private static readonly float[] defaultCombatPowerRanges = new float[] { 90000, 170000, 300000, 450000 };

    public PvPPlayerProfile[] playerProfiles;

    void Start()
    {
        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.LoadRoomCompleted);
    }

    /// <summary>
    /// Builds five names from LeagueType values 1 to 5, each with " League" appended; value 0 is
    /// never used.
    /// </summary>
    public static string[] LeagueName()
    {
        string[] names = new string[5];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = ((LeagueType)(i + 1)).ToString() + " League";
        }
        return names;
    }

    /// <summary>
    /// Returns the 1-based bracket whose bound the player's combat power is below. It uses the
    /// remote config ranges when they are set and non-empty. Example with the defaults: 200000 is
    /// not below 90000 or 170000 but is below 300000, so i is 2 and the result is (CPRange)3. Power
    /// of 450000 or more passes every bound and gets ranges.Length + 1, which is 5 here, capped at
    /// the value of CPRange.Range_5.
    /// </summary>
    public static CPRange CalcCPRange()
    {
        float[] ranges = defaultCombatPowerRanges;
        if (CrossAdsManager.Instance.Config != null && CrossAdsManager.Instance.Config.combatPowerPvPRanges != null
            && CrossAdsManager.Instance.Config.combatPowerPvPRanges.Length > 0)
        {
            ranges = CrossAdsManager.Instance.Config.combatPowerPvPRanges;
        }
        for (int i = 0; i < ranges.Length; i++)
        {
            if (ItemManager.combatPower < ranges[i])
            {
                return (CPRange)(i + 1);
            }
        }
        return (CPRange)Mathf.Min(ranges.Length + 1, (int)CPRange.Range_5);
    }

    /// <summary>
    /// Shows the localized no-internet dialog and returns false when the device reports no
    /// reachability; otherwise it returns true without a dialog.
    /// </summary>
    public static bool CheckConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Takes a 0-based ship index and returns the skin index saved for that ship. Indexes outside 0
    /// to 9 give 0.
    /// </summary>
    public static int GetSkillSpaceShip(int shipIndex)
    {
        switch (shipIndex + 1)
        {
            case 1: return ItemManager.indexSkinSpaceship1;
            case 2: return ItemManager.indexSkinSpaceship2;
            case 3: return ItemManager.indexSkinSpaceship3;
            case 4: return ItemManager.indexSkinSpaceship4;
            case 5: return ItemManager.indexSkinSpaceship5;
            case 6: return ItemManager.indexSkinSpaceship6;
            case 7: return ItemManager.indexSkinSpaceship7;
            case 8: return ItemManager.indexSkinSpaceship8;
            case 9: return ItemManager.indexSkinSpaceship9;
            case 10: return ItemManager.indexSkinSpaceship10;
            default: return 0;
        }
    }

    /// <summary>
    /// Builds the local player's record from saved prefs and ItemManager state. It also stores the
    /// record in PvPGameManager.playerData before returning it.
    /// </summary>
    public static PvPPlayerData CreatePlayerData(int maxPlayer, bool isTeam)
    {
        PvPPlayerData data = new PvPPlayerData();
        string userId = string.Empty;
        // GetOrRandomUserId fills userId by reference, starting from an empty string.
        AlriRelPvPLeaderBoard.GetOrRandomUserId(ref userId);
        data.id = userId;
        data.isLocalPlayer = true;
        data.name = PlayerPrefs.GetString("NameUser", "NoName");
        data.countryCode = PlayerPrefs.GetString("countryCode", "empty");
        data.cp = ItemManager.combatPower;
        data.vip = ItemManager.vip;
        data.pvpPoint = DecodeData.Get(GAMESTATE.PVP_POINT, 0);
        // Team games read the win rate stored for 4 players; other games read the one for
        // maxPlayer.
        data.winPercent = Singleton<ItemManager>.Instance.GetWLPercent(isTeam ? 4 : maxPlayer);
        // ownedShip is 1-based: it is the random PvP ship index plus one, or ship 1 when random
        // ship is off. shipSkill converts it back to 0-based for GetSkillSpaceShip.
        data.ownedShip = ItemManager.IsPVPRandomShip() ? ItemManager.pvpRandomShip + 1 : 1;
        data.shipSkill = GetSkillSpaceShip(data.ownedShip - 1);
        // Ship 1 is always listed; each other ship up to MAX_SHIP is listed when its saved unlock
        // flag equals 1. Example: flags set for ships 3 and 5 give [1, 3, 5].
        List<int> ships = new List<int>();
        for (int i = 1; i <= CombatPowerManager.MAX_SHIP; i++)
        {
            if (i == 1 || DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0) == 1)
            {
                ships.Add(i);
            }
        }
        data.unlockedShips = ships.ToArray();
        // Each record starts with three lives and zeroed wave and time counters.
        data.life = 3;
        data.wave = 0;
        data.waveTime = 0;
        data.matchTime = 0;
        data.chatSenderID = string.Empty;
        // Arena win and heart counts are filled in only in arena mode; in other modes they keep
        // their default values.
        if (ItemManager.pvpMode == PvPMode.PVPArena)
        {
            PVPArenaControler arena = new PVPArenaControler();
            data.arenaWin = arena.GetTotalWin();
            data.arenaRemainHeart = arena.GetRemainHeart();
        }
        // Clan fields are set only when the player is in a clan with loaded info. Otherwise
        // clanName is made empty and the avatar fields keep their defaults.
        if (GAMESTATE.isClan && GAMESTATE.clanInfo != null)
        {
            data.clanAvatar = GAMESTATE.clanInfo.avatar;
            data.clanAvatarVip = GAMESTATE.clanInfo.avatarVip;
            data.clanName = GAMESTATE.clanInfo.name;
        }
        else
        {
            data.clanName = string.Empty;
        }
        PvPGameManager.playerData = data;
        return data;
    }

    public override void OnSomePlayerDataChangeEvent(PvPPlayerData[] listPlayerDatas, DataIn dataPlace)
    {
        UpdatePlayerListUI(listPlayerDatas, dataPlace);
    }

    /// <summary>
    /// Only these three events are handled; any other event is ignored.
    /// </summary>
    public override void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {
        switch (eventType)
        {
            case PvPGameFlowEvent.AllPlayerJoinedRoomDone:
                isCanLeaveRoom = false;
                break;
            case PvPGameFlowEvent.StartLoadingGameScene:
                // isPvP is set before the scene load is requested.
                GAMESTATE.isPvP = true;
                Singleton<WaitScene>.Instance.LoadScene(GameSceneName(TSingleton<PvPGameFlowHandler>.Instance.Config));
                break;
            case PvPGameFlowEvent.JoinRoomFailed:
                isCanLeaveRoom = true;
                SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_join_room_failed));
                break;
        }
    }

    /// <summary>
    /// Positive amounts are booked with the PvP collect source. Zero or negative amounts use the
    /// PvP spend source, and the signed amount is passed unchanged in both cases.
    /// </summary>
    public override void OnSubOrAddBetEvent(int betAmount, BetType betType)
    {
        if (betType == BetType.Crystal)
        {
            if (betAmount > 0) Singleton<GoldInapp>.Instance.UpdateCrystal(betAmount, CollectCrystal.PvP);
            else Singleton<GoldInapp>.Instance.UpdateCrystal(betAmount, SpendCrystal.PvP);
        }
        else
        {
            if (betAmount > 0) Singleton<GoldInapp>.Instance.UpdateGold(betAmount, CollectGold.PvP);
            else Singleton<GoldInapp>.Instance.UpdateGold(betAmount, SpendGold.PvP);
        }
    }

    /// <summary>
    /// Slot i shows player i. Slots past the end of the list, or with a null entry, are cleared,
    /// and null slots are skipped. A null list changes nothing, including the end points.
    /// </summary>
    public virtual void UpdatePlayerListUI(PvPPlayerData[] listPlayerDatas, DataIn dataPlace)
    {
        if (listPlayerDatas == null)
        {
            return;
        }
        for (int i = 0; i < playerProfiles.Length; i++)
        {
            if (playerProfiles[i] == null)
            {
                continue;
            }
            if (i < listPlayerDatas.Length && listPlayerDatas[i] != null)
            {
                playerProfiles[i].SetData(listPlayerDatas[i]);
            }
            else
            {
                playerProfiles[i].ClearData();
            }
        }
        CalcEndPoints(listPlayerDatas);
    }

    /// <summary>
    /// The first local player found counts as the local player. Every other non-null entry,
    /// including any further local one, counts as an opponent.
    /// </summary>
    private void CalcEndPoints(PvPPlayerData[] listPlayerDatas)
    {
        PvPGameConfig config = TSingleton<PvPGameFlowHandler>.Instance.Config;
        if (config == null)
        {
            return;
        }
        PvPPlayerData me = null;
        List<PvPPlayerData> opponents = new List<PvPPlayerData>();
        for (int i = 0; i < listPlayerDatas.Length; i++)
        {
            if (listPlayerDatas[i] == null)
            {
                continue;
            }
            if (listPlayerDatas[i].isLocalPlayer && me == null)
            {
                me = listPlayerDatas[i];
            }
            else
            {
                opponents.Add(listPlayerDatas[i]);
            }
        }
        // Without a local player and at least one opponent there is no result, so the static
        // points keep their last values.
        if (me == null || opponents.Count == 0)
        {
            return;
        }
        PVPPointCalculator calculator = new PVPPointCalculator();
        CPRange cpRange = CalcCPRange();
        // Two-player rooms use the first opponent, and a non-empty room password is passed as
        // isCreateRoom.
        if (config.maxPlayer == 2)
        {
            PvPPlayerData opponent = opponents[0];
            opponentId = opponent.id ?? string.Empty;
            bool isCreateRoom = !string.IsNullOrEmpty(config.password);
            winPointEnd = calculator.GetPVP2WinPoint(isCreateRoom, cpRange, me.pvpPoint, opponentId, opponent.pvpPoint);
            losePointEnd = calculator.GetPVP2LosePoint(isCreateRoom, cpRange, me.pvpPoint, opponentId, opponent.pvpPoint);
        }
        else if (opponents.Count >= 3)
        {
            // Other room sizes need at least three opponents, and only the first three of them are
            // used. With one or two opponents the points stay unchanged.
            int[] optPoints = new int[] { opponents[0].pvpPoint, opponents[1].pvpPoint, opponents[2].pvpPoint };
            winPointEnd = calculator.GetPVP4WinPoint(cpRange, optPoints);
            losePointEnd = calculator.GetPVP4LosePoint(cpRange, optPoints);
        }
    }

    /// <summary>
    /// maxPlayer 4 picks the team or the free-for-all four-player scene from the handler's mode.
    /// Other sizes choose by pvpType, with MultiPlayerGame as the fallback.
    /// </summary>
    private static string GameSceneName(PvPGameConfig config)
    {
        if (config.maxPlayer == 4)
        {
            return TSingleton<PvPGameFlowHandler>.Instance.mode == PVPMode.PVPTeam ? "4PlayerTeamGame" : "4PlayerGame";
        }
        if (config.pvpType == PVPType.PvP1vs1Clan)
        {
            return "ClanMultiPlayerGame";
        }
        if (config.pvpType == PVPType.PVP1vs1ClanTour)
        {
            return "MultiClanTour";
        }
        return "MultiPlayerGame";
    }
}
