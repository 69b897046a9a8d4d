/*
 * Runs the ghost trap. Active shows a warning for 1.5 seconds, then enables and grows the black
 * hole and releases three ghosts one after another. Each TrapGhostItem raises countHide when its
 * flight ends, and the third one calls Hide, which shrinks and disables the black hole.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
public class TrapGhostFly : MonoBehaviour
{
    public GameObject noti;

    public GameObject blackHole;

    public GameObject[] listGhost;

    private float randomTime;

    private float nextTime;

    public int countHide;

    private WaitForSeconds waitHide;

    private void Awake()
    {
        waitHide = new WaitForSeconds(1.5f);
    }

    public void Active()
    {
        countHide = 0;
        // One random step is drawn per activation and added once per ghost. For example, a step of
        // 0.8 releases ghosts at 0.8, 1.6 and 2.4 seconds.
        randomTime = Random.Range(0.5f, 1.5f);
        nextTime = 0f;
        StartCoroutine(WaitActive());
    }

    public void Hide()
    {
        blackHole.transform.DOScale(0f, 0.5f).OnComplete(delegate
        {
            blackHole.SetActive(value: false);
        });
    }

    private IEnumerator WaitActive()
    {
        noti.SetActive(value: true);
        yield return waitHide;
        noti.SetActive(value: false);
        blackHole.SetActive(value: true);
        blackHole.transform.DOScale(2f, 0.5f);
        for (int i = 0; i < 3; i++)
        {
            StartCoroutine(WaitSpawn(i));
        }
    }

    private IEnumerator WaitSpawn(int index)
    {
        nextTime += randomTime;
        Vector3 posRandom = new Vector3(Random.Range(-3f, 3f), Random.Range(-5f, 5f), 0f);
        yield return new WaitForSeconds(nextTime);
        listGhost[index].SetActive(value: true);
    }
}
