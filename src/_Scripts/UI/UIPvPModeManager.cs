/*
 * Switches the PvP mode screen between a random-ship event panel and the create and join room
 * buttons, depending on whether the controller reports random-ship mode as open. The status text
 * shows a localized mode name in the first case and the player's league name in the second. While
 * the screen is enabled, the controller's ticks update the clock text and a timeout re-runs the
 * panel check.
 */
using UnityEngine.UI;
using UnityEngine;
using Localization;

public class UIPvPModeManager : MonoBehaviour
{
    public GameObject eventPanel;
    public GameObject createRoomBtn;
    public GameObject joinRoomBtn;
    public Text status;
    public Text clock;

    void Start()
    {
        ActivePanel();
    }

    private void OnEnable()
    {
        // Subscribing here and removing the same handlers in OnDisable stops the controller from
        // calling a disabled screen.
        TSingleton<PVPRandomModeController>.Instance.timeTickListener += OnTimeTick;
        TSingleton<PVPRandomModeController>.Instance.timeoutListener += OnTimeOut;
    }

    private void OnDisable()
    {
        TSingleton<PVPRandomModeController>.Instance.timeTickListener -= OnTimeTick;
        TSingleton<PVPRandomModeController>.Instance.timeoutListener -= OnTimeOut;
    }

    public void OnTimeTick(string remainTime)
    {
        clock.text = remainTime;
    }

    public void OnTimeOut()
    {
        ActivePanel();
    }

    void ActivePanel()
    {
        bool isRandomShipOpening = TSingleton<PVPRandomModeController>.Instance.IsRandomShipOpening();
        eventPanel.SetActive(isRandomShipOpening);

        createRoomBtn.SetActive(!isRandomShipOpening);
        joinRoomBtn.SetActive(!isRandomShipOpening);

        if (isRandomShipOpening)
        {
            string value = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("txt_mode_random_ship");
            status.text = value;
        }
        else
        {
            // League numbers start at 1 while the name array starts at 0, so league 1 reads
            // leagues[0].
            int index = ItemManager.tournamentLeague - 1;
            UpdateChampions(index);
        }
    }

    void UpdateChampions(int index)
    {
        string[] leagues = RoomManager.LeagueName();
        if (status != null)
        {
            status.text = leagues[index];
        }
    }
}
