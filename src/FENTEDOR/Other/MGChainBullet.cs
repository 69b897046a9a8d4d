/*
 * A chain bullet that, on Shoot, stops moving and jumps between enemies every gapDur seconds. The
 * first jump goes to the closest enemy, and later jumps go to random enemies within chainRange,
 * with the list of already-hit enemies passed to each search. Each frame, links are drawn from the
 * player through the newest maxLength points using clones of lrChain. When a jump finds no target
 * or runs out of jumps, the bullet is destroyed through its BulletController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;

public class MGChainBullet : MonoBehaviour 
{
	[Tooltip("LineRenderer for chaining effect.")]
	public LineRenderer lrChain;
	[Tooltip("ParticleSystem for impact effect. Must be in a separated prefab/gameobject so it can be instantiated.")]
	public ParticleSystem psHit;
	[Tooltip("AudioClip to be played on impact.")]
	public AudioClip acHit;

	public BulletController bulletController;

	[Tooltip("Start shooting on enabled.")]
	public bool shootOnEnable = true;
	[Tooltip("Maxmimum number of targets the chain is maintained on at the same time.")]
	public int maxLength = 3;
	[Tooltip("Maxmimum number of targets this can jump to. -1 means infinite.")]
	public int maxJumps = 7;

	[Tooltip("Actual travel or not.")]
	public bool isTeleport = true;
	[Tooltip("Amount of time to travel from a target to another.")]
	public float gapDur = 0.05f;
	[Tooltip("Search range for next target. -1 means infinite.")]
	public float chainRange = -1;
	[Tooltip("Speed of links' texture flow animation.")]
	public float linkAnimSpeed = 5f;

	Enemy currentTarget;
	int curJumps = -1;
	List<Enemy> enemies = new List<Enemy>();
	/// <summary>
	/// These are maxLength-1 clones of lrChain, one for each link between up to maxLength points.
	/// </summary>
	List<LineRenderer> lrs;
	List<Vector3> points = new List<Vector3>();
	/// <summary>
	/// This is the world length covered by one texture tile.
	/// </summary>
	float textureLengthScale = 2f;

	void OnEnable()
	{
		if(shootOnEnable)
		{
			Shoot();
		}
	}

	void Awake()
	{
		if(maxLength > 0)
		{
			lrs = new List<LineRenderer>();
			// For example, maxLength 3 creates 2 clones, parented beside lrChain.
			for(int i=0; i<maxLength-1; ++i)
			{
				GameObject go = Instantiate(lrChain.gameObject);
				LineRenderer lrNew = go.GetComponent<LineRenderer>();
				lrs.Add(lrNew);
				lrNew.transform.SetParent(lrChain.transform.parent);
			}
		}
	}

	public void Shoot()
	{
		// A disabled component can't run coroutines, so the call does nothing.
		if(!enabled) return;

		// Stopping coroutines ends any chain in progress, so shooting again restarts the jump
		// count.
		StopAllCoroutines();

		if(lrChain != null)
		{
			lrChain.SetPositions(new Vector3[]{transform.position, transform.position});
		}

		enemies.Clear();
		curJumps = maxJumps;
		StartCoroutine(MainLoop());
		bulletController.speed = 0;
	}

	IEnumerator MainLoop()
	{
		if(Jump())
		{
			yield return new WaitForSeconds(gapDur);
			// Each step starts a fresh coroutine rather than looping, until Jump returns false.
			StartCoroutine(MainLoop());
		}
		else
		{
			bulletController.Destroy2(false);
		}
	}

	// Update is called once per frame
	void Update () {
		RefreshPoints();
	}

	public void RefreshPoints()
	{
		if(lrChain == null) return;

		points.Clear();
		// The chain always begins at the player.
		points.Add(PlayerController.Instance.transform.position);

		foreach(Enemy en in enemies)
		{
			if(en != null)
			{
				points.Add(en.transform.position);
			}
		}

		// Only the newest maxLength points are kept. For example, 5 points with maxLength 3 drops
		// the first 2, including the player.
		if(points.Count > maxLength)
		{
			points.RemoveRange(0, points.Count - maxLength);
		}

		for(int i=0; i<maxLength-1; ++i)
		{
			if(i < points.Count-1)
			{
				lrs[i].enabled = true;
				lrs[i].SetPosition(0, points[i]);
				lrs[i].SetPosition(1, points[i+1]);
				
				float scalar = (points[i]-points[i+1]).magnitude;
				// Tiling scales with link length so the texture isn't stretched, while the offset
				// scrolls it along the link.
				lrs[i].material.mainTextureScale = new Vector2(scalar / textureLengthScale, 1);
				lrs[i].material.mainTextureOffset -= new Vector2(Time.deltaTime * linkAnimSpeed, 0);
			}
			else
			{
				lrs[i].enabled = false;
			}
		}
	}

	bool Jump()
	{
		// A maxJumps of 0 or less skips this check, so jumps are unlimited. Otherwise maxJumps 7
		// allows 7 hits, and the 8th call returns false.
		if(maxJumps > 0 && curJumps <= 0) return false;

		// Only the first jump searches with range -1 for the closest enemy, and it plays the
		// player's fire effect when a target is found.
		if(curJumps == maxJumps)
		{
			currentTarget = GameManager.Instance.GetClosestEnemyInRange(transform.position, -1, enemies);

			if(currentTarget != null && PlayerController.Instance.psEBomb_Fire!=null)
			{
				PlayerController.Instance.psEBomb_Fire.Play(true);
			}
		}
		else
		{
			currentTarget = GameManager.Instance.GetRandomEnemyInRange(transform.position, chainRange, enemies);
		}

		if(currentTarget == null) return false;
		
		enemies.Add(currentTarget);
		
		if(isTeleport)
		{
			RefreshPoints();		// remove destroyed one!
			// The hit effect is spawned at the target and follows it until its particles stop.
			MGChainBullet_Hit hit = PoolUtils.Spawn<MGChainBullet_Hit>("PSChainHit", currentTarget.transform.position);
			hit.target = currentTarget.transform;
			hit.transform.position = currentTarget.transform.position;
			hit.ps.Play(true);
			// The bullet moves onto the target, so the next search is centred there. Without
			// teleport it stays put.
			transform.position = currentTarget.transform.position;

			if(acHit!=null)
			{
				SoundManager.instance.PlaySoundFx(acHit);
			}
		}
		
		curJumps--;

		return true;
	}
}
