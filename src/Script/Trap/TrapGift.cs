/*
 * Active drops 2 to 4 gifts in sequence. Each shows a warning at a random x along the top for 1.5
 * seconds, then spawns the "Drone1_Gift" impact three units above that warning.
 */
using System.Collections;
using UnityEngine;
public class TrapGift : MonoBehaviour
{
    public GameObject[] noti;

    private Vector3 posRandom;

    private float randomTime;

    private float nextTime;

    private WaitForSeconds waitHide;

    private void Awake()
    {
        waitHide = new WaitForSeconds(1.5f);
    }

    public void Active()
    {
        int num = Random.Range(2, 5);
        nextTime = 0f;
        for (int i = 0; i < num; i++)
        {
            StartCoroutine(WaitSpawn(i));
        }
    }

    private IEnumerator WaitSpawn(int index)
    {
        randomTime = Random.Range(2f, 5f);
        // Delays accumulate in nextTime. For example, draws of 3 and 4 put the warnings at 3 and 7
        // seconds.
        nextTime += randomTime;
        Vector3 posRandom = new Vector3(Random.Range(-3f, 3f), 5.5f, 0f);
        Vector3 posTrap = new Vector3(posRandom.x, posRandom.y + 3f, 0f);
        yield return new WaitForSeconds(nextTime);
        noti[index].transform.position = posRandom;
        noti[index].SetActive(value: true);
        yield return waitHide;
        noti[index].SetActive(value: false);
        BulletController.SpawnImpact("Drone1_Gift", posTrap, Quaternion.identity);
    }
}
