/// <summary>
/// A world boss player entry, with auto-properties for id, name, bossId, damage and totalDamage;
/// the five-argument constructor sets all five.
/// </summary>
public class WorldBossUser
{
	public string id { get; set; }

	public string name { get; set; }

	public int bossId { get; set; }

	public long damage { get; set; }

	public long totalDamage { get; set; }

	public WorldBossUser()
	{
	}

	public WorldBossUser(string id, string name, int bossId, long damage, long totalDamage)
	{
		this.id = id;
		this.name = name;
		this.bossId = bossId;
		this.damage = damage;
		this.totalDamage = totalDamage;
	}
}
