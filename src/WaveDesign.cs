/// <summary>
/// Plain data for one wave: its number and four integer settings.
/// </summary>
public class WaveDesign
{
	public int wave;
	public int typeFlyPath;
	public int maxEnemyFly;
	public int maxFlyAttack;
	public int goGroup;
}
