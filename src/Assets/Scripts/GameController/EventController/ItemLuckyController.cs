/*
 * Rolls a random reward each time a pooled bonus item is enabled, shows that reward's sprite, and
 * kicks the item upward with an impulse that points away from the screen edges. When the player's
 * trigger touches it, Update tweens it onto the player every frame and starts one delayed
 * coroutine. That coroutine plays feedback, grants the rolled reward, shows a talk popup and
 * despawns the item. Items that fall below y = -10 without being touched are despawned instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ItemLuckyController : MonoBehaviour
{
	public SpriteRenderer sprBonus;
	public List<Sprite> listSprLucky;
	public List<float> scaleItem;
	public int typeLucky;

	Transform mTrans;
	Rigidbody2D rBody;
	GameObject playerObj;
	Vector3 posJump;
	bool isMoveToPlayer;
	bool isDone;
	WaitForSeconds waitCollect;
	float speed = 5;
	int randomLucky;
	Transform sprTrans;
	
	void Awake() {
		sprTrans = sprBonus.GetComponent<Transform>();
		waitCollect = new WaitForSeconds(0.5f);
		rBody = GetComponent<Rigidbody2D>();
		mTrans = gameObject.transform;
	}

    void Start()
    {
    	playerObj = GameManager.Instance.player;
    }
    
    void OnEnable() {
    	// Random.Range with ints excludes the upper bound, so the roll is 0..99 and each band's
    	// width is its percent chance: gold 35, weapon level 13, super weapon 10, life 10,
    	// invincibility 10, bomb 10, crystal 7 and chest 2, with epic chest, miniship and piece
    	// taking only 97, 98 and 99.
    	randomLucky = Random.Range(0, 100);
    	if(randomLucky < 35) {
    		typeLucky = 0; // gold
    	} else if(randomLucky >= 35 && randomLucky < 48) {
    		typeLucky = 1; // level up weapon
    	} else if(randomLucky >= 48 && randomLucky < 58) {
    		typeLucky = 2; // super weapon
    	} else if(randomLucky >= 58 && randomLucky < 68) {
    		typeLucky = 3; // life
    	} else if(randomLucky >= 68 && randomLucky < 78) {
    		typeLucky = 4; // invi
    	} else if(randomLucky >= 78 && randomLucky < 88) {
    		typeLucky = 5; // boom
    	} else if(randomLucky >= 88 && randomLucky < 95) {
    		typeLucky = 6; // cp
    	} else if(randomLucky >= 95 && randomLucky < 97) {
    		typeLucky = 7; // chest
    	} else if(randomLucky == 97) {
    		typeLucky = 8; // chest epic
    	} else if(randomLucky == 98) {
    		typeLucky = 9; // miniship
    	} else {
    		typeLucky = 10; // piece
    	}
    	// listSprLucky and scaleItem are both indexed by typeLucky, so each needs at least eleven
    	// entries.
    	sprBonus.sprite = listSprLucky[typeLucky];
    	sprTrans.localScale = new Vector3(scaleItem[typeLucky], scaleItem[typeLucky], 1);

    	// Near an edge the sideways push only points inward; e.g. at x = 3 with a roll of -0.1 the
    	// impulse is (-0.5, 3.5), because the z of 5 is dropped when the Vector3 is turned into a
    	// Vector2.
    	if(mTrans.position.x >= 2.7f) {
    		posJump.Set(Random.Range(-0.2f, 0), 0.7f, 1f);
    	} else if(mTrans.position.x <= -2.7f) {
    		posJump.Set(Random.Range(0, 0.2f), 0.7f, 1f);
    	} else {
    		posJump.Set(Random.Range(-0.2f, 0.2f), 0.7f, 1f);
    	}
    	isDone = false;
    	isMoveToPlayer = false;
    	rBody.AddForce(posJump * speed, ForceMode2D.Impulse);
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
    		if(playerObj != null) {
	    		// A new half-second tween toward the player's current position starts every frame,
	    		// so the item keeps chasing a moving player; isDone makes the collect coroutine
	    		// start only once.
	    		mTrans.DOMove(playerObj.transform.position, 0.5f).SetEase(Ease.OutQuint);
	    		if(!isDone) {
	    			StartCoroutine(WaitCollect());
	    			isDone = true;
	    		}
	    	}
    	}
    }

    IEnumerator WaitCollect() {
    	yield return waitCollect;
    	Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_COIN);
    	playerObj.GetComponent<Player>().SpawEffectTakeBonus();
    	UIRewardAll.instance.Vibrate(1);
    	int valueLucky = 0;
    	switch (typeLucky) {
    		case 0:
    			// Integer division floors the roll to hundreds, so a roll of 1378 gives 1300 and
    			// the gold amount ranges from 500 to 2000.
    			int randomGold = Random.Range(500, 2001) / 100 * 100;
    			Debug.Log("randomGold:" + randomGold);
    			Singleton<GoldInapp>.Instance.UpdateGold(randomGold, CollectGold.LuckyBonus);
    			valueLucky = randomGold;
    			break;

    		case 1:
				playerObj.GetComponent<PlayerController>().LevelBullUp(1);
				if(SingletonGame<PowerController>.Instance != null) {
					SingletonGame<PowerController>.Instance.UpdateText();
				}
				valueLucky = 1;
				break;

			case 2:
				playerObj.GetComponent<Player>().SuperPower();
				if(SingletonGame<PowerController>.Instance != null) {
					SingletonGame<PowerController>.Instance.UpdateText();
				}
				valueLucky = 1;
				break;

			case 3:
				ItemManager.life = true;
				playerObj.GetComponent<Player>().safeZone.SetActive(true);
				valueLucky = 1;
				break;

			case 4:
				ItemManager.activeInvi = true;
				valueLucky = 1;
				break;

			case 5:
				ItemManager.activeBoom = true;
				valueLucky = 1;
				break;

			case 6:
				Singleton<GoldInapp>.Instance.UpdateCrystal(1, CollectCrystal.LuckyBonus);
				valueLucky = 1;
				break;

			case 7:
				Singleton<ItemManager>.Instance.AddNormalChest(1);
				valueLucky = 1;
				break;

			case 8:
				Singleton<ItemManager>.Instance.AddEpicChest(1);
				valueLucky = 1;
				break;

			case 9:
				Singleton<ItemManager>.Instance.SetTicketMiniship(1);
				valueLucky = 1;
				break;

			case 10:
				Singleton<ItemManager>.Instance.AddPiece(1);
				valueLucky = 1;
				break;
		}
		UIShipTalk.instance.ShowTalk(typeLucky, valueLucky);
		PoolUtils.Despawn(mTrans, 0f);
    }
}
