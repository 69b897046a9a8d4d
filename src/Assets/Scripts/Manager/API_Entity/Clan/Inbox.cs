/*
 * Mail item with sender, recipient, text and attached items, plus read, claim and spam flags.
 */
using UnityEngine;

public class Inbox
{
    public string ibId;
    public string userId;
    public string name;
    public string toUserId;
    public string title;
    public string text;
    public InboxItem[] itemsType;
    public int[] itemsAmount;

    public long time;
    public bool global;
    public bool read;
    public bool claimed;
    public bool spam;
    public string linkAttach;
    
    public Inbox() { }
    /// <summary>
    /// This constructor fills only the addressing and text fields; items, time and flags keep their
    /// defaults of null, 0 and false.
    /// </summary>
    public Inbox(string userId, string name, string toUserId, string title, string text)
    {
        this.userId = userId;
        this.name = name;
        this.toUserId = toUserId;
        this.title = title;
        this.text = text;
    }
}
