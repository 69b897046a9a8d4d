using UnityEngine;

/// <summary>
/// Reports whether the device has any network reachability, either carrier or local-area.
/// </summary>
public static class ButtonController
{
	public static bool IsNetworkAvailable
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
}
