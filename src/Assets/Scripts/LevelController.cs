/*
 * Labels the gameplay screen with the current level or wave and refreshes it once a second. It
 * hides itself when levelScene is 0 and turns the text red in special mode.
 */
using DG.Tweening;
using UnityEngine;
using Localization;
using Newtonsoft.Json;

public class LevelChontroller : MonoBehaviour
{
    public UnityEngine.UI.Text mesh;
    private float time;
    private int fps;
    private int lfps;
    public bool endless;
    private void Start()
    {
        if (GameManager.levelScene == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        if(ItemManager.isSpecialMode)
            mesh.color = Color.red;

        // Invoked by method name, so renaming UpdateText stops the refresh without a compile
        // error.
        InvokeRepeating("UpdateText", 0, 1f);
    }

    private void UpdateText()
    {
        if (endless || ItemManager.isSpecialMode)
        {
            // Waves below 10 get a leading zero and are passed as a string, so wave 7 shows as 07;
            // higher waves pass the int.
            if(SingletonGame<LevelManager>.Instance.GetWave() < 10)
                UpdateLevelText($"0{SingletonGame<LevelManager>.Instance.GetWave().ToString()}");
            else
                UpdateLevelText(SingletonGame<LevelManager>.Instance.GetWave());
        }
        else
        {
            if ( GameManager.Instance != null && GameManager.Instance.bossCampaign)
            {
                // Integer division, so levelScene 12 and 13 both show as boss level 3.
                int _level = GameManager.levelScene / 4;
                UpdateLevelText(_level);
            }
            else
            {
                UpdateLevelText(GameManager.levelScene);
            }
        }
    }

    private void UpdateLevelText(object value)
    {
        if (mesh != null)
        {
            // The choice of wave or level key reads UIGameplay.instance.endless, not this
            // component's endless field.
            if (UIGameplay.instance.endless || ItemManager.isSpecialMode)
            {
                mesh.text = LocalizationManager.Instance.GetLocalizedValue("txt_wave_x",value);
            }
            else
            {
                mesh.text = LocalizationManager.Instance.GetLocalizedValue("txt_level_x",value);
            }
               
        }
    }
}
