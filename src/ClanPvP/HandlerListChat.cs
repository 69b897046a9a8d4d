/*
 * Chat panel for the clan PvP lobby. The send button forwards non-empty input to ClanPvPChat as a
 * public message, and ReceveListChat takes parallel arrays of JSON user records and messages and
 * writes each pair into a ChatObject slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandlerListChat : MonoBehaviour {

    public List<ChatObject> listOject = new List<ChatObject>();
    public GameObject parentListChat;
    public Button btnSent;
    public InputField messageInput;

    private int countChild;
    /// <summary>
    /// Starts at 1 and grows by one per received message for the life of the component; it selects
    /// the slot listOject[chatLenght-1].
    /// </summary>
    private int chatLenght =1;

    void Start () {

        countChild = parentListChat.transform.childCount;
        Debug.Log(countChild);
        btnSent.onClick.AddListener(SentMessage);
    }

    public void SentMessage()
    {
        string mess = messageInput.text;
        if(!string.IsNullOrEmpty(mess))
        {
            Singleton<ClanPvPChat>.Instance.SendPublicMessage(mess);
            messageInput.text = string.Empty;
        }
    }

    public void ReceveListChat(string[] userData , object[] message)
    {

        int countChat = userData.Length;

        Debug.Log("Count chat "  + countChat);
        UserPvPClan[] userCl = convertToUserPvPClan(userData);

        for(int i = 0; i < countChat; i++)
        {
            // Once chatLenght reaches the child count taken in Start, every further message is
            // written into the parent's first child. With 5 children, messages 1 to 4 fill
            // listOject[0] to [3], and every later one goes to child 0.
            if(chatLenght >= countChild)
            {
                Debug.Log(" VÀo đây  " + chatLenght + countChild);
                parentListChat.transform.GetChild(0).gameObject.GetComponent<ChatObject>().Show(userCl[i],message[i].ToString());
            }
            else
            {
                Debug.Log(" VÀo đây  " + chatLenght + countChild);
                listOject[chatLenght-1].gameObject.SetActive(true);
                listOject[chatLenght-1].Show(userCl[i], message[i].ToString());
            }
            chatLenght++;
        }
        
    }

    /// <summary>
    /// Each entry is parsed by JsonUtility into a new UserPvPClan, keeping the order of userData so
    /// index i still pairs with message[i].
    /// </summary>
    private UserPvPClan[] convertToUserPvPClan(string[] userData)
    {
        int length = userData.Length;
        UserPvPClan[] userClan = new UserPvPClan[length];
        for(int i =0; i < length; i++)
        {
            userClan[i] = JsonUtility.FromJson<UserPvPClan>(userData[i]);
        }
         
        return userClan;
    }
}
