/*
 * Shows a leaderboard login button. Clicking it plays the click sound if a SoundClick object
 * exists and starts the Facebook login, and Update hides the button once the SDK reports a login.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class NewBottonleaderboard : MonoBehaviour
{
    /// <summary>
    /// Set after hiding, so Update does that step only once.
    /// </summary>
    bool check = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(FB.IsLoggedIn && check == false){
			gameObject.SetActive(false);
            check = true;
		}
	}

    void OnMouseDown()
    {
        if (GameObject.Find("SoundClick") != null)
        {
            GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
        }
        SingletonGame<FBManager>.Instance.OnLoginClick();
    }

	IEnumerator abc(){
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);

    }

	
}
