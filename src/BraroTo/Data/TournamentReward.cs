/*
 * Holds a list of Reward entries; the list is null until something assigns it.
 */
using System.Collections.Generic;

namespace BraroTo.Data
{
    public class TournamentReward
    {
        public TournamentReward() { }

        public List<Reward> rewards { get; set; }
    }
}
