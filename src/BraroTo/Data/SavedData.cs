/*
 * Saved-game record that pairs an id with its data held as one string.
 */
namespace BraroTo.Data
{
    public class SavedData
    {
        public SavedData() { }

        public string id { get; set; }
        public string data { get; set; }
    }
}
