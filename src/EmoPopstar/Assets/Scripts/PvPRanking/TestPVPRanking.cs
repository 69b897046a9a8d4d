/*
 * Test behaviour with two public handlers. One loads the scene named PvPRanking. The other builds
 * a PvPRankUser from random values.
 */
using BraroTo;
using BraroTo.Message.Impl;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestPVPRanking : MonoBehaviour
{
    PvPRankUser pvpRankUser;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ClickPVPRanking()
    {
        SceneManager.LoadScene("PvPRanking");
    }

    public void ClickAddUser()
    {
        // Each click replaces the previously stored user.
        pvpRankUser = new PvPRankUser();
        // Random.Range with int arguments excludes the upper bound, so the suffix runs from 0 to
        // 99999.
        pvpRankUser.id = "DJSndfh" + UnityEngine.Random.Range(0, 100000).ToString();
        pvpRankUser.nickname = "Tester1" + UnityEngine.Random.Range(0, 100000).ToString();
        // Points fall in 10..999 and stars in 1..3.
        pvpRankUser.pvpPoint = UnityEngine.Random.Range(10, 1000);
        pvpRankUser.stars = UnityEngine.Random.Range(1, 4);

        // This draws 0..5, so all six cases can occur, including None.
        switch (UnityEngine.Random.Range(0, 6))
        {
            case 0:
                pvpRankUser.badge = PvPBadge.None;
                break;
            case 1:
                pvpRankUser.badge = PvPBadge.Bronze;
                break;
            case 2:
                pvpRankUser.badge = PvPBadge.Silver;
                break;
            case 3:
                pvpRankUser.badge = PvPBadge.Gold;
                break;
            case 4:
                pvpRankUser.badge = PvPBadge.Platinum;
                break;
            case 5:
                pvpRankUser.badge = PvPBadge.Diamond;
                break;
        }
        pvpRankUser.userId = string.Empty;

    }
}
