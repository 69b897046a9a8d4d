/*
 * Fills one PvP history row. Show copies the record into the opponent avatar, name, mode label,
 * time, bet amount and bet icon, and switches the win or lose visuals. Clicking the row opens the
 * detail popup with the record last passed to Show.
 */
using UnityEngine;
using UnityEngine.UI;
using BraroTo;
using BraroTo.Data;


public class ShowUserPvPHistory : MonoBehaviour
{
    public Image imgFrame;
    public Sprite sprFrameWin;
    public Sprite sprFrameLose;
    public Image opAvatar;
    public Image typeBet;
    public Text txtTimes;
    public Text txtName;
    public Text txtPrice;
    public Text txtMode;
    public GameObject win;
    public GameObject lose;
    public Sprite gold;
    public Sprite crystal;
    PvPUserHistory data;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ShowDetailPvP);
    }

    public void Show(PvPUserHistory data)
    {
        this.data = data;
        // Only the first opponent is shown, so opIds and opNames need at least one entry.
        Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(opAvatar, data.opIds[0]);
        txtName.text = data.opNames[0];
        var time = ItemManager.ConvertTimestampToUTCtime(data.timestamp);
        txtMode.text = PvPModeToString(data.pvpType);
        // Shows the converted time as year/month/day and a 24-hour clock with zero-padded fields.
        txtTimes.text = time.ToString("yyyy/MM/dd HH:mm:ss");
        txtPrice.text = data.bet.ToString();
        // Any bet type other than Crystal shows the gold icon.
        if (data.betType == BetType.Crystal)
        {
            typeBet.sprite = crystal;
        }
        else
        {
            typeBet.sprite = gold;
        }
        // Resizes the icon to the chosen sprite's own pixel size, so each sprite keeps its size.
        typeBet.SetNativeSize();
        if (data.win) {
            imgFrame.sprite = sprFrameWin;
            win.SetActive(true);
            lose.SetActive(false);
        } else {
            imgFrame.sprite = sprFrameLose;
            win.SetActive(false);
            lose.SetActive(true);
        }
        gameObject.SetActive(true);
    }

    void ShowDetailPvP()
    {
        // data stays null until Show has run.
        ABIPlugins.SingletonPopup<UiDetailPvPHistory>.Instance.Show(data);
    }

    /// <summary>
    /// Collapses every variant to its player layout, e.g. PvP1vs3Super and PVP1vs3Random both give
    /// "1vs3"; a type missing from the switch returns an empty string.
    /// </summary>
    string PvPModeToString(PVPType pvpType){
        string result = string.Empty;
        switch(pvpType){
        case PVPType.PvP1vs1:
            result="1vs1";
            break;
        case PVPType.PvP1vs1Chat:
            result="1vs1";
            break;
        case PVPType.PvP1vs1Super:
            result="1vs1";
            break;
        case PVPType.PvP1vs3:
            result="1vs3";
            break;
        case PVPType.PvP1vs3Super:
            result="1vs3";
            break;
        case PVPType.PvP2vs2:
            result="2vs2";
            break;
        case PVPType.PvP2vs2Super:
            result="2vs2";
            break;
        case PVPType.PVPArena:
            result="Arena";
            break;
        case PVPType.PvP1vs1Clan:
            result="1vs1";
            break;
        case PVPType.PVP1vs1Random:
            result="1vs1";
            break;
        case PVPType.PVP1vs3Random:
            result="1vs3";
            break;
        case PVPType.PVP1vs1ClanTour:
            result="1vs1";
            break;
        }
        return result;
    }
}
