/*
 * Clan boss state: id, owning clanId, begin and end times, bossType, and starting and current hp
 * as long arrays.
 */
using UnityEngine;

public class ClanBossInfo
{
    public ClanBossInfo() { }
    public string bossId { get; set; }
    public int clanId { get; set; }
    public long beginTime { get; set; }
    public long endTime { get; set; }
    public int bossType { get; set; }
    public long[] startHp { get; set; }
    public long[] currHp { get; set; }
}
