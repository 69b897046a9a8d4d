/*
 * Keeps a static handle to the live boss-world menu and gates its Play button. The button starts
 * hidden and is shown only when the boss-data request reports going as true, and errors leave it
 * hidden. Clicking it loads the BossWorldPlay scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerBossWord : MonoBehaviour
{
    public static GameManagerBossWord instance;

    public GameObject listReward;
    public Button btnPlay;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        btnPlay.gameObject.SetActive(false);
        btnPlay.onClick.AddListener(() => Singleton<WaitScene>.Instance.LoadScene("BossWorldPlay"));
        DungRequestBehaviour.mReadDataBossWorld.RequestDataBoss(going => btnPlay.gameObject.SetActive(going), error => { });
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
