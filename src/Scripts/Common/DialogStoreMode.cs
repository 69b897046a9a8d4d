/// <summary>
/// Store dialog modes with the explicit values zero and three; one and two have no name.
/// </summary>
public enum DialogStoreMode
{
    Gold = 0,
    Crystal = 3
}
