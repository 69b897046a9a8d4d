/*
 * Test harness that keeps a hidden boss template across scene loads. After a fixed chain of
 * scenes, it spawns a copy of the boss in the boss scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MGBossTest : MonoBehaviour
{
    public GameObject bossInstance;
    public static MGBossTest instance;
    public bool loadOnAwake = true;

    void Awake()
    {
        if (bossInstance != null)
        {
            instance = this;
            bossInstance.gameObject.SetActive(false);
            // Parenting under this persistent object keeps the inactive template alive through
            // scene changes.
            bossInstance.transform.SetParent(transform);

            DontDestroyOnLoad(gameObject);
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        // Starts the chain: Buffer leads to LoadStart, and reaching Home leads on to BossCampaign,
        // where the boss is spawned.
        if (loadOnAwake)
        {
            SceneManager.LoadScene("Buffer");
        }
    }

    void OnSceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        if (bossInstance != null)
        {
            if (arg0.name == "Buffer")
            {
                SceneManager.LoadScene("LoadStart");
            }
            else if (arg0.name == "BossCampaign")
            {
                // The copy is spawned at the origin and activated, since the template itself stays
                // inactive.
                var obj = Instantiate(bossInstance, Vector3.zero, Quaternion.identity);
                obj.SetActive(true);
            }
            else if (arg0.name == "Home")
            {
                SceneManager.LoadScene("BossCampaign");
            }
        }
    }
}
