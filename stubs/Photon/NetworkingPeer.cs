// Stand-in for PUN classic's NetworkingPeer (PhotonNetwork.networkingPeer): raises events that reach the local OnEventCall listeners.
public class NetworkingPeer
{
    internal NetworkingPeer() { }

    public virtual bool OpRaiseEvent(byte eventCode, object customEventContent, bool sendReliable, RaiseEventOptions raiseEventOptions)
    {
        return PhotonNetwork.RaiseLocally(eventCode, customEventContent, raiseEventOptions ?? RaiseEventOptions.Default);
    }
}
