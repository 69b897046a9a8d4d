/*
 * When a click is released over this object's collider, plays the click sound if that object
 * exists. It then opens the NewLeaderBoard scene if logged into Facebook, or activates NewBotton
 * otherwise.
 */
using UnityEngine;
using Facebook.Unity;

public class LeaderboardNew : MonoBehaviour
{
    public GameObject NewBotton;

    void Start()
    {
        
    }
    void OnMouseUpAsButton()
    {
        if (GameObject.Find("SoundClick") != null)
        {
            GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
        }
        if (FB.IsLoggedIn)
        {
            Singleton<WaitScene>.Instance.LoadScene("NewLeaderBoard");
        }
        else
        {
            NewBotton.SetActive(true);
        }

    }
    
}
