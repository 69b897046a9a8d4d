/*
 * Sent aid page, same shape as the clan aid fetch reply: records and total.
 */
using System.Collections.Generic;

namespace Clan
{
    public class FetchSentClanAidResponse : ClanBaseResponse
    {
        public FetchSentClanAidResponse()
        {
        }

        public List<ClanAid> records { get; set; }
        public int total { get; set; }
    }
}
