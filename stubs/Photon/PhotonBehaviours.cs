// Stand-in for PUN classic's Photon.MonoBehaviour and Photon.PunBehaviour (the callbacks PhotonNetwork delivers by name).
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
    }

    /// <summary>
    /// Lacks PUN's OnPhotonRandomJoinFailed; PhotonNetwork still sends that message by name, so a
    /// subclass that declares it receives it.
    /// </summary>
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToPhoton() { }

        public virtual void OnConnectedToMaster() { }

        public virtual void OnDisconnectedFromPhoton() { }

        public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }

        public virtual void OnConnectionFail(DisconnectCause cause) { }

        public virtual void OnPhotonMaxCccuReached() { }

        public virtual void OnJoinedLobby() { }

        public virtual void OnReceivedRoomListUpdate() { }

        public virtual void OnCreatedRoom() { }

        public virtual void OnPhotonCreateRoomFailed(object[] codeAndMsg) { }

        public virtual void OnJoinedRoom() { }

        public virtual void OnPhotonJoinRoomFailed(object[] codeAndMsg) { }

        public virtual void OnLeftRoom() { }

        public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient) { }

        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }

        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }

        public virtual void OnPhotonPlayerActivityChanged(PhotonPlayer otherPlayer) { }

        public virtual void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps) { }
    }
}
