/*
 * Holds one enemy's fire, drop, shield and loop settings as public fields, which SetInfo fills in
 * a single call.
 */
using UnityEngine;

public class EnemyObject
{
	public int hp;

	public bool dropBonus;

	public int percentBonus;

	public int dropType;

	public int pointForDie;

	public bool boss;

	public float speedBullet;

	public float delayStartFire;

	public bool isFire;

	public bool isFireBomb;

	public bool isLoop;

	public float timeLoop;

	public int typeEnemy;

	public bool isShield;

	public float timeDelayShield;

	public bool isFrozenAttack;

	/// <summary>
	/// Copies each argument into its field, renaming three: percentDrop goes to percentBonus,
	/// delayFireStart to delayStartFire, and type to typeEnemy. dropType, boss and isFireBomb are
	/// left as they were.
	/// </summary>
	public void SetInfo(int hp, int percentDrop, int point, float delayFireStart, float speedBullet, bool isFire, bool isLoop, float timeLoop, int type, bool isShield, float timeDelayShield, bool isFrozenAttack)
	{
		this.hp = hp;
		// Set to true on every call, even when percentDrop is zero.
		dropBonus = true;
		percentBonus = percentDrop;
		pointForDie = point;
		this.speedBullet = speedBullet;
		this.isFire = isFire;
		this.isLoop = isLoop;
		this.timeLoop = timeLoop;
		this.isShield = isShield;
		this.timeDelayShield = timeDelayShield;
		this.isFrozenAttack = isFrozenAttack;
		delayStartFire = delayFireStart;
		typeEnemy = type;
	}
}
