/*
 * Shows one selectable item's sprite: SetData stores the index and shows its unselected sprite,
 * and once Init has wired the button, a click swaps in the selected sprite at that same index.
 */
using Localization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIItemSpaceship : MonoBehaviour
{
    public int indexItem;
    public Image imgItem;

    public List<Sprite> sprSelect;
    public List<Sprite> sprUnSelect;

    Button btnSelect;

    public void Init()
    {
        btnSelect = GetComponent<Button>();
        btnSelect.onClick.AddListener(ClickSelect);
    }

    private void ClickSelect()
    {
        imgItem.sprite = sprSelect[indexItem];
    }

    public void SetData(int index)
    {
        indexItem = index;
        imgItem.sprite = sprUnSelect[index];
    }
}
