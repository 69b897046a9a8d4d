namespace BraroTo.Data
{
    public class Reward
    {
        public Reward() { }
    }
}
