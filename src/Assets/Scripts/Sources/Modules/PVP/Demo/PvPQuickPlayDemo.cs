/*
 * Starts a two-player quick-play match as soon as the object starts, then reacts to game-flow
 * events by loading scenes. It inherits the event hook from PvPRoomMonoBehaviour and overrides it
 * to handle two of the events.
 */
using Game.UI;
using UnityEngine;

public class PvPQuickPlayDemo : PvPRoomMonoBehaviour
{
    void Start()
    {
        OnClickQuickPlay();
    }

    public void OnClickQuickPlay()
    {
        var config = new PvPGameConfig();
        // The filter holds only the Medium mode value, cast to int to match the int[] field.
        config.roomFilters = new int[] {(int) PvPHomeSceneManager.PvPModeType.Medium};
        config.maxPlayer = 2;
        config.bet = 100;
        config.betType = BetType.Crystal;

        TSingleton<PvPGameFlowHandler>.Instance.QuickPlay(config);
    }

    public override void OnGameFlowEvent(PvPGameFlowEvent eventType)
    {
        BPDebug.LogMessage("OnGameFlowEvent: " + eventType.ToString());
        switch (eventType)
        {
            case PvPGameFlowEvent.LoadingWaitingRoom:
                Singleton<WaitScene>.Instance.LoadScene("Upgrade");
                break;
            case PvPGameFlowEvent.ReplayTimeOut:
                // Home is loaded inside the callback given to LeaveRoom, not right after the call.
                TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(() => { Singleton<WaitScene>.Instance.LoadScene("Home"); });
                break;
        }
    }
}
