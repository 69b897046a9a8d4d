/*
 * Holds one PvP player's profile and match state, and converts it to and from a Photon Hashtable
 * keyed by the short strings in PvPConst. CreateData stores the fields under those keys. Parse
 * reads them back into a new instance: twelve keys are required, and the rest are read only when
 * present, otherwise keeping defaults. CompareTo orders players by cp, highest first, and breaks
 * ties by id.
 */
using System;
using UnityEngine;

public class PvPPlayerData : UserBase
{
    /// <summary>
    /// Set from ID_KEY by Parse, or to an empty string when that key is missing. CompareTo uses it
    /// as the tie-break.
    /// </summary>
    public string id;
    
    public bool isDefeat;
    /// <summary>
    /// Stored as a boxed float, so Parse's (float) cast fails if the value arrives as any other
    /// numeric type.
    /// </summary>
    public float matchTime;
    public int teamId;
    /// <summary>
    /// Neither this nor isLocalPlayer is written by CreateData or read by Parse, so both stay at
    /// their defaults on a parsed player and have to be set separately.
    /// </summary>
    public int localPosIndex;   // index của player trong mảng tất cả player, khác với master index
    
    public int pvpPoint;
    public bool isReplay;

    public string name;
    public int cp;
    public int winPercent;
    public int ownedShip;
    public int[] unlockedShips;

    public int shipSkill;
    public int[] unlockedSkins;
    public string countryCode;

    public int wave;
    public int life;
    public int waveTime;
    public int vip;

    public int chatCode;
    public bool chatAfterMacth;
    public bool replayAfterMath;
    public string chatSenderID;
    public int arenaWin; // Arena mode: số trận win trong arena
    public int arenaRemainHeart; // Arena mode: số heart còn sót lại trong 1 series arena
    
    public bool isLocalPlayer;
    
    public int clanAvatar;
    public int clanAvatarVip;
    public string clanName;
    public int winPoint;
    public bool isSuperWingPVP;

