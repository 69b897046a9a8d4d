namespace BraroTo.Data
{
    public class UserScore
    {
        public UserScore() { }
    }
}
