/*
 * Empty data class with only a parameterless constructor and no fields.
 */
namespace BraroTo.Data
{
    public class PvPUserScore
    {
        public PvPUserScore() { }
    }
}
