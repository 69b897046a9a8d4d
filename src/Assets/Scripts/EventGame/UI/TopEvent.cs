/*
 * Fills one leaderboard row from GAMESTATE.EV each time it is enabled, using its sibling index as
 * the entry index. Rows past the end of the list stay unchanged, and each text or avatar field is
 * filled only if assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopEvent : MonoBehaviour
{
    public Text Name;
    public Text Acoin;
    public Text Level;
    public Image Avatar;

    void OnEnable()
    {
        int i = transform.GetSiblingIndex();
        if (i >= GAMESTATE.EV.Count)
        {
            return;
        }
        UserEndless user = GAMESTATE.EV[i];
        if (Name != null) Name.text = user.name;
        if (Acoin != null) Acoin.text = user.score.ToString();
        if (Level != null) Level.text = user.hightWave.ToString();
        if (Avatar != null) FBAvatarDownloader.Instance.DownloadAvatar(Avatar, user.id);
    }
}
