/*
 * Handles a successful Facebook login by asking the saved-game manager to fetch the server copy
 * for that ID. When the manager offers data, a confirmation dialog lets the player choose.
 * Accepting writes the data into the player preferences and reports true back to the manager;
 * declining reports false.
 */
using UnityEngine;
using System;
using ABIPlugins;

public class SavedGameDemo : MonoBehaviour
{
    private static SysnFacebookDataEvent facebookDataEvent;

    void Start()
    {

    }
    public void OnFacebookLoginSuccessEventCallback()
    {
        string facebookId = "............";
        SavedGameManager.Instance.SysnOnFacebookLogin(facebookId, delegate (SyncData data, bool success, Action<bool> callback)
        {
            // The manager passes success true only when it has data to offer, so nothing is shown
            // otherwise.
            if (success)
            {
                SingletonPopup<DialogConfirm>.Instance.Show("Do you want to get last game state?", delegate
                {
                    SyncDataUtil.SetAllPlayerPrefData(data);
                    if (callback != null)
                    {
                        callback(true);
                    }
                }, delegate
                {
                    if (callback != null)
                    {
                        callback(false);
                    }
                }, string.Empty);
            }
        });
    }
}
