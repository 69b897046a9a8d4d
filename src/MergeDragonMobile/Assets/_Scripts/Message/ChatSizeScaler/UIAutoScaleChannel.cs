/*
 * Lets ChatPanelScaleManager resize and move this panel. While enabled, and unless egnordScaleSize
 * is set, it sits in the manager's chatPanels list. The manager's calls change only the height or
 * y position, keeping the width and x captured in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAutoScaleChannel : MonoBehaviour
{
    public bool egnordScaleSize;
    public RectTransform rectTrans;
    Vector2 originalSize;
    Vector2 originalPos;
    void Awake()
    {
        rectTrans = this.GetComponent<RectTransform>();
        // Captured once, so every later scale or move call restores the starting width and x.
        originalSize = this.rectTrans.sizeDelta;
        originalPos = this.rectTrans.anchoredPosition;
    }

    void OnEnable()
    {
        if (egnordScaleSize)
        {
            return;
        }
        // Pairs with the removal in OnDisable, so the list holds only enabled panels.
        ChatPanelScaleManager.Instance.chatPanels.Add(this);
    }

    void OnDisable()
    {
        if (egnordScaleSize)
        {
            return;
        }
        ChatPanelScaleManager.Instance.chatPanels.Remove(this);
    }

    public void OnScaleEvent(float height)
    {
        this.rectTrans.sizeDelta = new Vector2(
            this.originalSize.x,
            height
        );
    }
    /// <summary>
    /// Has the same effect as OnScaleEvent; both keep the original width.
    /// </summary>
    public void OnForceScaleEvent(float height)
    {
        this.rectTrans.sizeDelta = new Vector2(
            this.originalSize.x,
            height
        );
    }

    public void OnPositionChangeEvent(float yPos)
    {
        this.rectTrans.anchoredPosition = new Vector2(
            this.originalPos.x,
            yPos
        );
    }
}
