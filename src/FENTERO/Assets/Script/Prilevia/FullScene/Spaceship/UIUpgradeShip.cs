/*
 * Switches the ship upgrade screen between the main-ship view, its skin panel and the mini-ship
 * view. ShowMainUnlock and ShowMainLock share ShowMain, which records the current ship, hides the
 * mini group and toggles the unlocked panel. ClickSelectMini opens the mini tab and passes the
 * chosen index to the UIMiniShip instance, skipping that step when none exists. Notification
 * checks combine a PlayerPrefs click flag with decoded unlock data, and UpdateStar lights stars up
 * to a decoded limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradeShip : MonoBehaviour
{
    public static UIUpgradeShip instance;

    public GameObject groupMain;
    public GameObject groupMini;
    public GameObject uiMainUnlocked;
    public GameObject uiMainSkin;
    public GameObject[] mainSkin;
    public GameObject notiSkin;
    public GameObject notiMini;
    public GameObject uiPiece;
    public GameObject[] stars;
    public Text txtPieceLock;
    public Text txtPieceUnlock;
    public CheckNotiUpgrade checkNotiUpgrade;
    public int currentShip;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void ShowMainUnlock(int ship)
    {
        ShowMain(ship, true);
    }

    public void ShowMainLock(int ship)
    {
        ShowMain(ship, false);
    }

    void ShowMain(int ship, bool unlocked)
    {
        currentShip = ship;
        groupMini.SetActive(false);
        groupMain.SetActive(true);
        // Only the unlocked panel depends on the lock state; the piece count shown below is
        // refreshed either way.
        uiMainUnlocked.SetActive(unlocked);
        txtPieceUnlock.text = Singleton<ItemManager>.Instance.GetPiece().ToString();
    }

    /// <summary>
    /// Hides the skin panel and every skin object, then returns to the main group.
    /// </summary>
    public void HideUiMainSkin()
    {
        uiMainSkin.SetActive(false);
        foreach (GameObject skin in mainSkin)
        {
            skin.SetActive(false);
        }
        groupMain.SetActive(true);
    }

    /// <summary>
    /// True only while the skin was never clicked (key absent or 0) and its decoded unlock value is
    /// exactly 1.
    /// </summary>
    public bool CheckNotiUnlockSkin(int ship)
    {
        return PlayerPrefs.GetInt("ClickSkin" + ship, 0) == 0 && DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(ship), 0) == 1;
    }

    public void CheckNotiUnlockMini()
    {
        notiMini.SetActive(checkNotiUpgrade.CheckNotiUnlockMini());
    }

    public void ClickTabMini()
    {
        uiMainSkin.SetActive(false);
        groupMain.SetActive(false);
        groupMini.SetActive(true);
    }

    public void ClickSelectMini(int index)
    {
        ClickTabMini();
        // The mini-ship view may not exist yet, in which case only the tab switches.
        if (UIMiniShip.instance != null)
        {
            UIMiniShip.instance.indexMini = index;
            UIMiniShip.instance.SetInfo();
        }
    }

    /// <summary>
    /// Activates the first limit stars and hides the rest; with limit 3 and 5 stars, indices 0 to 2
    /// show and 3 to 4 hide. A missing value gives 0, so all stars hide.
    /// </summary>
    public void UpdateStar(int ship)
    {
        int limit = DecodeData.Get(GAMESTATE.LIMIT_POWER + ship, 0);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < limit);
        }
    }
}
