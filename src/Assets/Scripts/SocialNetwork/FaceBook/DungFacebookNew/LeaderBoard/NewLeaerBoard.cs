/*
 * Fills one leaderboard row from the assigned user each time the object is enabled. It shows the
 * rank 1-based from topUser, the name and three numeric user values, and starts an avatar download
 * when user.k is non-empty. Missing text fields are skipped, and with no user nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewLeaerBoard : MonoBehaviour
{
    public User user;
    public int topUser;
    public Text txtTop;
    public Text txtName;
    public Text txtStar;
    public Text txtEndless;
    public Text txtLevel;
    public Image avatar;

    void OnEnable()
    {
        if (user == null)
        {
            return;
        }
        if (txtTop != null) txtTop.text = (topUser + 1).ToString();
        if (txtName != null) txtName.text = user.n;
        if (txtStar != null) txtStar.text = user.d.ToString();
        if (txtEndless != null) txtEndless.text = user.b.ToString();
        if (txtLevel != null) txtLevel.text = user.c.ToString();
        if (avatar != null && !string.IsNullOrEmpty(user.k)) FBAvatarDownloader.Instance.DownloadAvatar(avatar, user.k);
    }
}
