/*
 * Builds the local player's survival record from the device id and the stored player name, then
 * pushes it through a PushDataPvPSurvivalBehaviour added in Awake. The static GetSuvivalUserInfo
 * builds the same record for SurvivalRoomManager's join.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivalGameManager : MonoBehaviour
{
    public Text remainPlayer;
    public Text remainTime;
    public Text nextWave;
    public Text currentWave;
    public Text battleLeader;

    private PushDataPvPSurvivalBehaviour mPushDataPvPSurvivalBehaviour;

    private void Awake()
    {
        // The component is created on this GameObject here, so PingAndGetInfo must not run before
        // Awake.
        mPushDataPvPSurvivalBehaviour = gameObject.AddComponent<PushDataPvPSurvivalBehaviour>();
    }

    public void PingAndGetInfo()
    {
        PvPSurvivalUser user = new PvPSurvivalUser();
        user.id = SyncUtils.GetDeviceId();
        user.name = PlayerPrefs.GetString("NameUser", "NoName"); ;
        user.wave = 1;
        // Both handlers are null, so the push result is never passed back to this manager.
        mPushDataPvPSurvivalBehaviour.Send(user, null, null);
    }


    public void OnReceivePingData(PvPSurvivalRoom battleInfo)
    {

    }

    public void UpdateBattleState()
    {

    }

    public void WinGame()
    {

    }

    public void LoseGame()
    {

    }

    public static PvPSurvivalUser GetSuvivalUserInfo()
    {
        PvPSurvivalUser user = new PvPSurvivalUser();
        user.id = SyncUtils.GetDeviceId();
        user.name = PlayerPrefs.GetString("NameUser", "NoName"); ;
        user.wave = 1;
        return user;
    }
}
