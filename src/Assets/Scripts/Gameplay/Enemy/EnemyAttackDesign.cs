/*
 * Decides which enemies in a wave break off to fly a route and shoot, and which route they take.
 * Start sets timing and limits for the game mode, and SetInfoNextWave picks a route and group mode
 * for each wave. SetPosGroup builds five side-by-side copies of one five-point route, and
 * CheckActiveFly, called per enemy, rolls whether that enemy flies and hands it waypoints. The
 * settings sit on the static instance, which other scripts also write to directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyFlyPath : MonoBehaviour
{
	public List<Transform> listTrans;
}

public class EnemyAttackDesign : MonoBehaviour
{
	public static EnemyAttackDesign instance;

	[Header("FlyAttack")]
	// enemy di chuyển và bắn dạn
	[Range(0,11)]
	public int countEnemy;
	// số enemy bắt buộc bay
	public int maxEnemyFly;
	// tỉ lệ phần trăm xuất hiện bay và bắn
	[Range(0,101)]
	public int maxFlyAttack;
	// thời gian chờ để bay
	public float timeDelayFly;
	// thời gian bay
	public float timeFly;
	// thời gian chờ để enemy tiếp theo bay và bắn
	public float timeWaitNextFly;
	// tốc độ bắn
	public float speedFlyBullet;
	public float delayFlyBullet;
	// enemy bôi vị trí bay
	public int typeFlyPath;
	public Vector3[] listPosPath;
	public List<EnemyFlyPath> path;
	// insert
	public Vector3[] listPosPath1;
	public Vector3[] listPosPath2;
	public Vector3[] listPosPath3;
	public Vector3[] listPosPath4;

	Enemy enemy;
	int randomFlyAttack;
	Vector3 posRandom;
	Vector3 posNextInGroup;
	// Có phải enemy đi theo nhóm hay không?
	public int goGroup;
	int percentRandom;
	/// <summary>
	/// Indexed by ItemManager.activeTourCP minus one, so activeTourCP must be between 1 and 6 in
	/// the PvP modes.
	/// </summary>
	float[] percentSpecialPVP = {0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f};
	float[] percentSpecialTour = {0.2f, 0.25f, 0.3f, 0.35f, 0.4f};
	LevelDesign levelDesign;

	void Awake() {
		instance = this;
	}

    void Start()
    {	
    	listPosPath = new Vector3[5];		
    	listPosPath1 = new Vector3[5];
    	listPosPath2 = new Vector3[5];
    	listPosPath3 = new Vector3[5];
    	listPosPath4 = new Vector3[5];
    	// Campaign values come from the level table entry that matches levelScene. Difficulty 1 or
    	// 2 then divides flight time and bullet delay by 1.1 or 1.2 and multiplies bullet speed by
    	// the same factor; e.g. timeFly 10 at difficulty 2 becomes about 8.33. Campaign returns
    	// early, so Start does not call SetInfoNextWave here.
    	if(GameManager.Instance.isCampaign) {
    		levelDesign = new LevelDesign();
    		for(int i = 0; i < LoadLevelDesign.instance.listLevel.Count; i++) {
				if(GameManager.levelScene == LoadLevelDesign.instance.listLevel[i].level) {
					levelDesign = LoadLevelDesign.instance.listLevel[i];
					timeFly = levelDesign.timeFly;
					speedFlyBullet = levelDesign.speedFlyBullet;
					delayFlyBullet = levelDesign.delayFlyBullet;
					timeWaitNextFly = Random.Range(2f, 4f);
					break;
				}
			}
			// base off difficult
			if(GameManager.difficultLevelCampaign == 1) {
				timeFly = levelDesign.timeFly / 1.1f;
				speedFlyBullet = levelDesign.speedFlyBullet * 1.1f;
				delayFlyBullet = levelDesign.delayFlyBullet / 1.1f;
			} else if(GameManager.difficultLevelCampaign == 2) {
				timeFly = levelDesign.timeFly / 1.2f;
				speedFlyBullet = levelDesign.speedFlyBullet * 1.2f;
				delayFlyBullet = levelDesign.delayFlyBullet / 1.2f;
			}
			return;
    	}
		else if(GameManager.Instance.isEvent) {
			// Event values scale with levelScene; e.g. level 12 gives at most 3 fliers, fly chance
			// 10, timeFly 8.5, bullet speed 4.2 and bullet delay 2.4.
			maxEnemyFly = 1 + GameManager.levelScene / 5;
			if(maxEnemyFly > 3) {
    			maxEnemyFly = 3;
    		}
			maxFlyAttack = 4 + GameManager.levelScene / 2;
			timeFly = 10 - GameManager.levelScene / 8f;
			timeWaitNextFly = Random.Range(2f, 5f);
			speedFlyBullet = 3 + GameManager.levelScene / 10f;
			delayFlyBullet = 3 - GameManager.levelScene / 20f;
			timeDelayFly = Random.Range(1f, 3.5f);
			SetInfoNextWave();
		} 
		else if(GameManager.Instance.multiPlayer || GameManager.Instance.fourPvP || GameManager.Instance.pvpTeam) {
			maxEnemyFly = 1 + SingletonGame<LevelManager>.Instance.GetWave() / 3;
    		if(maxEnemyFly > 5) {
    			maxEnemyFly = 5;
    		}
			// E.g. wave 4 with activeTourCP 3 (factor 0.7) gives maxEnemyFly 2, maxFlyAttack 10 +
			// (int)5.6 = 15, timeFly about 7.14 and bullet speed 5.6.
			maxFlyAttack = 10 + (int)(percentSpecialPVP[(int)ItemManager.activeTourCP - 1] * SingletonGame<LevelManager>.Instance.GetWave() * 2);
			timeFly = 5 / percentSpecialPVP[(int)ItemManager.activeTourCP - 1];
			timeWaitNextFly = Random.Range(2f, 4f);
			speedFlyBullet = 8 * percentSpecialPVP[(int)ItemManager.activeTourCP - 1];
			delayFlyBullet = 1.5f;
			timeDelayFly = Random.Range(0.5f, 3f);
			SetInfoNextWave();
    	}
    }

    public void SetInfoNextWave() {
    	countEnemy = 0;
    	if(GameManager.Instance.isCampaign) {
    		for(int i = 0; i < levelDesign.listWave.Count; i++) {
				if(SingletonGame<LevelManager>.Instance.GetWave() == levelDesign.listWave[i].wave) {
					typeFlyPath = levelDesign.listWave[i].typeFlyPath;
					maxEnemyFly = levelDesign.listWave[i].maxEnemyFly;
					maxFlyAttack = levelDesign.listWave[i].maxFlyAttack;
					goGroup = levelDesign.listWave[i].goGroup;
					break;
				}
				// Each wave entry checked before a match sets maxEnemyFly to 0. If no entry
				// matches the current wave, no enemy flies, and the route fields keep their
				// previous values.
				maxEnemyFly = 0;
			}
			if(typeFlyPath >= 0) {
	    		if(goGroup == 1) {
	    			SetPosGroup(false);
	    		}
	    	} else {
	    		if(goGroup == 1) {
	    			SetPosGroup(true);
	    		}
	    	}
	    	return;
    	}

    	// The 0..100 roll gives a fixed route for 71 of its 101 values and a random route (-1) for
    	// the rest; group positions are built only when goGroup is 1.
    	percentRandom = Random.Range(0, 101);
    	if(percentRandom >= 30) {
    		typeFlyPath = Random.Range(0, path.Count);
    	} else {
    		typeFlyPath = -1;
    	}
    	goGroup = Random.Range(0, 2);
    	if(typeFlyPath >= 0) {
    		if(goGroup == 1) {
    			SetPosGroup(false);
    		}
    	} else {
    		if(goGroup == 1) {
    			SetPosGroup(true);
    		}
    	}
    }

    void SetPosGroup(bool isRandomPath) {
    	for(int j = 0; j < path.Count; j++) {
    		path[j].gameObject.SetActive(false);
    	}
		posNextInGroup.Set(1, 0, 0);
    	if(isRandomPath) {
			// Random routes go deeper with each point: y is drawn between 0 and -3, then between 0
			// and -5, then between 0 and -8 for the last three, with x between -4 and 4.
			posRandom.Set(Random.Range(-4f, 4f), Random.Range(0f, -3f), 0f);
    		listPosPath[0] = posRandom;

 	    	posRandom.Set(Random.Range(-4f, 4f), Random.Range(0f, -5f), 0f);
    		listPosPath[1] = posRandom;

    		posRandom.Set(Random.Range(-4f, 4f), Random.Range(0f, -8f), 0f);
    		listPosPath[2] = posRandom;

 	    	posRandom.Set(Random.Range(-4f, 4f), Random.Range(0f, -8f), 0f);
    		listPosPath[3] = posRandom;
    		
    		posRandom.Set(Random.Range(-4f, 4f), Random.Range(0f, -8f), 0f);
    		listPosPath[4] = posRandom;
    	} else {
    		// listPosPath has five slots, so a fixed route may have at most five transforms.
    		for(int i = 0; i < path[typeFlyPath].listTrans.Count; i++) {
    			listPosPath[i] = path[typeFlyPath].listTrans[i].position;
    		}
    	}

    	// insert
    	for(int i = 0; i < listPosPath.Length; i++) {
    		// Copies the route shifted by -1, -2, +1 and +2 on x; e.g. a point (0, -2) becomes
    		// (-1, -2), (-2, -2), (1, -2) and (2, -2).
    		listPosPath1[i] = listPosPath[i] - posNextInGroup;
    		listPosPath2[i] = listPosPath[i] - posNextInGroup - posNextInGroup;
    		listPosPath3[i] = listPosPath[i] + posNextInGroup;
    		listPosPath4[i] = listPosPath[i] + posNextInGroup + posNextInGroup;
    	}
    }

    public void CheckActiveFly(Transform enemyTrans, bool isMiniEnemy = false) {
    	// Mini enemies force a fly chance of 100, which the 0..100 roll never exceeds, so each one
    	// flies until maxEnemyFly is reached; group positions are rebuilt on every mini call.
    	if(isMiniEnemy) {
    		timeFly = 7;
			timeDelayFly = 0.5f;
			timeWaitNextFly = 4;
			maxFlyAttack = 100;
			if(typeFlyPath >= 0) {
				if(goGroup == 1) {
					SetPosGroup(false);
				}
			} else {
				if(goGroup == 1) {
					SetPosGroup(true);
				}
			}
    	}
    	// At the cap the method returns without touching isFlyAttack or delayFly.
    	if(countEnemy >= maxEnemyFly) {
    		return;
    	}
    	enemy = enemyTrans.GetComponent<Enemy>();
    	randomFlyAttack = Random.Range(0, 101);
    	if(randomFlyAttack > maxFlyAttack) {
    		enemy.isFlyAttack = false;
    	} else {
    		// set fly attack
    		Debug.Log("Fly");
    		countEnemy++;
    		Debug.Log("countEnemy:" + countEnemy);
    		enemy.isFlyAttack = true;
    		enemy.hp = enemy.hp * 2;
    		if(enemy.ubhShotFly != null) {
				enemy.ubhShotFly._BulletSpeed = speedFlyBullet;
    			enemy.flyWeapon._ShotList[0]._AfterDelay = delayFlyBullet;
    		}
	    		if(goGroup == 1) {
		    		// Fliers 1 to 5 get the center route, then left 1, right 1, left 2 and right
		    		// 2, and a sixth or later flier keeps whatever posRandomFly it already has.
		    		// The arrays are handed over by reference, so a later SetPosGroup rewrites the
		    		// waypoints of enemies already holding them.
		    		switch (countEnemy) {
		    			case 1:
		    				enemy.posRandomFly = listPosPath;
		    				Debug.Log("listPosPath:" + listPosPath[0]);
		    				break;

		    			case 2:
		    				enemy.posRandomFly = listPosPath1;
		    				break;

		    			case 3:
		    				enemy.posRandomFly = listPosPath3;
		    				break;

		    			case 4:
		    				enemy.posRandomFly = listPosPath2;
		    				break;

		    			case 5:
		    				enemy.posRandomFly = listPosPath4;
		    				break;

		    			default:
		    				break;
		    		}
    				Debug.Log("Fly1");
    			} else {
    				// Tất cả phần tử sẽ bị lệch vị trí 1 tý
					timeDelayFly += 0.2f;
    				Debug.Log("Fly2");
		    		if(typeFlyPath < 0) {
				    	// Writes into the enemy's own posRandomFly, which must already have at
				    	// least five slots; the random depths are measured from the enemy's
				    	// current y.
				    	posRandom.Set(Random.Range(-4f, 4f), enemyTrans.position.y + Random.Range(0f, -3f), 0f);
			    		enemy.posRandomFly[0] = posRandom;

			 	    	posRandom.Set(Random.Range(-4f, 4f), enemyTrans.position.y + Random.Range(0f, -5f), 0f);
			    		enemy.posRandomFly[1] = posRandom;

			    		posRandom.Set(Random.Range(-4f, 4f), enemyTrans.position.y + Random.Range(0f, -9f), 0f);
			    		enemy.posRandomFly[2] = posRandom;

			 	    	posRandom.Set(Random.Range(-4f, 4f), enemyTrans.position.y + Random.Range(0f, -9f), 0f);
			    		enemy.posRandomFly[3] = posRandom;
			    		
			    		posRandom.Set(Random.Range(-4f, 4f), enemyTrans.position.y + Random.Range(0f, -9f), 0f);
			    		enemy.posRandomFly[4] = posRandom;
			    		Debug.Log("enemy.posRandomFly[4]:" + enemy.posRandomFly[4]);
			    	} else {
			    		for(int i = 0; i < path[typeFlyPath].listTrans.Count; i++) {
			    			enemy.posRandomFly[i] = path[typeFlyPath].listTrans[i].position;
			    		}
			    	}
    			}
    	enemy.delayFly = timeDelayFly;
    }
    }
}