    /// <summary>
    /// Builds a fresh instance from a received hashtable. Each value is unboxed with a direct cast,
    /// so the stored type must match the field type exactly; for example, an int cast on a long
    /// value throws.
    /// </summary>
    public static PvPPlayerData Parse(ExitGames.Client.Photon.Hashtable hashtable)
    {
        PvPPlayerData data = new PvPPlayerData();
        // These twelve reads have no ContainsKey check, so a missing key or a value of the wrong
        // type makes Parse throw instead of returning partial data.
        data.isDefeat = (bool)hashtable[PvPConst.DEFEATED_KEY];
        data.matchTime = (float)hashtable[PvPConst.MATCH_TIME_KEY];
        data.name = (string)hashtable[PvPConst.NAME_KEY];
        data.pvpPoint = (int)hashtable[PvPConst.PVP_POIN_KEY];
        data.cp = (int)hashtable[PvPConst.CP_KEY];
        data.winPercent = (int)hashtable[PvPConst.WIN_PERCENTAGE_KEY];
        data.ownedShip = (int)hashtable[PvPConst.OWNER_SHIP_KEY];
        data.shipSkill = (int)hashtable[PvPConst.SHIP_SKILL_KEY];
        data.countryCode = (string)hashtable[PvPConst.COUNTRY_CODE_KEY];
        data.wave = (int)hashtable[PvPConst.WAVE_KEY];
        data.waveTime = (int)hashtable[PvPConst.WAVE_TIME_KEY];
        data.life = (int)hashtable[PvPConst.LIFE_KEY];
        
        // id and vip are optional, with explicit fallbacks: an empty string and 0. The fields
        // after them keep C# defaults when absent: 0, false or null.
        if (hashtable.ContainsKey(PvPConst.ID_KEY))
        {
            data.id = (string)hashtable[PvPConst.ID_KEY];
        }
        else
        {
            data.id = string.Empty;
        }

        if (hashtable.ContainsKey(PvPConst.VIP_KEY))
        {
            data.vip = (int)hashtable[PvPConst.VIP_KEY];
        }
        else
        {
            data.vip = 0;
        }

        // From here on, a missing key simply leaves the field unset. chatSenderID, clanName and
        // the two arrays then stay null, and callers have to allow for that.
        if (hashtable.ContainsKey(PvPConst.KEY_CHAT_CODE))
        {
            data.chatCode = (int)hashtable[PvPConst.KEY_CHAT_CODE];
        }
        
        if (hashtable.ContainsKey(PvPConst.KEY_REPLAY_AFTER_MATCH))
        {
            data.replayAfterMath = (bool)hashtable[PvPConst.KEY_REPLAY_AFTER_MATCH];
        }
        
        if (hashtable.ContainsKey(PvPConst.KEY_CHAT_AFTER_MATCH))
        {
            data.chatAfterMacth = (bool)hashtable[PvPConst.KEY_CHAT_AFTER_MATCH];
        }

        if (hashtable.ContainsKey(PvPConst.KEY_CHAT_SENDER_ID))
        {
            data.chatSenderID = (string)hashtable[PvPConst.KEY_CHAT_SENDER_ID];
        }
        
        if (hashtable.ContainsKey(PvPConst.KEY_ARENA_WIN))
        {
            data.arenaWin = (int)hashtable[PvPConst.KEY_ARENA_WIN];
        }
        
        if (hashtable.ContainsKey(PvPConst.KEY_ARENA_REMAIN_HEART))
        {
            data.arenaRemainHeart = (int)hashtable[PvPConst.KEY_ARENA_REMAIN_HEART];
        }
        
        if (hashtable.ContainsKey(PvPConst.KEY_TEAM_ID))
        {
            data.teamId = (int)hashtable[PvPConst.KEY_TEAM_ID];
        }
        
        if (hashtable.ContainsKey(PvPConst.KEY_REPLAY)) 
        {
            data.isReplay = (bool)hashtable[PvPConst.KEY_REPLAY];
        }
        
        if (hashtable.ContainsKey(PvPConst.KEY_UNLOCKED_SHIPS)) 
        {
            // The value must be a real int[] for this cast to succeed.
            data.unlockedShips = (int[])hashtable[PvPConst.KEY_UNLOCKED_SHIPS];
        }
        if (hashtable.ContainsKey(PvPConst.KEY_UNLOCKED_SKINS)) 
        {
            data.unlockedSkins = (int[])hashtable[PvPConst.KEY_UNLOCKED_SKINS];
        }
        
        if (hashtable.ContainsKey(PvPConst.KEY_AVATAR_CLAN)) 
        {
            data.clanAvatar = (int)hashtable[PvPConst.KEY_AVATAR_CLAN];
        }
        if (hashtable.ContainsKey(PvPConst.KEY_AVATAR_CLAN_VIP)) 
        {
            data.clanAvatarVip = (int)hashtable[PvPConst.KEY_AVATAR_CLAN_VIP];
        }
        if (hashtable.ContainsKey(PvPConst.KEY_CLAN_NAME)) 
        {
            data.clanName = (string)hashtable[PvPConst.KEY_CLAN_NAME];
        }
        if (hashtable.ContainsKey(PvPConst.KEY_WIN_POINT)) 
        {
            data.winPoint = (int)hashtable[PvPConst.KEY_WIN_POINT];
        }
        if (hashtable.ContainsKey(PvPConst.KEY_SUPER_WING_PVP)) 
        {
            data.isSuperWingPVP = (bool)hashtable[PvPConst.KEY_SUPER_WING_PVP];
        }

        return data;
    }

