/*
 * Declares a FETCH_RANDOM_CLAN request with a user id and integer level, gold and size values; its
 * response inherits the clans list from SearchClanResponse and adds nothing.
 */
using UnityEngine;

namespace Clan
{
    public class FetchRandomClanRequest : ClanBaseRequest
    {
        public FetchRandomClanRequest()
            : base(ClanRequestType.FETCH_RANDOM_CLAN)
        {
        }
        public string userId { get; set; }
        public int level { get; set; }
        public int gold { get; set; }
        public int size { get; set; }
    }

    public class FetchRandomClanResponse : SearchClanResponse
    {
        public FetchRandomClanResponse()
        {
        }
    }
}
