/// <summary>
/// Holds sync limits; the sync interval of 1800 seconds is 30 minutes.
/// </summary>
public class SGConst
{
	public static int ONLINE_SYNC_DURATION_IN_SECONDS = 1800;
	public const int MAX_DEVICE_PER_FB_ACCOUNT = 3;
	public const int MAX_REINSTALL_PERMISS = 3;

	public SGConst()
	{
	}
}
