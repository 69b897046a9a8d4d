/*
 * One level's flight time, bullet speed and delay, and waves; defaults 8, 4 and 2.
 */
using System.Collections.Generic;

public class LevelDesign
{
	public int level;
	public float timeFly = 8f;
	public float speedFlyBullet = 4f;
	public float delayFlyBullet = 2f;
	public List<WaveDesign> listWave = new List<WaveDesign>();
}
