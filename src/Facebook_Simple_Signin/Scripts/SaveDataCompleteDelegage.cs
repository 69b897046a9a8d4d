/// <summary>
/// Save outcome: success, accepted, new data, new version and firstReinstall.
/// </summary>
public delegate void SaveDataCompleteDelegage(bool success, bool accepted, string newData, int newVersion, bool firstReinstall);
