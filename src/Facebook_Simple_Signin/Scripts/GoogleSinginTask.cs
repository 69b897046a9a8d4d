/*
 * Google Play Games sign-in. LogIn configures and activates the Play Games platform, authenticates
 * the local user, and forwards the result to the shared success or failure handlers.
 * mAuthenticating blocks overlapping attempts until the callback arrives.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class GoogleSinginTask : SignInTask
{
	private bool mAuthenticating;

	private PlayGamesPlatform mPlayGamesPlatform;

	public bool Authenticated => Social.Active.localUser.authenticated;

	public GoogleSinginTask()
	{
		accountType = AccountType.Google;
	}

	private void Awake()
	{
		accountType = AccountType.Google;
	}

	public override void LogIn()
	{
		if (Authenticated)
		{
			OnAuthenticationFinished(true);
		}
		else if (mAuthenticating)
		{
			Debug.LogWarning("Ignoring repeated call to Authenticate().");
		}
		else
		{
			PlayGamesPlatform.DebugLogEnabled = false;
			PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().Build();
			PlayGamesPlatform.InitializeInstance(configuration);
			// Kept so Logout can sign out of this platform. It stays null if LogIn never activated
			// it, and Logout then skips the sign-out.
			mPlayGamesPlatform = PlayGamesPlatform.Activate();
			mAuthenticating = true;
			Social.localUser.Authenticate(OnAuthenticationFinished);
		}
	}

	public override void Logout(bool forceResync = true)
	{
		if (IsLoggedIn())
		{
			base.Logout(forceResync);
			if (mPlayGamesPlatform != null)
			{
				mPlayGamesPlatform.SignOut();
			}
		}
	}

	public override bool IsLoggedIn()
	{
		return base.IsLoggedIn();
	}

	internal void OnAuthenticationFinished(bool success)
	{
		// Cleared before the result is handled, so a failed attempt can be retried.
		mAuthenticating = false;
		if (success)
		{
			OnLoggedInSuccess(Social.localUser.id, Social.localUser.userName);
		}
		else
		{
			OnLoginFaild();
		}
	}
}
