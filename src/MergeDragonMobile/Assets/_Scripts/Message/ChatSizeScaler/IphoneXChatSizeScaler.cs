/*
 * On tall screens, insets this RectTransform's bottom and top edges by the bottom and top fields.
 * It rechecks every 0.1 seconds for ten calls after Start and then stops.
 */
using UnityEngine;

public class IphoneXChatSizeScaler : MonoBehaviour
{
    public float top;
    public float bottom;
    RectTransform mRectTransform;
    int count;
    void Awake()
    {
        this.mRectTransform = GetComponent<RectTransform>();
    }
    void Start()
    {
        this.InvokeRepeating("CheckChangeSize", 0f, 0.1f);
    }
    void CheckChangeSize()
    {
        this.count++;
        // Integer division floors the ratio: 2436 by 1125 gives 2 and applies the insets, while
        // 1920 by 1080 gives 1 and leaves the rect unchanged.
        if (Screen.height / Screen.width >= 2f)
        {
            this.mRectTransform.offsetMin = new Vector2(this.mRectTransform.offsetMin.x, this.bottom);
            this.mRectTransform.offsetMax = new Vector2(this.mRectTransform.offsetMax.x, -this.top);
        }
        if (this.count >= 10)
        {
            this.CancelInvoke("CheckChangeSize");
        }
    }
}
