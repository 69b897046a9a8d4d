/*
 * On Start, tells the game-flow handler that the room scene finished loading.
 */
using UnityEngine;

public class PvPWaitRoomDemo : PvPRoomMonoBehaviour
{
    void Start()
    {
        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.LoadRoomCompleted);
    }
}
