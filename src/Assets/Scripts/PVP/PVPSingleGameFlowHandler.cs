/*
 * Decides wins and losses in a free-for-all PvP match, where slot 0 of mCachedPlayerDatas is the
 * local player and the other slots are rivals ranked by gameCallback. Deaths and disconnects go
 * through CheckWinState. It sends the final win table, starts a countdown when a dead local player
 * still leads, or ends in a loss. Countdown, timeout and leader handlers settle the remaining
 * cases, and losses are delayed two seconds by invoking WaitForForceLoseMatch by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PVPSingleGameFlowHandler : PVPBaseController
{
	/// <summary>
	/// Before the start only the room view is refreshed. In play the leaver moves to the
	/// disconnected list and keeps its localPosIndex, so GetAllPlayer can restore its place. A
	/// countdown the leaver started is stopped, and the win check waits while any countdown runs.
	/// </summary>
	public override void OnOpponentDisconnectedHandle(PhotonPlayer otherPlayer)
	{
		if (this.isGameStarted)
		{
			if (!this.isMatchEnded)
			{
				PvPPlayerData pvPPlayerData = PvPPlayerData.Parse((Hashtable)otherPlayer.CustomProperties["g"]);
				for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
				{
					if (this.mCachedPlayerDatas[i] != null && this.mCachedPlayerDatas[i].id.Equals(pvPPlayerData.id))
					{
						pvPPlayerData.localPosIndex = this.mCachedPlayerDatas[i].localPosIndex;
						this.mCachedPlayerDatas[i] = null;
						break;
					}
				}
				if (this.mTriggerCountdownPlayer != null && pvPPlayerData.id.Equals(this.mTriggerCountdownPlayer.id))
				{
					base.OnStopCountDown();
				}
				this.mDisconnectedPlayerDatas.Add(pvPPlayerData);
				if (this.IsNoTriggerPlayerCounting())
				{
					this.CheckWinState();
				}
			}
		}
		else
		{
			base.UpdateAllPlayerState(DataIn.Room);
		}
	}

	private void CheckWinState()
	{
		int deathCount = this.GetDeathCount();
		// Wins in three cases. Everyone is dead or gone with no countdown running. Or the local
		// player is alive, all others report death and nobody outranks them. Or all players report
		// death and the local player still ranks highest.
		if ((this.IsAllDeathOrDisconnected() && this.IsNoTriggerPlayerCounting()) || (!this.isMatchEnded && !this.isDeath && deathCount == PhotonNetwork.playerList.Length - 1 && this.IsHigherAllRemainOthers()) || (!this.isMatchEnded && this.isDeath && deathCount == PhotonNetwork.playerList.Length && this.IsHigherAllRemainOthers()))
		{
			this.SendSyncEndGameWinResult();
		}
		else if (!this.isMatchEnded && this.isDeath && this.IsHigherAllRemainOthers())
		{
			// A dead local player who still leads gets no win yet; the countdown gives rivals time
			// to pass them.
			TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.StartCountDown, this.LocalPlayerHashtable);
			if (this.gameCallback != null)
			{
				this.gameCallback.ShowMsgWaitWhileCountdownResult(true);
			}
		}
		else
		{
			this.CheckLoseState();
		}
	}

	private void CheckLoseState()
	{
		if (!this.isMatchEnded && this.isDeath)
		{
			this.isMatchEnded = true;
			base.DispatchGameFlowEvent(PvPGameFlowEvent.LoseGame);
		}
	}

	public override void Death()
	{
		if (this.gameCallback != null && !this.isMatchEnded)
		{
			this.isDeath = true;
			this.SendDefeatState();
			TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.Death, this.LocalPlayerHashtable);
		}
	}

	/// <summary>
	/// Runs once per match after the start. Slot 0 stays in place, the other live entries are
	/// sorted by their default ordering and packed from slot 1, and then each slot index becomes
	/// that entry's localPosIndex.
	/// </summary>
	public override void AssignFisrtTimeLocalPosIndex(DataIn dataIn)
	{
		if (this.isGameStarted && !this.isMatchEnded && !this.isAssignLocalPosIndex)
		{
			this.isAssignLocalPosIndex = true;
			List<PvPPlayerData> list = new List<PvPPlayerData>();
			for (int i = 1; i < this.mCachedPlayerDatas.Length; i++)
			{
				if (this.mCachedPlayerDatas[i] != null)
				{
					list.Add(this.mCachedPlayerDatas[i]);
				}
			}
			list.Sort();
			for (int j = 0; j < list.Count; j++)
			{
				this.mCachedPlayerDatas[j + 1] = list[j];
			}
			for (int k = 0; k < this.mCachedPlayerDatas.Length; k++)
			{
				this.mCachedPlayerDatas[k].localPosIndex = k;
			}
		}
	}

	/// <summary>
	/// Skipped while the local player is dead or started the countdown. The best rival is searched
	/// from slot 1. If the callback finds that rival already losing to the local player, the win
	/// table goes out. If the local player is losing to it, a forced loss follows in two seconds.
	/// </summary>
	public override void CheckLoseLeaderEvent()
	{
		if (!this.isMatchEnded && !this.isDeath && !base.IsCountdownTriggerIsMe() && this.gameCallback != null)
		{
			PvPPlayerData pvPPlayerData = this.mCachedPlayerDatas[0];
			PvPPlayerData pvPPlayerData2 = this.mCachedPlayerDatas[1];
			for (int i = 1; i < this.mCachedPlayerDatas.Length; i++)
			{
				if (this.mCachedPlayerDatas[i] != null && pvPPlayerData2 != null && this.gameCallback.IsFirstHigherSecondResult(this.mCachedPlayerDatas[i], pvPPlayerData2))
				{
					pvPPlayerData2 = this.mCachedPlayerDatas[i];
				}
			}
			if (pvPPlayerData2 != null && this.gameCallback.IsLoseSoFarCompareWithLeader(pvPPlayerData2, pvPPlayerData))
			{
				this.SendSyncEndGameWinResult();
			}
			if (pvPPlayerData2 != null && this.gameCallback.IsLoseSoFarCompareWithLeader(pvPPlayerData, pvPPlayerData2))
			{
				base.Invoke("WaitForForceLoseMatch", 2f);
			}
		}
	}

	/// <summary>
	/// With no disconnections the cached array itself is returned. Otherwise a new array is filled
	/// by localPosIndex, disconnected players first and live ones written over them.
	/// </summary>
	public PvPPlayerData[] GetAllPlayer()
	{
		PvPPlayerData[] array = new PvPPlayerData[this.mPvPGameConfig.maxPlayer];
		if (this.mDisconnectedPlayerDatas.Count == 0)
		{
			array = this.mCachedPlayerDatas;
		}
		else
		{
			for (int i = 0; i < this.mDisconnectedPlayerDatas.Count; i++)
			{
				PvPPlayerData pvPPlayerData = (PvPPlayerData)this.mDisconnectedPlayerDatas[i];
				array[pvPPlayerData.localPosIndex] = pvPPlayerData;
			}
			for (int j = 0; j < this.mCachedPlayerDatas.Length; j++)
			{
				PvPPlayerData pvPPlayerData2 = this.mCachedPlayerDatas[j];
				if (pvPPlayerData2 != null)
				{
					array[pvPPlayerData2.localPosIndex] = pvPPlayerData2;
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Entries with the local player's id become "win1"; all others become "lose1", "lose2" and so
	/// on in array order.
	/// </summary>
	public override void SendSyncEndGameWinResult()
	{
		Debug.Log("SendSyncEndGameWinResult");
		PvPPlayerData[] allPlayer = this.GetAllPlayer();
		Hashtable hashtable = new Hashtable();
		int num = 1;
		int num2 = 1;
		for (int i = 0; i < allPlayer.Length; i++)
		{
			if (this.mCachedPlayerDatas[0].id.Equals(allPlayer[i].id))
			{
				hashtable.Add("win" + num, PvPPlayerData.CreateData(allPlayer[i]));
				num++;
			}
			else
			{
				hashtable.Add("lose" + num2, PvPPlayerData.CreateData(allPlayer[i]));
				num2++;
			}
		}
		TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.EndGamePlayersData, hashtable);
	}

	/// <summary>
	/// Reached by name through Invoke, so renaming it breaks those delayed calls. The isMatchEnded
	/// guard makes a late call do nothing.
	/// </summary>
	public void WaitForForceLoseMatch()
	{
		if (!this.isMatchEnded)
		{
			this.isMatchEnded = true;
			this.isDeath = true;
			this.SendDefeatState();
			base.DispatchGameFlowEvent(PvPGameFlowEvent.LoseGame);
			TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.Death, this.LocalPlayerHashtable);
		}
	}

	/// <summary>
	/// Each non-null slot replaces the current leader unless the leader outranks it, so ties go to
	/// the later slot. The callback fires only when the leader's localPosIndex changes.
	/// </summary>
	public override void DispatchLeaderPosisionChangeEvent()
	{
		int num = 0;
		PvPPlayerData pvPPlayerData = null;
		for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (pvPPlayerData == null)
			{
				pvPPlayerData = this.mCachedPlayerDatas[i];
			}
			else if (this.mCachedPlayerDatas[i] != null && this.gameCallback != null && !this.gameCallback.IsFirstHigherSecondResult(pvPPlayerData, this.mCachedPlayerDatas[i]))
			{
				pvPPlayerData = this.mCachedPlayerDatas[i];
			}
		}
		num = pvPPlayerData.localPosIndex;
		if (this.mLastLeaderPositionIndex != num)
		{
			this.mLastLeaderPositionIndex = num;
			if (this.gameCallback != null)
			{
				this.gameCallback.OnChangeLeaderEvent(this.mLastLeaderPositionIndex);
			}
		}
	}

	public override void OnOpponentDeath(PvPPlayerData deathPlayer)
	{
		this.CheckWinState();
		base.UpdateAllPlayerState(DataIn.Game);
	}

	/// <summary>
	/// Stops any running countdown coroutine before starting one with 45, so repeated start
	/// messages restart the countdown rather than stack.
	/// </summary>
	public override void OnStartCountDown(PvPPlayerData triggerPlayer)
	{
		base.OnStartCountDown(triggerPlayer);
		if (!this.isMatchEnded)
		{
			base.CheckStopCorountine(ref this.mICountDown);
			this.mICountDown = base.StartCoroutine(this.ICountDown(45));
		}
	}

	public override void OnMatchEndTimeOutHandle()
	{
		if (!this.isMatchEnded)
		{
			if (this.IsHigherAllRemainOthers())
			{
				this.SendSyncEndGameWinResult();
			}
			else
			{
				base.Invoke("WaitForForceLoseMatch", 2f);
			}
			if (this.gameCallback != null)
			{
				this.gameCallback.OnCountDownTickEvent(string.Empty);
			}
		}
	}

	/// <summary>
	/// Only the player who started the countdown can lose on a tick. Once outranked, they stop the
	/// countdown for everyone, record their death and return true.
	/// </summary>
	public override bool IsLoseOnCountDownTick()
	{
		if (base.IsCountdownTriggerIsMe() && !this.IsHigherAllRemainOthers())
		{
			TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.StopCountDown, null);
			this.isDeath = true;
			this.SendDefeatState();
			TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.Death, this.LocalPlayerHashtable);
			return true;
		}
		return false;
	}

	public override void OnCountDownFinishHandle()
	{
		if (this.IsHigherAllRemainOthers())
		{
			this.SendSyncEndGameWinResult();
		}
		else
		{
			base.Invoke("WaitForForceLoseMatch", 2f);
		}
	}

	protected bool IsHigherAllRemainOthers()
	{
		PvPPlayerData pvPPlayerData = this.mCachedPlayerDatas[0];
		for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (this.gameCallback != null && i != 0 && this.mCachedPlayerDatas[i] != null && this.gameCallback.IsFirstHigherSecondResult(this.mCachedPlayerDatas[i], pvPPlayerData))
			{
				return false;
			}
		}
		return true;
	}

	protected bool IsAllOtherDeath()
	{
		int deathCount = this.GetDeathCount();
		return deathCount == PhotonNetwork.playerList.Length - 1;
	}

	/// <summary>
	/// Counts Photon players whose "f" custom property is 1; a missing value counts as 0.
	/// </summary>
	protected int GetDeathCount()
	{
		int num = 0;
		for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
		{
			Hashtable customProperties = PhotonNetwork.playerList[i].CustomProperties;
			int num2 = (int)base.TryGetValue(ref customProperties, "f", 0);
			if (num2 == 1)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Compares the count of non-defeated slots with the count of leavers. Example: with maxPlayer
	/// 4, one leaver and three defeated live players, 4 - 3 = 1 matches the one disconnection.
	/// </summary>
	private bool IsAllDeathOrDisconnected()
	{
		int num = 0;
		for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (this.mCachedPlayerDatas[i] != null && this.mCachedPlayerDatas[i].isDefeat)
			{
				num++;
			}
		}
		return this.mPvPGameConfig.maxPlayer - num == this.mDisconnectedPlayerDatas.Count;
	}
}
