/*
 * Plain data holders with public fields and no behavior, describing battle state, the leader,
 * next-round timing and a room's player counts.
 */
using UnityEngine;

public class LeaderInfo
{
    public string name;
    public int wave;
}

public class NextRoundInfo
{
    public int targetWave;
    public int remainTimeInSeconds;
}

public class BattleInfo
{
    public int maxPlayer;
    public int alivePlayer;
    /// <summary>
    /// Null until assigned, since no constructor here sets it.
    /// </summary>
    public LeaderInfo leader;
}

public class SuviveRoomInfo
{
    public int joinedPlayer;
    public int maxPlayer;
    public string roomId;
}
