namespace BraroTo.Data
{
    public class PvPHistory
    {
        public PvPHistory() { }
    }
}
