/*
 * Shows an in-game panel that recommends a ship by its icon; tapping the panel loads the Upgrade
 * scene.
 */
using ABIPlugins;
using Localization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRecommendInGame : MonoBehaviour
{
    public GameObject panelRecommend;
    public Button btnRecommend;
    public Image iconRecommend;
    public List<Sprite> listIcon;

    void Start()
    {
        btnRecommend.onClick.AddListener(ClickRecommend);
    }

    public void ShowRecommend(int indexShip)
    {
        panelRecommend.SetActive(true);
        // indexShip is 1-based: ship 1 uses listIcon[0], so 0 or a value past the list count is
        // out of range.
        iconRecommend.sprite = listIcon[indexShip-1];
        iconRecommend.SetNativeSize();
    }

    private void ClickRecommend()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Singleton<WaitScene>.Instance.LoadScene("Upgrade");
    }
}
