/*
 * Runs the chat panel's show and hide. Awake stores whether the clan tab should open (when
 * screenLocate is Clan) in PlayerPrefs, finds the channel and friend managers, wires both buttons,
 * and turns on the clan-aid tutorial objects when a clan id is saved. Show fills the channel and
 * friend lists and plays the show animation, while show clicks first try a connect through
 * ChatHandler. OnDestroy resets the clan-tab flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatPanelManager : MonoBehaviour
{
    public ScreenLocate screenLocate;
    public ToggleGroup chatToggleGroup;
    private UIChannelManager ChannelManager;
    private UIFriendManager FriendManager;
    public GameObject transparent;
    public Button hideButton;
    public Button showButton;
    public Animator animator;
    /// <summary>
    /// Assigned in each Awake, so the most recently awakened panel wins.
    /// </summary>
    public static ChatPanelManager Instance;
    public bool isShowed;
    public GameObject imgShowButton;
    private bool isFirstRequest = true;

    public List<GameObject> tutorialClanAid = new List<GameObject>();

    private void Awake()
    {
        if (imgShowButton == null)
        {
            // Needs showButton to have at least one child; that child is the image
            // CheckShowButtonChat toggles.
            imgShowButton = showButton.transform.GetChild(0).gameObject;
        }
        PlayerPrefs.SetInt("showClanTab", screenLocate == ScreenLocate.Clan ? 1 : 0);
        ChannelManager = FindObjectOfType<UIChannelManager>();
        FriendManager = FindObjectOfType<UIFriendManager>();
        Instance = this;
        hideButton.onClick.AddListener(() => OnHideClick());
        showButton.onClick.AddListener(() => OnClickShow());
        // A saved IdClan of 0 means the player has no clan.
        if (PlayerPrefs.GetInt("IdClan", 0) != 0 && tutorialClanAid != null)
        {
            for (int i = 0; i < tutorialClanAid.Count; i++)
            {
                tutorialClanAid[i].SetActive(true);
            }
        }
    }

    public void Show()
    {
        isShowed = true;
        transparent.SetActive(true);
        ChannelManager.gameObject.SetActive(true);
        FriendManager.gameObject.SetActive(true);
        ChannelManager.LoadStart();
        FriendManager.InstanceAllFriendList(ChatHandler.Instance.FriendList);
        animator.Play("ChatShowAnimation");

        if (PlayerPrefs.GetInt("IdClan", 0) != 0)
        {
            PlayerPrefs.SetInt("AidClan1", 1);
        }
    }

    public void OnHideClick()
    {
        isShowed = false;
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        transparent.SetActive(false);
        animator.Play("ChatHideAnimation");
    }

    public void OnClickShow()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (isFirstRequest)
        {
            // isFirstRequest stays true until the callback reports success, so a failed connect is
            // retried on the next click; this branch plays no animation itself.
            ChatHandler.Instance.QuickConnect(true, (success) => { isFirstRequest = !success; });
        }
        else
        {
            transparent.SetActive(true);
            animator.Play("ChatShowAnimation");
        }
    }

    private void OnDestroy()
    {
        PlayerPrefs.SetInt("showClanTab", 0);
    }
    
    public void CheckShowButtonChat()
    {
        // A value of 0 disables the button and hides its image; any other value enables both.
        if (Singleton<ItemManager>.Instance.GetShowChat() == 0)
        {
            showButton.interactable = false;
            imgShowButton.SetActive(false);
        }
        else
        {
            showButton.interactable = true;
            imgShowButton.SetActive(true);
        }
    }
}
