/*
 * Shows the end-of-match screen for clan PvP. On Start it records the win flag in the shared
 * GAMESTATE.dataEndClanPvP, submits that record to the history store, and shows the wave reached
 * and the match time. Home loads the Home scene and replay re-inits clan PvP; both then leave the
 * PvP room.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiEndGameClanPvP : MonoBehaviour
{
    public Text wave;
    public Text gold;
    public bool isWin;
    public Button clickHome;
    public Button clickReplay;
    void Start()
    {
        GAMESTATE.dataEndClanPvP.win = isWin;
        DungRequestBehaviour.mStoreClanPvPHistory.Request(GAMESTATE.dataEndClanPvP);

        wave.text = SingletonGame<LevelManager>.Instance.GetWave() + string.Empty;
        // The gold Text shows TotalMatchTime, formatted with "n0" digit grouping.
        gold.text = TSingleton<PvPGameFlowHandler>.Instance.TotalMatchTime.ToString("n0");
        clickHome.onClick.AddListener(ClickHome);
        clickReplay.onClick.AddListener(ClickReplay);
    }
    public void ClickHome()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        BPDebug.LogMessage("Click home Clan");
        Singleton<WaitScene>.Instance.LoadScene("Home");
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(()=> { 
            BPDebug.LogMessage("Click home Clan Done");
        });
    }


    public void ClickReplay()
    {
        BPDebug.LogMessage("Click Replay Clan");
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Singleton<DungRequestBehaviour>.Instance.InitClanPvP();
        TSingleton<PvPGameFlowHandler>.Instance.LeaveRoom(()=>{ 
            BPDebug.LogMessage("Click Replay Clan Done");
        });
    }
}
