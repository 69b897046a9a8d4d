/*
 * Boss ranking row: user, name, clanId and a long score.
 */
using UnityEngine;

public class TopClanBossRecord
{
    public TopClanBossRecord() { }
    public string userId { get; set; }
    public string name { get; set; }
    public int clanId { get; set; }
    public long score { get; set; }
}
