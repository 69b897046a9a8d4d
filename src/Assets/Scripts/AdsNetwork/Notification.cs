/*
 * Sets up Firebase Cloud Messaging at startup. Start checks Firebase's dependencies and asks
 * Firebase to repair them if they are not available. Once they are available, it sets isInit and
 * calls ReciveMessage. That method hooks the message and token handlers only when the stored level
 * is at least 3. The handlers are virtual, so a subclass can supply their behaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase;
using Firebase.Messaging;

public class Notification : Singleton<Notification>
{
    public bool isInit;
    DependencyStatus Depen = DependencyStatus.UnavailableOther;
    void Start()
    {
		Depen = FirebaseApp.CheckDependencies ();
		if (Depen != DependencyStatus.Available)
		{
			// The recheck runs in the repair task's continuation, so isInit and the subscription
			// wait for the repair; if the repair fails, isInit stays false and nothing is hooked.
			FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
				Depen = FirebaseApp.CheckDependencies ();
				if (Depen == DependencyStatus.Available)
				{
                    isInit = true;
					ReciveMessage ();
				} else
				{
					Debug.LogError (
						"Could not resolve all Firebase dependencies: " + Depen);
				}
			});
		} else
		{
			isInit = true;
			ReciveMessage ();
		}
    }

    public void ReciveMessage()
    {
        // DecodeData's level defaults to 1 when absent, so a new player gets no subscription until
        // reaching level 3.
        if (isInit && DecodeData.Get(GAMESTATE.LEVEL, 1) >= 3)
        {
            FirebaseMessaging.MessageReceived += OnMessageReceived;
            FirebaseMessaging.TokenReceived += OnTokenReceived;
        }
    }

    public virtual void NonAction(object sender, MessageReceivedEventArgs e)
    {
        
    }

    public virtual void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        FirebaseNotification notification = e.Message.Notification;
        if (notification != null)
        {

        }
        if (e.Message.From.Length > 0 && e.Message.Data.Count > 0)
        {
            foreach (KeyValuePair<string, string> iter in e.Message.Data)
            {
                
            }
        }
    }

    public virtual void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
       
    }
}
