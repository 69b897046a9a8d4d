/*
 * Returns a persistent user id: it reads the id from PlayerPrefs, and on first use it generates a
 * 32-hex-digit GUID, then stores and saves it.
 */
using UnityEngine;

public class AlriRelPvPLeaderBoard
{
    private const string USER_ID_KEY = "PvPLeaderBoardUserId";

    public static void GetOrRandomUserId(ref string userId)
    {
        userId = PlayerPrefs.GetString(USER_ID_KEY, string.Empty);
        if (string.IsNullOrEmpty(userId))
        {
            userId = System.Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString(USER_ID_KEY, userId);
            PlayerPrefs.Save();
        }
    }
}
