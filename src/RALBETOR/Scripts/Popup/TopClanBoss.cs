/*
 * Fills one row of the clan boss ranking: one-based rank, name, score with thousands separators
 * and an avatar download.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopClanBoss : MonoBehaviour
{
    public Image imgAvatar;
    public Text txtRank;
    public Text txtName;
    public Text txtScore;

    public void Show(TopClanBossRecord data, int index)
    {
        if (txtRank != null)
        {
            // index is zero-based, so the first row shows 1.
            txtRank.text = (index + 1).ToString();
        }
        txtName.text = data.name;
        txtScore.text = data.score.ToString("N0");
        if (imgAvatar != null)
        {
            Singleton<FBAvatarDownloader>.Instance.DownloadAvatar(imgAvatar, data.userId);
        }
    }
}
