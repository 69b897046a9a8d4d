/*
 * Positions a RectTransform from its parent's width and negative height plus padding whenever
 * AlignPosition is called.
 */
using UnityEngine;

public class PositionAlign : MonoBehaviour
{
    public bool fromLeft = false;
    public float topPadding;
    public float rightPadding;
    public float leftPadding;
    public RectTransform parent;
    public RectTransform myTransform;
    public void AlignPosition()
    { 
        // fromLeft adds rightPadding, otherwise leftPadding is subtracted; e.g. width 200 with
        // leftPadding 20 gives x=180.
        myTransform.anchoredPosition = new Vector2(fromLeft ? parent.rect.width + rightPadding : parent.rect.width - leftPadding, -parent.rect.height - topPadding);
    }

}
