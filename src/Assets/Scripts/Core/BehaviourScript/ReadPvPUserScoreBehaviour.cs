/*
 * Defines reward data and the message pairs for reading a player's PvP score and for claiming a
 * PvP reward. A seasonal entry groups several rewards under one point value. The score response
 * carries the player's own score, the enable and ontime flags, two millisecond durations, the
 * seasonal entries and a claimed count, and the claim response returns accept with a claimed
 * value.
 */
using System.Collections.Generic;
using BraroTo.Data;

public class PvPReward
{
    public PvPReward()
    {
    }

    public PvPRewardType rewardType { get; set; }
    public int amount { get; set; }
}

public class PvPRewardSeasonal
{
    public PvPRewardSeasonal()
    {
    }

    public int point { get; set; }
    public List<PvPReward> rewards { get; set; }
}

public class ReadPvPUserScoreRequest: BraroTo.Message.BaseRequest
{
    public ReadPvPUserScoreRequest() : base(BraroTo.Message.AbiRequestType.READ_PVP_USER_SCORE)
    {
    }

    public string id { get; set; }
}

public class ReadPvPUserScoreResponse: BraroTo.Message.BaseResponse
{
    public ReadPvPUserScoreResponse()
    {
    }

    public PvPUserScore mine { get; set; }
    public bool enable { get; set; }
    public bool ontime { get; set; }
    public long tillEndMs { get; set; }
    public long tillNextMs { get; set; }
    public List<PvPRewardSeasonal> rewardCfg { get; set; }
    public int claimed { get; set; }
}

public class ClaimPvPRewardRequest : BraroTo.Message.BaseRequest
{
    public ClaimPvPRewardRequest() : base(BraroTo.Message.AbiRequestType.CLAIM_PVP_REWARD)
    {
    }

    public string id { get; set; }
}

public class ClaimPvPRewardResponse: BraroTo.Message.BaseResponse
{
    public ClaimPvPRewardResponse()
    {
    }

    public bool accept { get; set; }
    public int claimed { get; set; }
}
