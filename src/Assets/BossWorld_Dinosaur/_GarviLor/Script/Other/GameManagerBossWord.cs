using UnityEngine;

public class GameManagerBossWord : MonoBehaviour
{
    public static GameManagerBossWord instance;

    public GameObject listReward;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
