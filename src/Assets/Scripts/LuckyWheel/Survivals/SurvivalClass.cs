/*
 * Declares the serializable clan-channel payloads for PvP survival: request and response pairs for
 * join, push data, trap and leave, plus the room, trap and user records they carry. Each request
 * hands its own ClanRequestType to the ClanBaseRequest constructor. Each response derives from
 * ClanBaseResponse, whose status the matching behaviour checks for 0 before calling the success
 * handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class JoinPvPSurvivalRequest : Clan.ClanBaseRequest
{
    public JoinPvPSurvivalRequest() : base(Clan.ClanRequestType.JOIN_PVP_SURVIVAL)
    {

    }
    public string id { get; set; }
    public string name { get; set; }
    public int rangeId { get; set; }
}

/// <summary>
/// The join reply holds the assigned room and a point value.
/// </summary>
[Serializable]
public class JoinPvPSurvivalResponse : Clan.ClanBaseResponse
{
    public JoinPvPSurvivalResponse()
    {
    }
    public PvPSurvivalRoom room { get; set; }
    public int point { get; set; }
}


[System.Serializable]
public class PushDataPvPSurvivalRequest : Clan.ClanBaseRequest
{
    public PushDataPvPSurvivalRequest() : base(Clan.ClanRequestType.PUSH_DATA_PVP_SURVIVAL)
    {

    }

    public PvPSurvivalUser data { get; set; }
    public string roomId { get; set; }
}

/// <summary>
/// Besides the status, the push reply can return the updated room and a trap entry.
/// </summary>
[Serializable]
public class PushDataPvPSurvivalResponse : Clan.ClanBaseResponse
{
    public PushDataPvPSurvivalResponse()
    {
    }
    public PvPSurvivalRoom room { get; set; }
    public PvPSurvivalTrap trap { get; set; }
}

[Serializable]
public class TrapPvPSurvivalRequest : Clan.ClanBaseRequest
{
    public TrapPvPSurvivalRequest() : base(Clan.ClanRequestType.TRAP_PVP_SURVIVAL)
    {

    }

    public PvPSurvivalTrap trap { get; set; }

}

/// <summary>
/// It declares no members of its own, so success or failure is read only from the inherited status.
/// </summary>
[Serializable]
public class TrapPvPSurvivalResponse : Clan.ClanBaseResponse
{

}

[System.Serializable]
public class LeavePvPSurvivalRequest : Clan.ClanBaseRequest
{
    public LeavePvPSurvivalRequest() : base(Clan.ClanRequestType.LEAVE_PVP_SURVIVAL)
    {

    }

    public string id { get; set; }

    public string roomId { get; set; }

}

[System.Serializable]
public class LeavePvPSurvivalResponse : Clan.ClanBaseResponse
{
    public LeavePvPSurvivalResponse()
    {
    }
}

/// <summary>
/// Room snapshot returned by both the join and push replies; alive is a separate field sent with
/// the room, not a count derived here from the users' dead flags.
/// </summary>
[System.Serializable]
public class PvPSurvivalRoom
{
    public string roomId { get; set; }
    public RoomStatus roomStatus { get; set; }
    public System.Int64 beginTime { get; set; }
    public List<PvPSurvivalUser> users { get; set; }
    public int alive { get; set; }
    public List<int> trapWaves { get; set; }
    public int restrictWave { get; set; }
    public long restrictTime { get; set; }
}

[System.Serializable]
public class PvPSurvivalTrap
{
    public string id { get; set; }
    public string name { get; set; }
    public int trapId { get; set; }
}

/// <summary>
/// Per-player record used both as the push payload and inside room user lists; SurvivalGameManager
/// builds it with wave 1.
/// </summary>
[System.Serializable]
public class PvPSurvivalUser
{
    public string id { get; set; }
    public string name { get; set; }
    public int wave { get; set; }
    public bool dead { get; set; }
}
