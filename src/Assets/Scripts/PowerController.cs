/*
 * Shows the player's bullet level as lit indicator objects and a text label. It polls
 * PlayerController every 0.1 s for the first 2 s after Start. GetPower updates the indicators and
 * returns the label: "S" in super mode, "M" at max level, otherwise the level plus one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerController : SingletonGame<PowerController>
{
    public Text mesh;
    private PlayerController playerCtrl;
    public int levelPower;
    public GameObject[] powerIndex;
    public GameObject superObj;
    void Awake () {
        playerCtrl = FindObjectOfType<PlayerController>();
    }
    void Start() {
        UpdateLevelText(GetPower());
        // CancelUpdateText stops the polling after 2 s, so later changes need an explicit
        // UpdateText call.
        InvokeRepeating("UpdateText", 0f, 0.1f);
        Invoke("CancelUpdateText", 2f);
    }

    public void CancelUpdateText() {
        CancelInvoke("UpdateText");
    }

    public void UpdateText() {
        UpdateLevelText(GetPower());
    }

    public string GetPower ()
    {
        levelPower = playerCtrl.levelBull;
        for (int i = 0; i < powerIndex.Length; i++)
        {
            powerIndex[i].SetActive(false);
        }
        // Lights indicators 0..levelBull inclusive, so levelBull must stay below
        // powerIndex.Length.
        for (int i = 0; i <= levelPower; i++)
        {
            powerIndex[i].SetActive(true);
        }
        if (playerCtrl.super)
        {
            superObj.SetActive(true);
            for (int i = 0; i < powerIndex.Length; i++)
            {
                powerIndex[i].SetActive(true);
            }
            return "S";
        }
        else if (playerCtrl.levelBull == 9 + DecodeData.Get(GAMESTATE.LIMIT_POWER + (Player.Instance.GetTypeShip() + 1), 0) || (ItemManager.isPvpFullSkill && playerCtrl.levelBull == 13))
        {
            // Max level is 9 plus the saved power limit for the current ship type, or 13 when the
            // PvP full-skill flag is set.
            superObj.SetActive(false);
            return "M";
        }
        else
        {
            superObj.SetActive(false);
            // levelBull is zero-based, so level 0 shows "1".
            return (playerCtrl.levelBull + 1) + "";
        }
       
    }

    void UpdateLevelText(object value)
    {
        if (mesh != null)
        {
            mesh.text = value.ToString();
        }
    }
}
