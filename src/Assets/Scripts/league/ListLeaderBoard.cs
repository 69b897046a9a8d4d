/*
 * ListLD is a plain record of one leaderboard entry with a gamstate profile; ManagerLD keeps the
 * leaderboad row components in listLD.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ListLD
{
    public int score;
    public string username;
    public int sumstart;
    public int highwave;
    public string id;
    public int level;
    public gamstate profile;
}

public class ManagerLD : MonoBehaviour
{
    public leaderboad[] listLD;

    public void loadlistall()
    {
    }

    public void loadlistfre()
    {

    }
}
