/*
 * Shows one chest reward slot. SetInfo uses the special border for a piece and sets the item
 * sprite, and SetDefault clears the count and restarts the slot's animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemChest : MonoBehaviour
{
    public Image imgBorder;
    public Image imgItem;
    public Text txtNumber;
    public Animator anim;
    public Sprite sprDefault;
    public Sprite sprSpecial;

    public void SetInfo(Sprite sprItem, bool isPiece)
    {
        if (isPiece)
        {
            this.imgBorder.sprite = this.sprSpecial;
        }
        else
        {
            this.imgBorder.sprite = this.sprDefault;
        }

        this.imgItem.sprite = sprItem;
    }

    public void SetDefault()
    {
        this.txtNumber.text = string.Empty;
        this.anim.enabled = true;
    }
}
