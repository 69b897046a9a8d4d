/*
 * Popup that hides itself when its close button is clicked; the listener is added in Start.
 */
using ABIPlugins;
using UnityEngine.UI;

public class MoreAdsControllerPopup : SingletonPopup<MoreAdsControllerPopup>
{
    public Button btnClose;

    void Start()
    {
        btnClose.onClick.AddListener(() => Hide());
    }
}
