/*
 * Reuses the traffic response shape, and the matching behaviour reads only status and idx.
 */
namespace BraroTo.Message.Impl.PvPBalance
{
    public class PvPArenaMatchingResponse : PvPBalanceTrafficResponse
    {
    }
}
