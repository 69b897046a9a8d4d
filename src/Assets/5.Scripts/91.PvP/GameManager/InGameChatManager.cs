/*
 * Drives the in-match chat and replay controls for two players. Local button clicks go to
 * GameManager and to analytics, while opponent actions arrive through the OpponentRegister calls.
 * Each side sets its own flag, and the after-match checks return true only when both the local and
 * the opponent flag are set. Quick-chat buttons send a 1-based code, and the matching bubble array
 * then shows only that bubble and hides it again after shortChatShowTime seconds in a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InGameChatManager : Singleton<InGameChatManager>
{
    public GameObject controlGroup;
    public Button btnGoChat;
    public Button btnReplay;
    public Button[] btnShortChats;
    public GameObject[] myShortChats;
    public GameObject[] optShortChats;
    public float shortChatShowTime = 3f;

    public string optChatSenderId = string.Empty;

    private bool myGoChat;
    private bool optGoChat;
    private bool myReplay;
    private bool optReplay;

    void Start()
    {
        if (btnGoChat != null)
        {
            btnGoChat.onClick.AddListener(OnClickGoChat);
        }
        if (btnReplay != null)
        {
            btnReplay.onClick.AddListener(OnClickReplay);
        }
        for (int i = 0; i < btnShortChats.Length; i++)
        {
            // Copied into a per-iteration local so each lambda captures its own code, so button 0
            // sends 1, rather than sharing the loop variable.
            int chatCode = i + 1;
            if (btnShortChats[i] != null)
            {
                btnShortChats[i].onClick.AddListener(() => GameManager.Instance.SendShortChat(chatCode));
            }
        }
    }

    public void OnClickGoChat()
    {
        myGoChat = true;
        GameManager.Instance.RegisterGoChat();
        // Analytics gets 2 when the opponent has already asked to chat, otherwise 1.
        Singleton<AnalysticManager>.Instance.RegisterGoChatInGame(optGoChat ? 2 : 1);
    }

    public void OnClickReplay()
    {
        myReplay = true;
        GameManager.Instance.RegisterReplay();
        Singleton<AnalysticManager>.Instance.RegisterReplayInGame(optReplay ? 2 : 1);
    }

    public void HideControlButton()
    {
        if (controlGroup != null)
        {
            controlGroup.SetActive(false);
        }
    }

    public bool IsGoChatAfterMatch()
    {
        return myGoChat && optGoChat;
    }

    public bool IsReplayAfterMatch()
    {
        return myReplay && optReplay;
    }

    public void OpponentRegisterGoChat(string chatSenderId)
    {
        optGoChat = true;
        optChatSenderId = chatSenderId ?? string.Empty;
    }

    public void OpponentRegisterReplay()
    {
        optReplay = true;
    }

    public void ShowMyShortChat(int chatCode)
    {
        ShowShortChat(myShortChats, chatCode);
    }

    public void ShowOptShortChat(int chatCode)
    {
        ShowShortChat(optShortChats, chatCode);
    }

    private void ShowShortChat(GameObject[] bubbles, int chatCode)
    {
        // Chat codes are 1-based, so code 3 selects bubbles[2]; out-of-range codes and empty slots
        // are ignored.
        int index = chatCode - 1;
        if (index < 0 || index >= bubbles.Length || bubbles[index] == null)
        {
            return;
        }
        for (int i = 0; i < bubbles.Length; i++)
        {
            if (bubbles[i] != null)
            {
                bubbles[i].SetActive(i == index);
            }
        }
        // Each call starts its own hide timer, and an earlier timer for the same bubble still
        // fires at its own time.
        StartCoroutine(IHideShortChat(bubbles[index]));
    }

    IEnumerator IHideShortChat(GameObject bubble)
    {
        yield return new WaitForSeconds(shortChatShowTime);
        bubble.SetActive(false);
    }
}