    /// <summary>
    /// Serializes a player for sending. Add is used on a new table, so each key is stored once.
    /// String and array fields are stored even when null, and Parse's casts turn such a null back
    /// into a null field without error.
    /// </summary>
    public static ExitGames.Client.Photon.Hashtable CreateData(PvPPlayerData playerData)
    {
        ExitGames.Client.Photon.Hashtable hashtable = new ExitGames.Client.Photon.Hashtable();
        hashtable.Add(PvPConst.DEFEATED_KEY, playerData.isDefeat); 
        hashtable.Add(PvPConst.MATCH_TIME_KEY, playerData.matchTime); 
        hashtable.Add(PvPConst.NAME_KEY, playerData.name); 
        hashtable.Add(PvPConst.PVP_POIN_KEY, playerData.pvpPoint); 
        hashtable.Add(PvPConst.CP_KEY, playerData.cp);
        hashtable.Add(PvPConst.WIN_PERCENTAGE_KEY, playerData.winPercent);
        hashtable.Add(PvPConst.OWNER_SHIP_KEY, playerData.ownedShip);
        hashtable.Add(PvPConst.SHIP_SKILL_KEY, playerData.shipSkill);
        hashtable.Add(PvPConst.COUNTRY_CODE_KEY, playerData.countryCode);
        hashtable.Add(PvPConst.WAVE_KEY, playerData.wave);
        hashtable.Add(PvPConst.WAVE_TIME_KEY, playerData.waveTime);
        hashtable.Add(PvPConst.LIFE_KEY, playerData.life);
        
        // vip and id are always written here, even though Parse treats them as optional.
        hashtable.Add(PvPConst.VIP_KEY, playerData.vip);
        
        hashtable.Add(PvPConst.ID_KEY, playerData.id);
        hashtable.Add(PvPConst.KEY_CHAT_CODE, playerData.chatCode);
        hashtable.Add(PvPConst.KEY_REPLAY_AFTER_MATCH, playerData.replayAfterMath);
        hashtable.Add(PvPConst.KEY_CHAT_AFTER_MATCH, playerData.chatAfterMacth);
        hashtable.Add(PvPConst.KEY_CHAT_SENDER_ID, playerData.chatSenderID);
        
        hashtable.Add(PvPConst.KEY_ARENA_WIN, playerData.arenaWin);
        hashtable.Add(PvPConst.KEY_ARENA_REMAIN_HEART, playerData.arenaRemainHeart);
        hashtable.Add(PvPConst.KEY_TEAM_ID, playerData.teamId);
        hashtable.Add(PvPConst.KEY_REPLAY, playerData.isReplay);
        
        hashtable.Add(PvPConst.KEY_UNLOCKED_SHIPS, playerData.unlockedShips);
        
        hashtable.Add(PvPConst.KEY_AVATAR_CLAN, playerData.clanAvatar);
        hashtable.Add(PvPConst.KEY_AVATAR_CLAN_VIP, playerData.clanAvatarVip);
        hashtable.Add(PvPConst.KEY_CLAN_NAME, playerData.clanName);
        hashtable.Add(PvPConst.KEY_WIN_POINT, playerData.winPoint);
        hashtable.Add(PvPConst.KEY_SUPER_WING_PVP, playerData.isSuperWingPVP);
        
        
        return hashtable;
    }

    /// <summary>
    /// The comparison runs other against this, which reverses the usual order. For example, this.cp
    /// 500 and other.cp 800 gives 1, so the 800-cp player sorts first. A null argument returns 1.
    /// Any other type throws ArgumentException.
    /// </summary>
    public override int CompareTo(object obj)
    {
        if (obj == null) return 1;

        PvPPlayerData otherPlayerData = obj as PvPPlayerData;
        if (otherPlayerData != null)
        {
            if (otherPlayerData.cp != this.cp)
                return otherPlayerData.cp.CompareTo(this.cp);
            // When cp is equal, ids are compared in the same reversed order, using
            // string.CompareTo and its culture-aware comparison. Parse always leaves id as at
            // least an empty string, so a parsed player has a non-null id to compare.
            return otherPlayerData.id.CompareTo(this.id);
        }
        else
            throw new ArgumentException("Object is not a PvPPlayerData");
    }
}
