/*
 * Moves UI elements once at start so they fit tall screens. When the height-to-width ratio lies
 * strictly between 1.8 and 2.1, the second position set moves down and the second grid set extends
 * lower. When ItemManager.isIphoneX is set, all four sets are adjusted. Both branches can apply on
 * the same device, and their offsets then add up.
 */
using UnityEngine;

public class SetUIForIphoneX : MonoBehaviour {
    public RectTransform[] rectTrans;
    public RectTransform[] rectTrans2;
    public RectTransform[] rectGridTrans;
    public RectTransform[] rectGridTrans2;
    /// <summary>
    /// A scratch offset that is reset with Set before each use.
    /// </summary>
    Vector3 posDown;
	void Start () {
        // This is a portrait ratio. For example, 2160 by 1080 gives 2.0 and takes the first
        // branch, while 1920 by 1080 gives about 1.78 and skips it.
        float ratio = (float)Screen.height / Screen.width;
        if (ratio > 1.8f && ratio < 2.1f)
        {
            if (rectTrans2 != null && rectTrans2.Length > 0)
            {
                posDown.Set(0, 158, 0);
                for (int i = 0; i < rectTrans2.Length; i++)
                {
                    rectTrans2[i].localPosition -= posDown;
                }
            }
            if (rectGridTrans2 != null && rectGridTrans2.Length > 0)
            {
                for (int i = 0; i < rectGridTrans2.Length; i++)
                {
                    // Lowers each grid's bottom edge by 20 through the GetBottom and SetBottom
                    // helpers.
                    rectGridTrans2[i].SetBottom(rectGridTrans2[i].GetBottom() - 20);
                }
            }
        }
        if (ItemManager.isIphoneX)
        {
            if (rectTrans.Length > 0)
            {
                posDown.Set(0, 60, 0);
                for (int i = 0; i < rectTrans.Length; i++)
                {
                    rectTrans[i].localPosition -= posDown;
                }
            }
            if (rectTrans2 != null && rectTrans2.Length > 0)
            {
                // rectTrans2 may already have moved 158 in the ratio branch, so a device that
                // meets both conditions ends up 378 units lower.
                posDown.Set(0, 220, 0);
                for (int i = 0; i < rectTrans2.Length; i++)
                {
                    rectTrans2[i].localPosition -= posDown;
                }
            }
            if (rectGridTrans.Length > 0)
            {
                for (int i = 0; i < rectGridTrans.Length; i++)
                {
                    rectGridTrans[i].SetTop(rectGridTrans[i].GetTop() + 60);
                }
            }
            if (rectGridTrans2 != null && rectGridTrans2.Length > 0)
            {
                for (int i = 0; i < rectGridTrans2.Length; i++)
                {
                    // Combined with the ratio branch, the bottom edge drops by 220 in total.
                    rectGridTrans2[i].SetBottom(rectGridTrans2[i].GetBottom() - 200);
                }
            }
        }
    }
}
