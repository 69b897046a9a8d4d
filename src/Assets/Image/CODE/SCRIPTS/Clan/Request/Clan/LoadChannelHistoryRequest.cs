/*
 * Declares a LOAD_CHANNEL_HISTORY request keyed by channel name rather than user id; its response
 * also has a channelName field and returns a list of ChannelMsg records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Clan
{
    public class LoadChannelHistoryRequest : ClanBaseRequest
    {
        public LoadChannelHistoryRequest()
            : base(ClanRequestType.LOAD_CHANNEL_HISTORY)
        {
        }
        public string channelName { get; set; }
    }

    public class LoadChannelHistoryResponse : ClanBaseResponse
    {
        public string channelName;
        public LoadChannelHistoryResponse()
        {
        }
        public List<ChannelMsg> records { get; set; }
    }
}
