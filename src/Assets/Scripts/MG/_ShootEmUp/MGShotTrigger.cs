/*
 * Fires a bullet pattern on demand, hides the listed objects, and optionally destroys an Enemy at
 * once or after desDelay. Enabling undoes this: it re-enables the collider and shows the hidden
 * objects again. When randomSpeed holds two values, it also picks a random animator speed between
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGShotTrigger : MonoBehaviour
{
    public UbhBaseShot shot;

    public Enemy desOnFire;
    public float desDelay;
    public Collider2D desCol;
    public GameObject[] disableOnFire;

    public float[] randomSpeed;
    public Animator anim;

    public void Fire()
    {
        shot.Shot();
        foreach (GameObject o in disableOnFire)
        {
            o.SetActive(false);
        }

        if (desOnFire != null)
        {
            if (desDelay > 0)
            {
                StartCoroutine(DelayDes());
            }
            else
            {
                desOnFire.Des();
            }
        }
    }

    private void OnEnable()
    {
        if (desCol != null)
        {
            desCol.enabled = true;
        }
        foreach (GameObject o in disableOnFire)
        {
            o.SetActive(true);
        }

        if (randomSpeed.Length == 2)
        {
            anim.speed = Random.Range(randomSpeed[0], randomSpeed[1]);
        }
    }

    private IEnumerator DelayDes()
    {
        if (desCol != null)
        {
            // The collider is switched off during the wait so it stops registering contacts until
            // Des runs.
            desCol.enabled = false;
        }

        yield return new WaitForSeconds(desDelay);
        desOnFire.Des();
    }
}
