namespace BraroTo.Data
{
    public class SavedData
    {
        public SavedData() { }
    }
}
