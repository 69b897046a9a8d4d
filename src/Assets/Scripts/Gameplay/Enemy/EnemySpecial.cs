/*
 * Adds two optional behaviours to an enemy. The first is a shield that blinks on and off every
 * timeDelayShield seconds. The second is a dive: the enemy moves to posYStart, then down to a
 * random height while its bomb animation plays, then hides its body, spawns a hit effect, fires
 * gunAttack and is removed a tenth of a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EnemySpecial : MonoBehaviour
{
	public Enemy enemy;
	public GameObject body;

	[Header("ENEMY SHIELD")]
	public bool isShield;
	public float timeDelayShield;

	[Header("ENEMY DESTROY")]
	public Animator animBomb;
	public float posYStart;
	float posYEnd;
	public bool isDestroyAtt;
	public float timeDelayDestroy;
	public float timeDelayStartMove;
	public float timeStartMove;

	[Header("OBJECT")]
	public GameObject objShield;
	public UbhShotCtrl gunAttack;
	WaitForSeconds waitDelayShield;
	WaitForSeconds waitDelayDestroy;
	WaitForSeconds waitHide;
	Transform mTrans;
	float time;
	int moveStep;
	
	void Awake() {
		mTrans = gameObject.transform;
		// The waits are built once from the inspector times, so changing timeDelayShield or
		// timeDelayDestroy at runtime has no effect.
		waitDelayShield = new WaitForSeconds(timeDelayShield);
		waitDelayDestroy = new WaitForSeconds(timeDelayDestroy);
		waitHide = new WaitForSeconds(0.1f);
	}

    void OnEnable()
    {	
    	if(body != null) {
    		body.SetActive(true);
    	}
    	if(animBomb != null) {
    		animBomb.enabled = false;
    	}
    	if(isShield) {
    		StartCoroutine(WaitDelayShield());
    	}
    	posYEnd = Random.Range(-2.5f, 1.5f);
    	time = 0;
    	moveStep = 0;
    }

    void Update()
    {
    	// time restarts after the first move, so the dive begins timeStartMove seconds after the
    	// move to posYStart starts, and moveStep stops each step from repeating. This path needs
    	// animBomb, body, gunAttack and enemy to be assigned.
    	if(isDestroyAtt) {
    		time += Time.deltaTime;
    		if(time >= timeDelayStartMove && moveStep == 0) {
    			mTrans.DOMoveY(posYStart, 1);
    			time = 0;
    			moveStep++;
    		}
    		if(time >= timeStartMove && moveStep == 1) {
    			animBomb.enabled = true;
    			mTrans.DOMoveY(posYEnd, timeDelayDestroy);
    			StartCoroutine(WaitDestroy());
    			moveStep++;
    		}
    	}
    }
    
    IEnumerator WaitDelayShield() {
    	yield return waitDelayShield;
    	objShield.SetActive(true);
    	yield return waitDelayShield;
    	objShield.SetActive(false);
    	// Unity stops coroutines when the object is disabled, and OnEnable starts the cycle again.
    	StartCoroutine(WaitDelayShield());
    }

    IEnumerator WaitDestroy() {
    	yield return waitDelayDestroy;
    	body.SetActive(false);
    	PoolUtils.Spawn("EffHitBull8", mTrans.position, Quaternion.identity);
    	gunAttack.StartShotRoutine();
    	yield return waitHide;
    	enemy.health = 0;
    	if(!enemy.enemyOld) {
    		PoolUtils.Despawn(mTrans, true);
    	} else {
    		Destroy(gameObject);
    	}
    }
}
