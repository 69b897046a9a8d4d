/// <summary>
/// Callback that receives synced data and whether the sync hit an error.
/// </summary>
public delegate void SysnDataResult(SyncData data, bool haveError);
