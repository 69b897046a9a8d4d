/*
 * Active resets the poison cloud to posStart and sinks it to y = -6 over 12 seconds. Meanwhile
 * WaitMove drifts it to a new random x every 2 to 4 seconds. The drift loop stops at its first
 * check after the sinking tween completes.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
public class TrapPoisonArena : MonoBehaviour
{
    public GameObject poisonFx;

    public Transform posStart;

    private Transform poisonTrans;

    private float xRandom;

    private float randomTime;

    private bool isDone;

    private void Awake()
    {
        poisonTrans = poisonFx.transform;
    }

    public void Active()
    {
        isDone = false;
        poisonFx.transform.position = posStart.position;
        poisonFx.SetActive(value: true);
        poisonTrans.DOMoveY(-6f, 12f).SetEase(Ease.Linear).OnComplete(delegate
        {
            isDone = true;
        });
        StartCoroutine(WaitMove());
    }

    private IEnumerator WaitMove()
    {
        xRandom = Random.Range(-3.5f, 3.5f);
        randomTime = Random.Range(2f, 4f);
        poisonTrans.DOMoveX(xRandom, randomTime).SetEase(Ease.Linear);
        yield return new WaitForSeconds(randomTime);
        if (!isDone)
        {
            StartCoroutine(WaitMove());
        }
    }
}
