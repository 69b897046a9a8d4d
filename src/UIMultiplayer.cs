/*
 * Shows a doubled-reward badge and its remaining PvP match count from ItemManager, refreshed each
 * time the object is enabled. Either view may be unassigned. The static instance points at the
 * most recently awakened copy and is cleared on destroy only if it still points at this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMultiplayer : MonoBehaviour
{
    public static UIMultiplayer instance;

    public GameObject x2Reward;
    public Text txtX2RewardMatch;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        CheckStateX2Reward();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void CheckStateX2Reward()
    {
        int remainMatch = Singleton<ItemManager>.Instance.GetPVPMatchX2();
        if (x2Reward != null)
        {
            x2Reward.SetActive(remainMatch > 0);
        }
        if (txtX2RewardMatch != null)
        {
            txtX2RewardMatch.text = remainMatch.ToString();
        }
    }
}
