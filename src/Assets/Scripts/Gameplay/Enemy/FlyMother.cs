/*
 * Moves a carrier enemy between random waypoints forever and, after each move, spawns a batch of
 * mini enemies until timeSpawnMini batches have come out. Before each batch it rewrites the
 * EnemyAttackDesign settings so that the whole batch can fly and shares one route mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FlyMother : MonoBehaviour
{
	public Transform posSpawn;
    public Transform[] posMove;

    [Header("Setting")]
    public float timeStartMove;
    public int timeSpawnMini;
    public int miniEnemy;
    public int miniEnemyHp;
    public float timeWaitMove;
    public float timeMove;

    Transform mTrans;
    List<Vector3> savePosMove;
    WaitForSeconds wait1;
    int countTimeSpawn;
    int totalMiniSpawned;

    void Awake() {
    	mTrans = gameObject.transform;
    	wait1 = new WaitForSeconds(timeMove + timeWaitMove);
    	savePosMove = new List<Vector3>();
    	for(int i = 0; i < posMove.Length; i++) {
    		// Waypoint world positions are captured once here, so later moves of the posMove
    		// transforms are ignored.
    		savePosMove.Add(posMove[i].position);
    	}
    }

    void OnEnable() {
    	StartCoroutine(WaitMove());
    }

    IEnumerator WaitMove() {
    	yield return new WaitForSeconds(timeStartMove);
    	StartCoroutine(MoveMother());
    }

    IEnumerator MoveMother() {
    	int randomMove = Random.Range(0, savePosMove.Count);
    	mTrans.DOMove(savePosMove[randomMove], timeMove);
    	yield return wait1;
    	// countTimeSpawn is not reset in OnEnable, so a reused object keeps its batch count.
    	if(countTimeSpawn < timeSpawnMini) {
    		SpawnMiniEnemy();
    		countTimeSpawn++;
    	}
    	StartCoroutine(MoveMother());
    }

    void SpawnMiniEnemy() {
    	int randomPath = Random.Range(0, 5);
    	int randomDifferentPath = Random.Range(0, 2);
    	EnemyAttackDesign.instance.countEnemy = 0;
    	EnemyAttackDesign.instance.maxEnemyFly = miniEnemy;
    	// Grouped batches always get a fixed route; ungrouped ones get -1, which means random
    	// points for each enemy.
    	EnemyAttackDesign.instance.goGroup = Random.Range(0, 2);
    	if(EnemyAttackDesign.instance.goGroup == 1) {
    		EnemyAttackDesign.instance.typeFlyPath = Random.Range(0, EnemyAttackDesign.instance.path.Count);
    	} else {
    		EnemyAttackDesign.instance.typeFlyPath = -1;
    	}
    	// Inside the loop, miniEnemy means the spawned Enemy, while the loop bound reads the count
    	// field.
    	for (int k = 0; k < miniEnemy; k++) {
    		Enemy miniEnemy = PoolUtils.Spawn<Enemy>("MiniEnemy", posSpawn.position, Quaternion.identity);
    		miniEnemy.hp = miniEnemyHp;
			SpawnEnemy.count++;
			miniEnemy.posReturn.SetParent(posSpawn);
			miniEnemy.posRandomFly = new Vector3[5];
			// With a 0 roll each mini gets its own random typeEnemy from 0 to 4; otherwise the
			// whole batch shares randomPath.
			if(randomDifferentPath == 0) {
	    		int randomMulti = Random.Range(0, 5);
				miniEnemy.typeEnemy = randomMulti;
	    	} else {
				miniEnemy.typeEnemy = randomPath;
	    	}
    	}
    }
}
