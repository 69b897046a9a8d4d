public class SGConst
{
	public static int ONLINE_SYNC_DURATION_IN_SECONDS = 1800;

	public SGConst()
	{
	}
}
