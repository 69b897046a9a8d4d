/*
 * Drives a weekly-quest pickup that shows either the event sprite or the current week's sprite and
 * jumps away from the screen edges. Once the player's trigger touches it, it tweens onto the
 * player, and after a short wait it counts one quest item, updates achievements and the quest UI,
 * and despawns. Pickups that are never touched are despawned below y = -10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ItemQuestController : MonoBehaviour
{
	public List<Sprite> listSprQuest;
	public Sprite sprHalloween;
	public SpriteRenderer sprQuest;

	Transform mTrans;
	Rigidbody2D rBody;
	GameObject playerObj;
	Vector3 posJump;
	bool isMoveToPlayer;
	bool isDone;
	WaitForSeconds waitCollect;
	float speed = 5;
	
    // Start is called before the first frame update
    void Start()
    {
    	waitCollect = new WaitForSeconds(0.01f);
    	rBody = GetComponent<Rigidbody2D>();
    	mTrans = gameObject.transform;
        playerObj = GameManager.Instance.player;
        if(ItemManager.isCurrentEvent) {
        	sprQuest.sprite = sprHalloween;
        } else {
	        // GetCurrentWeek is treated as 1-based, so week 1 picks the first sprite.
	        sprQuest.sprite = listSprQuest[Singleton<ItemManager>.Instance.GetCurrentWeek() - 1];
        }

    	if(mTrans.position.x >= 2.7f) {
    		posJump.Set(Random.Range(-0.2f, 0), 0.7f, 1f);
    	} else if(mTrans.position.x <= -2.7f) {
    		posJump.Set(Random.Range(0, 0.2f), 0.7f, 1f);
    	} else {
    		posJump.Set(Random.Range(-0.2f, 0.2f), 0.7f, 1f);
    	}
    	rBody.AddForce(posJump * speed, ForceMode2D.Impulse);
    }

    void OnEnable() {
    	isDone = false;
    	isMoveToPlayer = false;
    }

    void OnTriggerStay2D(Collider2D col)
    {
    	if(col.CompareTag("Player") && !isMoveToPlayer) {
    		isDone = false;
    		isMoveToPlayer = true;
    	}
    }

    void Update()
    {
    	if(!isMoveToPlayer) {
    		if(mTrans.position.y <= -10f) {
    			PoolUtils.Despawn(mTrans, 0f);
    		}
    	} else {
    		// A tween is started every frame while chasing; isDone lets only the first one that
    		// completes start the collect coroutine.
    		mTrans.DOMove(playerObj.transform.position, 0.5f).SetEase(Ease.OutQuint).OnComplete(()=>{
    			if(!isDone) {
	    			StartCoroutine(WaitCollect());
	    			isDone = true;
	    		}	
    		});
    	}
    }

    IEnumerator WaitCollect() {
    	yield return waitCollect;
    	UIRewardAll.instance.Vibrate(1);
    	Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_COIN);
    	playerObj.GetComponent<Player>().SpawEffectTakeBonus();
    	AchivermentManager.collectQuestItem++;
    	Singleton<AchivermentManager>.Instance.UpdateData();
    	Singleton<ItemManager>.Instance.SetItemWeekyQuest(1);
    	UIGameplay.instance.uiQuest.UpdateText();
    	PoolUtils.Despawn(mTrans, 0f);
    }
}
