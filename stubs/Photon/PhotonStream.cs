// Stand-in for PUN classic's PhotonStream and PhotonMessageInfo, named by the game's IPunObservable (no view is ever serialized).
public class PhotonStream
{
}

public struct PhotonMessageInfo
{
}
