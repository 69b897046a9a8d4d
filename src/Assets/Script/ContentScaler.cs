/*
 * Every frame after other updates, and also in the editor, sizes this rect to the reference rect
 * plus padding, then has PositionAlign realign it.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ContentScaler : MonoBehaviour
{
    public float paddingHeight;
    public float paddindWidth;
    public RectTransform refRectTransform;
    public PositionAlign positionAlign;
    public RectTransform myTransform;

    public void LateUpdate()
    {
        myTransform.sizeDelta = new Vector2(refRectTransform.rect.width + paddindWidth, refRectTransform.rect.height + paddingHeight);
        positionAlign.AlignPosition();
    }
}
