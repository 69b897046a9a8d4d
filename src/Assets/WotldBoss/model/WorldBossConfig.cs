/*
 * Serializable world boss state: begin and end times as longs, boss type, start and current HP, a
 * dead flag, user count, description and lucky user.
 */
using System;

[Serializable]
public class WorldBossConfig
{
	public int id;

	public long beginTime;

	public long endTime;

	public int bossType;

	public long startHp;

	public long currHp;

	public bool dead;

	public int userCount;

	public string description;

	public string luckyUser;
}
