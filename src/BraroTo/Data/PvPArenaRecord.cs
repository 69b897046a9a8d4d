namespace BraroTo.Data
{
    public class PvPArenaRecord
    {
        public PvPArenaRecord() { }
    }
}
