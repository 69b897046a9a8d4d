/*
 * Facebook sign-in. Login requests profile permissions, then a Graph API call fetches the id and
 * name, which go to the shared OnLoggedInSuccess path; any failure goes to OnLoginFaild. On setup,
 * a saved logged-in flag that the SDK no longer confirms is cleared with a resyncing logout.
 */
using Facebook.Unity;
using SimpleJSON;
using System.Collections.Generic;

public class FacebookSinginTask : SignInTask
{
	public FacebookSinginTask()
	{
		FB.Init(OnInitComplete);
		accountType = AccountType.Facebook;
		// Runs only if the SDK is already initialized; otherwise OnInitComplete performs the same
		// check.
		if (FB.IsInitialized && IsLoggedIn() && !FB.IsLoggedIn)
		{
			base.Logout(true);
		}
	}

	private void Awake()
	{
		FB.Init(OnInitComplete);
		accountType = AccountType.Facebook;
		if (FB.IsInitialized && IsLoggedIn() && !FB.IsLoggedIn)
		{
			base.Logout(true);
		}
	}

	private void OnInitComplete()
	{
		if (IsLoggedIn() && !FB.IsLoggedIn)
		{
			base.Logout(true);
		}
	}

	public override void LogIn()
	{
		List<string> list = new List<string>
		{
			"public_profile",
			"user_friends"
		};
		FB.LogInWithReadPermissions(list, AuthCallback);
		base.LogIn();
	}

	public override void Logout(bool forceResync = true)
	{
		// Acts only while the saved flag says logged in, so repeated calls do nothing.
		if (IsLoggedIn())
		{
			base.Logout(forceResync);
			FB.LogOut();
		}
	}

	public override bool IsLoggedIn()
	{
		return base.IsLoggedIn();
	}

	private void AuthCallback(ILoginResult result)
	{
		// Success is judged by the SDK's login state, not by the result object.
		if (FB.IsLoggedIn)
		{
			AccessToken currentAccessToken = AccessToken.CurrentAccessToken;
			string query = "me?fields=id, name, email, friends.limit(100)";
			FB.API(query, HttpMethod.GET, GetInfoCallback);
		}
		else
		{
			OnLoginFaild();
		}
	}

	public void GetInfoCallback(IGraphResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			OnLoginFaild();
			return;
		}
		// The id and name fields of the Graph response are read as strings.
		JSONNode json = JSON.Parse(result.RawResult);
		string id = (string)json["id"];
		string name = (string)json["name"];
		OnLoggedInSuccess(id, name);
	}
}
