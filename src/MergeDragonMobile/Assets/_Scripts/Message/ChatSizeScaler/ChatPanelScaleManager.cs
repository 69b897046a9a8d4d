/*
 * Resizes and moves every registered chat panel depending on whether the chat head area has
 * children. With a chat head, height and top position each shrink by chatHeadHeight; defaults give
 * 1000 - 120 = 880.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatPanelScaleManager : Singleton<ChatPanelScaleManager>
{
    public List<UIAutoScaleChannel> chatPanels = new List<UIAutoScaleChannel>();
    public Transform chatHeadContent;
    public float fullHeight = 1000f;
    public float chatHeadHeight = 120f;
    public float topPosition;

    public void UpdateChannelSize()
    {
        bool hasChatHead = chatHeadContent != null && chatHeadContent.childCount > 0;
        float height = hasChatHead ? fullHeight - chatHeadHeight : fullHeight;
        float yPos = hasChatHead ? topPosition - chatHeadHeight : topPosition;
        for (int i = 0; i < chatPanels.Count; i++)
        {
            chatPanels[i].OnScaleEvent(height);
            chatPanels[i].OnPositionChangeEvent(yPos);
        }
    }
}
