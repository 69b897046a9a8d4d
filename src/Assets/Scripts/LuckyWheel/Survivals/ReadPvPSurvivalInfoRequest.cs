/*
 * Declares the request and response payloads for the two non-clan survival calls: reading event
 * info and sending traffic points. Each request passes its own AbiRequestType value to the
 * BaseRequest constructor. Each response inherits the status field that the behaviours test
 * against 0.
 */
using System;
using BraroTo.Message;

[Serializable]
public class ReadPvPSurvivalInfoRequest : BaseRequest
{
    public ReadPvPSurvivalInfoRequest() : base(AbiRequestType.READ_PVP_SURVIVAL_INFO)
    {

    }
    public string id { get; set; }
}

[Serializable]
public class ReadPvPSurvivalInfoResponse : BaseResponse
{
    public ReadPvPSurvivalInfoResponse()
    {

    }
    public bool enable { get; set; }
    public bool ontime { get; set; }
    public long tillEndMs { get; set; }
    public long tillNextMs { get; set; }
}

[Serializable]
public class PvPSurvivalTrafficRequest : BaseRequest
{
    public PvPSurvivalTrafficRequest() : base(AbiRequestType.PVP_SURVIVAL_TRAFFIC)
    {

    }
    public string id { get; set; }
    public int point { get; set; }
}

[Serializable]
public class PvPSurvivalTrafficResponse : BaseResponse
{
    public PvPSurvivalTrafficResponse()
    {

    }
    public int rangeId { get; set; }
}
