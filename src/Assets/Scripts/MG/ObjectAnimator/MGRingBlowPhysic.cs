/*
 * Breaks an object apart. Blow optionally stuns the owning boss and plays a start sound, then
 * waits blowDelay seconds. It then plays the blast effect and sound, hides the listed objects, and
 * launches each piece as a free 2D physics body that spins and shrinks away. The whole object can
 * be destroyed after destroyDelay, and Blow runs automatically on enable when isBlownOnEnable is
 * set.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGRingBlowPhysic : MonoBehaviour
{
    public AudioClip acInit;
    public MGBossController owner;
    public float stunDuration;

    public ParticleSystem psBlow;
    public AudioClip acBlow;
    public float blowDelay;
    public bool isBlownOnEnable = false;
    public bool isNonCircle = false;
    public Transform explosionCenter;

    public GameObject[] pieces;
    public float[] expTorque = new float[] { 2f, 3f };
    public float expForce = 4f;
    public float expGrav = 0f;

    public GameObject[] deactivateObjs;

    public float destroyDelay;

    [Tooltip("Object to be destroyed on animation is completed.")]
    public GameObject
    
    destroyObj;

    public bool destroyPiecesOnComplete = true;

    private void OnEnable()
    {
        if (isBlownOnEnable)
        {
            Blow();
        }
    }

    public void Blow()
    {
        StartCoroutine(DelayBlow());
    }

    private IEnumerator DelayBlow()
    {
        if (owner != null && stunDuration > 0)
        {
            owner.ApplyStun(stunDuration);
        }
        if (acInit != null)
        {
            SoundManager.instance.PlaySoundFx(acInit);
        }

        yield return new WaitForSeconds(blowDelay);

        if (psBlow != null)
        {
            psBlow.Play();
        }
        if (acBlow != null)
        {
            SoundManager.instance.PlaySoundFx(acBlow);
        }

        foreach (GameObject go in deactivateObjs)
        {
            go.SetActive(false);
        }

        foreach (GameObject piece in pieces)
        {
            foreach (Animator anim in piece.GetComponentsInChildren<Animator>())
            {
                // Animators on the piece are disabled so they no longer set its transform while
                // physics moves it.
                anim.enabled = false;
            }

            // Unparenting lets pieces survive destroyObj being destroyed later by DelayDestroy.
            piece.transform.parent = null;
            piece.gameObject.SetActive(true);
            Rigidbody2D rig2d = piece.GetOrAddComponent<Rigidbody2D>();
            rig2d.gravityScale = expGrav;

            Vector3 dir;
            if (isNonCircle)
            {
                // Non-circular shapes use two random values from MGUtils.GetRandomPosOrNeg.
                // Otherwise each piece flies out along its own up axis, which points outward for a
                // ring.
                dir = new Vector3(MGUtils.GetRandomPosOrNeg(), MGUtils.GetRandomPosOrNeg());
            }
            else
            {
                dir = piece.transform.up;
            }
            // The random factor of 0.7 to 1 varies the push per piece; with expForce 4, the
            // impulse per unit of direction is 2.8 to 4.
            rig2d.AddForce(dir * expForce * Random.Range(0.7f, 1f), ForceMode2D.Impulse);

            // The spin direction is a coin flip. With expTorque {2,3}, torque falls between 2 and
            // 3 or between -3 and -2, so expTorque needs at least two entries.
            rig2d.AddTorque(Random.value > 0.5f ? Random.Range(expTorque[0], expTorque[1]) : Random.Range(-expTorque[0], -expTorque[1]),
                ForceMode2D.Impulse);


            // Shrinks uniformly to a thousandth of the piece's starting x scale over 4 seconds,
            // then optionally destroys it.
            DOTween.To(() => piece.transform.localScale, x => piece.transform.localScale = x,
                Vector3.one * piece.transform.localScale.x * 0.001f, 4f)
                .SetEase(Ease.InQuad)
                .OnComplete(() =>
                {
                if (destroyPiecesOnComplete)
                {
                    Destroy(piece.gameObject);
                }
                });
        }

        if (destroyDelay > 0)
        {
            StartCoroutine(DelayDestroy());
        }
    }

    private IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(destroyDelay);
        Destroy(destroyObj);
    }
}
