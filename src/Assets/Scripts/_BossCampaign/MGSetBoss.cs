/*
 * Registers itself as the static instance. Load writes its level and difficulty into GameManager's
 * static fields, then loads the BossCampaign scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MGSetBoss : MonoBehaviour
{
    public static MGSetBoss instance;
    public int levelScene = 21;
    public int difficultLevelBoss = 1;

    private void Awake()
    {
        instance = this;
    }

    public void Load()
    {
        GameManager.levelScene = levelScene;
        GameManager.difficultLevelBoss = difficultLevelBoss;
        SceneManager.LoadScene("BossCampaign");
    }
}
