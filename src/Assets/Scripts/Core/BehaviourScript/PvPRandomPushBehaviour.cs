/*
 * Defines the request and response types for random PvP traffic and random PvP info, plus the two
 * behaviours that post them over HTTP. The traffic behaviour sends the player's ship and reports
 * idx and shipId. The info behaviour sends an empty request and reports the enable and ontime
 * flags together with one remaining duration in milliseconds.
 */
using System;
using UnityEngine;

/// <summary>
/// Carries no fields beyond its request type.
/// </summary>
public class ReadPvPRandomInfoRequest : BraroTo.Message.BaseRequest
{
    public ReadPvPRandomInfoRequest() : base(BraroTo.Message.AbiRequestType.READ_PVP_RANDOM_INFO)
    {
    }
}

public class ReadPvPRandomInfoResponse: BraroTo.Message.BaseResponse
{
    public bool enable;
    public bool ontime;
    /// <summary>
    /// Only one of tillEndMs and tillNextMs reaches the info callback, and ontime decides which
    /// one.
    /// </summary>
    public long tillEndMs;
    public long tillNextMs;
}

public class PvPRandomTrafficRequest : BraroTo.Message.BaseRequest
{
    public PvPRandomTrafficRequest() : base(BraroTo.Message.AbiRequestType.PVP_RANDOM_TRAFFIC)
    {
    }

    public UserShip data;
}

/// <summary>
/// Inherits idx, msg and actionLink and adds ship and skin ids.
/// </summary>
public class PvPRandomTrafficResponse : BraroTo.Message.Impl.PvPBalance.PvPBalanceTrafficResponse
{
    public int shipId;
    public int skinId;
}

namespace BraroTo
{
    public class PvPRandomTrafficBehaviour : RequestBehaviour<PvPRandomTrafficRequest, PvPRandomTrafficResponse>
    {
        private Action<int,int> callback;

        public void Request(UserShip userShip, Action<int, int> callback = null)
        {
            this.callback = callback;
            PvPRandomTrafficRequest data = new PvPRandomTrafficRequest();
            data.data = userShip;
            this.PostRequest(data, MsType.Http, Priority.High);
        }

        public override void OnError(string OnError)
        {
            if (this.callback != null)
            {
                this.callback(-1, -1);
            }
        }

        public override void Process(PvPRandomTrafficResponse data)
        {
            if (this.callback != null)
            {
                if (data.status == 0)
                    this.callback(data.idx, data.shipId);
                else
                    this.callback(-1, -1);
            }
        }
    }

    public class ReadPvPRandomInfoBehaviour : RequestBehaviour<ReadPvPRandomInfoRequest, ReadPvPRandomInfoResponse>
    {
        /// <summary>
        /// Receives enable, ontime and the chosen remaining milliseconds, in that order.
        /// </summary>
        private Action<bool, bool, long> callback;

        public void Request(Action<bool, bool, long> callback = null)
        {
            this.callback = callback;

            ReadPvPRandomInfoRequest data = new ReadPvPRandomInfoRequest();
            this.PostRequest(data, MsType.Http, Priority.Normal);
        }

        public override void OnError(string OnError)
        {
            if (this.callback != null)
            {
                this.callback(false, false, -1);
            }
        }

        public override void Process(ReadPvPRandomInfoResponse data)
        {
            if (this.callback != null)
            {
                if (data.status == 0)
                {
                    // Worked cases: enable with ontime gives tillEndMs, enable without ontime
                    // gives tillNextMs, and enable false gives 0. An error or a nonzero status
                    // gives -1 instead, so 0 and -1 tell a disabled mode apart from a failed read.
                    var tillMs = 0L;
                    if (data.enable)
                    {
                        if (data.ontime)
                            tillMs = data.tillEndMs;
                        else 
                            tillMs = data.tillNextMs;
                    }
                    BPDebug.LogMessage("llllllll " + data.enable + " " + tillMs);
                    this.callback(data.enable, data.ontime, tillMs);
                }
                else
                    this.callback(false, false, -1);
            }
        }
    }
}
