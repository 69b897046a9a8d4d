/// <summary>
/// Identity that data sync is keyed by: Facebook id, Android or iOS.
/// </summary>
public enum SyncType
{
    FacebookId,
    Android,
    IOS
}
