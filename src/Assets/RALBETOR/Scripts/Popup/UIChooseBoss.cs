/*
 * Drives the boss difficulty picker. Each of the three difficulty buttons forwards to the matching
 * handler on the assigned OnlyBossTypeManager, and the help button opens the UIHelpBoss popup. On
 * start it also fills the three drop-rate labels from the localized msg_drop text, using higher
 * red-tinted rates when a saved subscription flag is set. Awake publishes the component through a
 * static instance field.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class UIChooseBoss : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened component; nothing here clears it.
    /// </summary>
    public static UIChooseBoss instance;
    public OnlyBossTypeManager onlyBoss;

    public Button btnEasy;
    public Button btnMedium;
    public Button btnHard;

    public Text txtNameBoss;
    public Button btnHelpBoss;

    public Text txtEasyPercentDrop;
    public Text txtMediumPercentDrop;
    public Text txtHardPercentDrop;

    void Awake ()
    {
        instance = this;
    }

    void Start()
    {
        btnEasy.onClick.AddListener(() => { onlyBoss.HandleEventManagerOnClickEasy(); });
        btnMedium.onClick.AddListener(() => { onlyBoss.HandleEventManagerOnClickMedium(); });
        btnHard.onClick.AddListener(() => { onlyBoss.HandleEventManagerOnClickHard(); });
        btnHelpBoss.onClick.AddListener(() => { ClickShowHelp(); });


        // Only a stored value of exactly 1 counts, and a missing key reads as 0. With the flag
        // set, each rate is 1.5 times the plain one: easy goes from 20 to 30, and hard goes from
        // 40 to 60.
        if (PlayerPrefs.GetInt("Crystal_Subcription", 0) != 1)
        {
            txtEasyPercentDrop.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_drop", 20);
            txtMediumPercentDrop.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_drop", 30);
            txtHardPercentDrop.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_drop", 40);
        }
        else
        {
            txtEasyPercentDrop.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_drop", 30);
            txtEasyPercentDrop.color = Color.red;
            txtMediumPercentDrop.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_drop", 45);
            txtMediumPercentDrop.color = Color.red;
            txtHardPercentDrop.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_drop", 60);
            txtHardPercentDrop.color = Color.red;
        }
    }

    public void ClickShowHelp()
    {
        ABIPlugins.SingletonPopup<UIHelpBoss>.Instance.Show();
    }
}
