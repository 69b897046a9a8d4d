/*
 * One page of ClanAid records with a total count beside it.
 */
using System.Collections.Generic;

namespace Clan
{
    public class FetchClanAidResponse : ClanBaseResponse
    {
        public FetchClanAidResponse()
        {
        }

        public List<ClanAid> records { get; set; }
        public int total { get; set; }
    }
}
