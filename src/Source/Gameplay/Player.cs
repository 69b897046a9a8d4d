using UnityEngine;

public partial class Player : MonoBehaviour
{
    public const string PREF_FIRST_TUTORIAL_PASS = "FirstTutorialPass";

    public static bool IsFirstToutorial()
    {
        return PlayerPrefs.GetInt(PREF_FIRST_TUTORIAL_PASS, 0) == 0;
    }

    public static void PassFirstToutorial()
    {
        PlayerPrefs.SetInt(PREF_FIRST_TUTORIAL_PASS, 1);
        PlayerPrefs.Save();
    }
}
