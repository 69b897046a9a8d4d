/*
 * Runs a sliding panel with five friend slots. Show keeps the given list, slides the panel to x =
 * 0 and fills each slot with a friend's k value, leaving the extra slots empty. Each of the five
 * buttons opens the leaderboard popup for the friend at its index, and only if that friend exists.
 * Hide slides the panel back to the position saved in Start and clears the slots later.
 */
using ABIPlugins;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GroupFriendsView : Singleton<GroupFriendsView>
{
	private void Start()
	{
		this.friends = new List<User>();
		this.defaultAvatar = this.avataList[0].sprite;
		// The position at start is taken as the hidden position that Hide returns to.
		this.savePosition = base.transform.position;
		this.btnClose.OnClickButton += new EventClickButton.ClickButton(this.Hide);
		// Wiring assumes listFriend, listUser and avataList each hold at least five entries.
		this.listFriend[0].onClick.AddListener(delegate
		{
			this.Show1();
		});
		this.listFriend[1].onClick.AddListener(delegate
		{
			this.Show2();
		});
		this.listFriend[2].onClick.AddListener(delegate
		{
			this.Show3();
		});
		this.listFriend[3].onClick.AddListener(delegate
		{
			this.Show4();
		});
		this.listFriend[4].onClick.AddListener(delegate
		{
			this.Show5();
		});
	}

	public void Hide()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
		base.transform.DOMoveX(this.savePosition.x, 0.3f, false).SetEase(Ease.OutQuad);
		// The 0.5 s delay is longer than the 0.3 s tween, so the slots are cleared only after the
		// panel has slid away.
		base.Invoke("SetDefault", 0.5f);
	}

	private void SetDefault()
	{
		this.checkShow = false;
		for (int i = 0; i < 5; i++)
		{
			this.listUser[i].Show(string.Empty);
		}
	}

	public void Show1()
	{
		if (this.friends.Count > 0)
		{
			SingletonPopup<UIFriendLeaderboard>.Instance.Show(this.friends[0], this.avataList[0].sprite, false, "--", "--");
		}
	}

	public void Show2()
	{
		if (this.friends.Count > 1)
		{
			SingletonPopup<UIFriendLeaderboard>.Instance.Show(this.friends[1], this.avataList[1].sprite, false, "--", "--");
		}
	}

	public void Show3()
	{
		if (this.friends.Count > 2)
		{
			SingletonPopup<UIFriendLeaderboard>.Instance.Show(this.friends[2], this.avataList[2].sprite, false, "--", "--");
		}
	}

	public void Show4()
	{
		if (this.friends.Count > 3)
		{
			SingletonPopup<UIFriendLeaderboard>.Instance.Show(this.friends[3], this.avataList[3].sprite, false, "--", "--");
		}
	}

	public void Show5()
	{
		if (this.friends.Count > 4)
		{
			SingletonPopup<UIFriendLeaderboard>.Instance.Show(this.friends[4], this.avataList[4].sprite, false, "--", "--");
		}
	}

	public void Show(List<User> friend)
	{
		// Keeps a reference to the caller's list, which Show1 to Show5 read from later.
		this.friends = friend;
		this.checkShow = true;
		base.transform.DOMoveX(0f, 0.3f, false).SetEase(Ease.OutQuad);
		for (int i = 0; i < 5; i++)
		{
			// Friends past the fifth are ignored, and missing ones get an empty slot.
			if (i < friend.Count)
			{
				this.listUser[i].Show(friend[i].k);
			}
			else
			{
				this.listUser[i].Show(string.Empty);
			}
		}
	}

	public EventClickButton btnClose;

	public bool checkShow;

	private Vector3 savePosition;

	public Button[] listFriend;

	public ShowUGroupFriend[] listUser;

	public Image[] avataList;

	private Sprite defaultAvatar;

	private List<User> friends;
}
