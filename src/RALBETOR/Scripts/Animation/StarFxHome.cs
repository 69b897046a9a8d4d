/*
 * After a random delay of 0.1 to 4.5 seconds, activates one randomly chosen star effect. It then
 * starts the coroutine again to repeat without end, rerolling the index until it differs from the
 * star lit last time.
 */
using UnityEngine;
using System.Collections;

public class StarFxHome : MonoBehaviour {
	public GameObject[] fxStar;
	float randomTime;
	int randomStar;
	int currentStarActive = -1;
	void Start () {
        StartCoroutine(WaitShowStar());
    }

    IEnumerator WaitShowStar()
    {
		randomTime = Random.Range (0.1f, 4.5f);
		randomStar = Random.Range (0, fxStar.Length);
		yield return new WaitForSeconds(randomTime);
		while(randomStar == currentStarActive){
			randomStar = Random.Range (0, fxStar.Length);
			yield return null;
		}
		fxStar [randomStar].SetActive (true);
		currentStarActive = randomStar;
		StartCoroutine(WaitShowStar());
    }
}
