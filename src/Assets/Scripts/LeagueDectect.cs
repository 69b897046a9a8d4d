/*
 * Shows the current tournament league's name and icon. tournamentLeague counts from 1, so league 3
 * reads entry 2 of the name list and of the icon set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueDectect : MonoBehaviour
{
    public Text champions;
   public ImageChange leagueIcon;

    void Start()
    {
        var index = ItemManager.tournamentLeague - 1;
        UpdateChampions(index);
        leagueIcon.ChangeImageUI(index, true);
    }

    private void UpdateChampions(int index)
    {
        var th = RoomManager.LeagueName();
        if (champions != null)
        {
            champions.text =   th[index];
        }

    }
}
