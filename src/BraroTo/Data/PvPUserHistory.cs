namespace BraroTo.Data
{
    public class PvPUserHistory
    {
        public PvPUserHistory() { }
    }
}
