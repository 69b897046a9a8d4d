/*
 * Returns the arena record list and a rank string, and on failure both arrive in the behaviour's
 * callback as null.
 */
using System.Collections.Generic;
using BraroTo.Data;


namespace BraroTo.Message.Impl.PvPBalance
{
    public class ReadTopPvPArenaResponse : BaseResponse
    {
        public ReadTopPvPArenaResponse()
        {
        }

        public List<PvPArenaRecord> records { get; set; }
        public string rank { get; set; }
    }
}
