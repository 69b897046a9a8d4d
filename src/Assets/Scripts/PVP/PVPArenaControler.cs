/*
 * Keeps arena progress in PlayerPrefs: a win count that starts at 0 and is capped at MAX_WIN, and
 * a heart count that starts at MAX_HEART and never drops below zero. Each change is saved at once.
 */
using UnityEngine;

public class PVPArenaControler
{
    public const int MAX_WIN = 12;
    public const int MAX_HEART = 3;

    private const string TOTAL_WIN_KEY = "ArenaTotalWin";
    private const string REMAIN_HEART_KEY = "ArenaRemainHeart";

    public int GetTotalWin()
    {
        return PlayerPrefs.GetInt(TOTAL_WIN_KEY, 0);
    }

    public int GetRemainHeart()
    {
        return PlayerPrefs.GetInt(REMAIN_HEART_KEY, MAX_HEART);
    }

    public void WinArena()
    {
        PlayerPrefs.SetInt(TOTAL_WIN_KEY, Mathf.Min(GetTotalWin() + 1, MAX_WIN));
        PlayerPrefs.Save();
    }

    public void LoseArena()
    {
        // Example: with 1 heart left, a loss stores 0, and a further loss stores 0 again.
        PlayerPrefs.SetInt(REMAIN_HEART_KEY, Mathf.Max(GetRemainHeart() - 1, 0));
        PlayerPrefs.Save();
    }
}
