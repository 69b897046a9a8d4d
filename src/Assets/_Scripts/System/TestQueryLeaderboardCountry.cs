/*
 * Adds the country-scoped entry point to the shared leaderboard query.
 */
using System;

public class TestQueryLeaderboardCountry : TestQueryLeaderboard
{
    public void RequestLeaderBoardCountry(Action<bool> result, Action<string> error)
    {
        Query(false, result, error);
    }
}
