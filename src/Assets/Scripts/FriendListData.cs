/*
 * Holds a list of chat users; FriendListString copies each entry's SenderID, in list order, into a
 * new array of the same length.
 */
using System.Collections.Generic;
using Firebase.Messaging;
using UnityEngine;
using Firebase.Database;
using ExitGames.Client.Photon;
using Newtonsoft.Json;

public class FriendListData
{
	public List<ChatUserData> friendsList = new List<ChatUserData>();

	public string[] FriendListString()
	{
		string[] array = new string[friendsList.Count];
		for (int i = 0; i < friendsList.Count; i++)
		{
			array[i] = friendsList[i].SenderID;
		}
		return array;
	}
}
