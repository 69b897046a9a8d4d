using ExitGames.Client.Photon;


/// <summary>An interface for observable scripts. Implement OnPhotonSerializeView to make your class observable via PhotonView.</summary>
public interface IPunObservable
{
    /// <summary>
    /// Called by PUN several times per second, so that your script can write and read synchronization data for the PhotonView.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);

}
