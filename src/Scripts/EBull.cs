/*
 * Moves an enemy bullet down along its own axes every frame. It is removed once its parent's local
 * position leaves the box set by the static limits, or when it touches the player, a clearing
 * zone, the floor, a shield or certain player bullets. Every removal goes through HitFlore, which
 * deactivates zero-speed bullets and returns moving ones to the pool. Floor hits can be delayed
 * through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EBull : MonoBehaviour {

    public float vertDesOffset;
    /// <summary>
    /// Seconds between touching the floor and removal; zero removes at once.
    /// </summary>
    public float floorDestroyDelay;
    public Sprite[] sprites;
    public float speed;
    private Transform mTransform;
    private float x;
    private float y;
    /// <summary>
    /// Static, so changing limitY or limitX moves the removal boundary for every bullet at once.
    /// </summary>
    public static float limitY = 14f;
    public static float limitX = 8f;

	protected virtual void Awake() {
		mTransform = transform;
	}	
	protected virtual void Update ()
	{
        mTransform.Translate(Vector3.down*Time.deltaTime*speed);
	    // Bounds use the parent's local position, so the bullet needs a parent; with limitY 14 and
	    // vertDesOffset 2 it is removed when that y reaches -16 or 16.
	    y = mTransform.parent.localPosition.y;
	    x = mTransform.parent.localPosition.x;
	    if (speed == 0)
	    {
	        if (y <= -limitY - vertDesOffset || y >= limitY + vertDesOffset || x <= -limitX || x >= limitX)
	        {
	            HitFlore();
	        }
	    }
	    else
	    {
	        if (y <= -limitY - vertDesOffset || y >= limitY+vertDesOffset || x<= -limitX || x >= limitX)
	        {
	            HitFlore();
	        }
	    }
	}

    private IEnumerator DelayFloorDestroy(float delay)
    {
        yield return new WaitForSeconds(delay);
        HitFlore();
    }
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            HitFlore();
        }
        else if (c.CompareTag("destroyall"))
        {
            HitFlore();
        }
        
        else if (c.CompareTag("flore"))
        {
            if (floorDestroyDelay == 0)
                HitFlore();
            else
                StartCoroutine(DelayFloorDestroy(floorDestroyDelay));
        }
        else if (c.CompareTag("shield"))
        {
            HitFlore();
            PoolUtils.Spawn("EffHitBull8", mTransform.position + Vector3.up / 2, Quaternion.identity);

        }
        else if (c.CompareTag("bull"))
        {
            var p = PlayerController.Instance;
            if (p != null)
            {
                // Player bullets cancel this one only for weapon type 8 with Type31_1, which also
                // spawns a hit effect, or weapon type 9 with Type56.
                if (p.typeBull == 8)
                {
                    var c1 = c.GetComponent<BulletController>();
                    if (c1.GetTypeBullet() == (int)TypeBullet.Type31_1)
                    {
                        HitFlore();
                        PoolUtils.Spawn("EffHitBull8", mTransform.position + Vector3.up / 2, Quaternion.identity);
                    }
                }
                
              

                if (p.typeBull == 9)
                {
                    var c1 = c.GetComponent<BulletController>();
                    if (c1.GetTypeBullet() == (int)TypeBullet.Type56)
                    {
                        HitFlore();
                    }
                }
            }
            
        }
    }

    public void HitFlore()
    {
        if (speed == 0)
            gameObject.SetActive(false);
        else
            PoolUtils.Despawn(mTransform);
    }
    private void Des()
    {
    }
}
