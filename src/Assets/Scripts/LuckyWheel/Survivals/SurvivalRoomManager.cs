/*
 * Joins a PvP survival room on a click, using the player record from SurvivalGameManager, range id
 * 1 and this class's own success and failure handlers.
 */
using UnityEngine;

public class SurvivalRoomManager : MonoBehaviour
{
    public JoinPvPSurvivalBehaviour mJoinPvPSurvivalBehaviour;

    private void Awake()
    {
        // Replaces any instance assigned to the public field in the Inspector.
        mJoinPvPSurvivalBehaviour = gameObject.AddComponent<JoinPvPSurvivalBehaviour>();
    }

    public void ClickJoinRoom()
    {
        PvPSurvivalUser user = SurvivalGameManager.GetSuvivalUserInfo();
        int rangeId = 1;//Any Way
        mJoinPvPSurvivalBehaviour.Send(user.id, user.name, rangeId,OnJoinRoomSuccess, OnJoindRoomFaild);
    }

    public void OnJoinRoomSuccess(JoinPvPSurvivalResponse roomData)
    {

    }

    public void OnJoindRoomFaild(string error)
    {

    }
}
