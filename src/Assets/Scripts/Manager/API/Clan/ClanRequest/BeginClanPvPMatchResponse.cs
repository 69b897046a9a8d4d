/*
 * Reply to a match start, holding only the inherited status field.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class BeginClanPvPMatchResponse : ClanBaseResponse
    {
        public BeginClanPvPMatchResponse() { }
    }
}
