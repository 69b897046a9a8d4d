/*
 * Game Center sign-in through Unity's Social API. It authenticates the local user if needed and
 * passes its id and user name to the shared success path, or reports failure.
 */
using UnityEngine;

public class GameCenterSinginTask : SignInTask
{
	public GameCenterSinginTask()
	{
		accountType = AccountType.GameCenter;
	}

	private void Awake()
	{
		accountType = AccountType.GameCenter;
	}

	public override void LogIn()
	{
		if (!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate(ProcessAuthentication);
			base.LogIn();
		}
		else
		{
			// The user is already authenticated, so the success path runs at once and base.LogIn
			// is skipped.
			ProcessAuthentication(true);
		}
	}

	public override void Logout(bool forceResync = true)
	{
		if (IsLoggedIn())
		{
			base.Logout(forceResync);
		}
	}

	public override bool IsLoggedIn()
	{
		return base.IsLoggedIn();
	}

	private void ProcessAuthentication(bool success)
	{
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
