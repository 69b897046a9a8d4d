/*
 * Declares two message pairs. One reads a user's PvP history by sending id, skip and limit and
 * returns records with a total, and the other stores one history record. Each request passes its
 * own request type to the base constructor, and the store response carries nothing beyond the base
 * response.
 */
using System.Collections.Generic;
using BraroTo.Data;

namespace BraroTo
{
    public class ReadPvPUserHistoryRequest : BraroTo.Message.BaseRequest
    {
        public ReadPvPUserHistoryRequest() : base(BraroTo.Message.AbiRequestType.READ_PVP_USER_HISTORY)
        {
        }

        public string id { get; set; }
        public int skip { get; set; }
        public int limit { get; set; }
    }

    public class ReadPvPUserHistoryResponse : BraroTo.Message.BaseResponse
    {
        public ReadPvPUserHistoryResponse()
        {
        }

        public List<PvPUserHistory> records { get; set; }
        public int total { get; set; }
    }

    public class StorePvPUserHistoryRequest : BraroTo.Message.BaseRequest
    {
        public StorePvPUserHistoryRequest() : base(BraroTo.Message.AbiRequestType.STORE_PVP_USER_HISTORY)
        {
        }

        public PvPUserHistory record { get; set; }
    }

    public class StorePvPUserHistoryResponse : BraroTo.Message.BaseResponse
    {
        public StorePvPUserHistoryResponse()
        {
        }
    }
}
