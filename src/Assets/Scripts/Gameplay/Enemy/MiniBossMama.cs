/*
 * Runs a mini boss that, every cooldownAtt seconds, plays an attack animation and effects and
 * spawns two black holes, one in each half of the lower screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniBossMama : MonoBehaviour
{
	public GameObject fxAttack1;
	public GameObject fxAttack2;
    public float cooldownAtt;
    public Animator anim;
    WaitForSeconds waitAttack;
    WaitForSeconds delayAttack;
    WaitForSeconds delayHideFx;
    Vector3 posSpawn;
    Transform mTrans;
    Enemy enemy;
    
    void Awake() {
    	mTrans = GetComponent<Transform>();
    	waitAttack = new WaitForSeconds(cooldownAtt);
    	delayAttack = new WaitForSeconds(0.5f);
    	delayHideFx = new WaitForSeconds(2);
    	enemy = GetComponent<Enemy>();
    }

    void OnEnable() {
    	if(GameManager.Instance != null) {
			// Adds 25% of the current hp per difficulty level; e.g. hp 100 at difficulty 2 becomes
			// 150.
			enemy.hp += 0.25f * GameManager.difficultLevelCampaign * enemy.hp;
		}
    	StartCoroutine(AttackTrap());
    }

    void OnDestroy() {
    	// Runs only when the object is destroyed, not when a pooled object is disabled.
    	SpawnEnemy.count--;
    }

    IEnumerator AttackTrap() {
    	yield return waitAttack;
    	anim.SetBool("isAttack", true);
    	yield return delayAttack;
    	fxAttack1.SetActive(true);
    	fxAttack2.SetActive(true);
    	yield return delayAttack;
    	posSpawn.Set(Random.Range(-3.5f, 0), Random.Range(-3f, -6.5f), 0f);
    	BlackHole tmpBull = PoolUtils.Spawn<BlackHole>("BlackHole", posSpawn, Quaternion.identity);
    	yield return delayAttack;
    	posSpawn.Set(Random.Range(0f, 3.5f), Random.Range(-3f, -6.5f), 0f);
    	BlackHole tmpBull1 = PoolUtils.Spawn<BlackHole>("BlackHole", posSpawn, Quaternion.identity);

    	// The next cycle starts before the effects are hidden, so its cooldown runs alongside the
    	// 2-second hide delay.
    	StartCoroutine(AttackTrap());
    	anim.SetBool("isAttack", false);
    	yield return delayHideFx;
    	fxAttack1.SetActive(false);
    	fxAttack2.SetActive(false);
    }
}
