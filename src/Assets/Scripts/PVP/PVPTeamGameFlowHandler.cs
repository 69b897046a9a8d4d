/*
 * Decides a two-against-two PvP match. AssignFisrtTimeLocalPosIndex splits the four players into
 * two teams and puts the local player's teammate in slot 1. Later checks compare teams by summing
 * the waves of live and disconnected members whose teamId matches slot 0. Deaths and disconnects
 * run the waiting-message and win checks. A shared countdown, its ticks and the match timeout
 * settle the rest through GetLeaderTeamIndex, where 0 means the local team leads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PVPTeamGameFlowHandler : PVPBaseController
{
	/// <summary>
	/// Acts only when all four slots are filled. In a sorted copy, the first and last players form
	/// team 2 and the middle two form team 1. The teammate is then swapped into slot 1. If the
	/// local player is in team 2, the partner is the other team-2 slot; otherwise it is the
	/// remaining slot from 1 to 3.
	/// </summary>
	public override void AssignFisrtTimeLocalPosIndex(DataIn dataIn)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		List<PvPPlayerData> list = new List<PvPPlayerData>();
		for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (this.mCachedPlayerDatas[i] != null)
			{
				num3++;
			}
			list.Add(this.mCachedPlayerDatas[i]);
		}
		if (num3 == 4)
		{
			list.Sort();
			for (int j = 0; j < this.mCachedPlayerDatas.Length; j++)
			{
				PvPPlayerData pvPPlayerData = list[0];
				PvPPlayerData pvPPlayerData2 = list[3];
				if (this.mCachedPlayerDatas[j].id == pvPPlayerData.id)
				{
					num = j;
				}
				if (this.mCachedPlayerDatas[j].id == pvPPlayerData2.id)
				{
					num2 = j;
				}
			}
			for (int k = 0; k < this.mCachedPlayerDatas.Length; k++)
			{
				this.mCachedPlayerDatas[k].teamId = 1;
				if (k == num || k == num2)
				{
					this.mCachedPlayerDatas[k].teamId = 2;
				}
			}
			PvPPlayerData pvPPlayerData3 = this.mCachedPlayerDatas[1];
			if (num == 0)
			{
				this.mCachedPlayerDatas[1] = this.mCachedPlayerDatas[num2];
				this.mCachedPlayerDatas[num2] = pvPPlayerData3;
			}
			else if (num2 == 0)
			{
				this.mCachedPlayerDatas[1] = this.mCachedPlayerDatas[num];
				this.mCachedPlayerDatas[num] = pvPPlayerData3;
			}
			else
			{
				// Slot indices 0 to 3 sum to 6 and slot 0 is the local player, so subtracting the
				// two team-2 slots leaves the teammate. For team-2 slots 1 and 3 this gives 2.
				int num4 = 6 - (num + num2);
				this.mCachedPlayerDatas[1] = this.mCachedPlayerDatas[num4];
				this.mCachedPlayerDatas[num4] = pvPPlayerData3;
			}
			// Teams are assigned whenever four players are present, but localPosIndex is only
			// rewritten during a live match.
			if (this.isGameStarted && !this.isMatchEnded)
			{
				for (int l = 0; l < this.mCachedPlayerDatas.Length; l++)
				{
					this.mCachedPlayerDatas[l].localPosIndex = l;
				}
			}
		}
	}

	/// <summary>
	/// Builds one summary per team from all players, leavers included. Waves and wave times are
	/// summed, and matchTime keeps the last value seen. If the callback finds the other team
	/// already losing to ours, the match ends as a win. If ours is losing, a forced loss follows
	/// two seconds later.
	/// </summary>
	public override void CheckLoseLeaderEvent()
	{
		if (this.isGameStarted && !this.isMatchEnded && this.gameCallback != null)
		{
			PvPPlayerData pvPPlayerData = new PvPPlayerData();
			PvPPlayerData pvPPlayerData2 = new PvPPlayerData();
			PvPPlayerData[] allPlayer = this.GetAllPlayer();
			for (int i = 0; i < allPlayer.Length; i++)
			{
				if (allPlayer[i] != null)
				{
					if (allPlayer[i].teamId == this.mCachedPlayerDatas[0].teamId)
					{
						pvPPlayerData.wave += allPlayer[i].wave;
						pvPPlayerData.waveTime += allPlayer[i].waveTime;
						pvPPlayerData.matchTime = allPlayer[i].matchTime;
					}
					else
					{
						pvPPlayerData2.wave += allPlayer[i].wave;
						pvPPlayerData2.waveTime += allPlayer[i].waveTime;
						pvPPlayerData2.matchTime = allPlayer[i].matchTime;
					}
				}
			}
			if (this.gameCallback.IsLoseSoFarCompareWithLeader(pvPPlayerData2, pvPPlayerData))
			{
				this.isMatchEnded = true;
				this.SendSyncEndGameWinResult();
			}
			if (this.gameCallback.IsLoseSoFarCompareWithLeader(pvPPlayerData, pvPPlayerData2))
			{
				base.Invoke("WaitForForceLoseMatch", 2f);
			}
		}
	}

	/// <summary>
	/// Reports a team index, 0 or 1, rather than a player position, and only when it changes.
	/// </summary>
	public override void DispatchLeaderPosisionChangeEvent()
	{
		if (this.isGameStarted)
		{
			int num = this.GetLeaderTeamIndex();
			if (this.mLastLeaderPositionIndex != num)
			{
				this.mLastLeaderPositionIndex = num;
				if (this.gameCallback != null)
				{
					this.gameCallback.OnChangeLeaderEvent(this.mLastLeaderPositionIndex);
				}
			}
		}
	}

	/// <summary>
	/// Adds live members of the local team to disconnected ones with the same teamId, so a leaver's
	/// waves stay in the total. The next three methods use the same pattern for wave time and for
	/// the other team.
	/// </summary>
	public int GetMyTeamAWave()
	{
		int num = 0;
		for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (this.mCachedPlayerDatas[i] != null && this.mCachedPlayerDatas[i].teamId == this.mCachedPlayerDatas[0].teamId)
			{
				num += this.mCachedPlayerDatas[i].wave;
			}
		}
		for (int j = 0; j < this.mDisconnectedPlayerDatas.Count; j++)
		{
			PvPPlayerData pvPPlayerData = (PvPPlayerData)this.mDisconnectedPlayerDatas[j];
			if (pvPPlayerData.teamId == this.mCachedPlayerDatas[0].teamId)
			{
				num += pvPPlayerData.wave;
			}
		}
		return num;
	}

	public int GetMyTeamAWaveTime()
	{
		int num = 0;
		for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (this.mCachedPlayerDatas[i] != null && this.mCachedPlayerDatas[i].teamId == this.mCachedPlayerDatas[0].teamId)
			{
				num += this.mCachedPlayerDatas[i].waveTime;
			}
		}
		for (int j = 0; j < this.mDisconnectedPlayerDatas.Count; j++)
		{
			PvPPlayerData pvPPlayerData = (PvPPlayerData)this.mDisconnectedPlayerDatas[j];
			if (pvPPlayerData.teamId == this.mCachedPlayerDatas[0].teamId)
			{
				num += pvPPlayerData.waveTime;
			}
		}
		return num;
	}

	public int GetTeamOptWave()
	{
		int num = 0;
		for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (this.mCachedPlayerDatas[i] != null && this.mCachedPlayerDatas[i].teamId != this.mCachedPlayerDatas[0].teamId)
			{
				num += this.mCachedPlayerDatas[i].wave;
			}
		}
		for (int j = 0; j < this.mDisconnectedPlayerDatas.Count; j++)
		{
			PvPPlayerData pvPPlayerData = (PvPPlayerData)this.mDisconnectedPlayerDatas[j];
			if (pvPPlayerData.teamId != this.mCachedPlayerDatas[0].teamId)
			{
				num += pvPPlayerData.wave;
			}
		}
		return num;
	}

	public int GetTeamOptWaveTime()
	{
		int num = 0;
		for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (this.mCachedPlayerDatas[i] != null && this.mCachedPlayerDatas[i].teamId != this.mCachedPlayerDatas[0].teamId)
			{
				num += this.mCachedPlayerDatas[i].waveTime;
			}
		}
		for (int j = 0; j < this.mDisconnectedPlayerDatas.Count; j++)
		{
			PvPPlayerData pvPPlayerData = (PvPPlayerData)this.mDisconnectedPlayerDatas[j];
			if (pvPPlayerData.teamId != this.mCachedPlayerDatas[0].teamId)
			{
				num += pvPPlayerData.waveTime;
			}
		}
		return num;
	}

	/// <summary>
	/// More total waves decides the result outright: 12 against 10 gives 0, and 10 against 12 gives
	/// 1. On 12 against 12 the single highest-ranked player decides, giving 0 only when that player
	/// is on the local team. Wave times play no part here.
	/// </summary>
	private int GetLeaderTeamIndex()
	{
		int result = 0;
		int myTeamAWave = this.GetMyTeamAWave();
		int teamOptWave = this.GetTeamOptWave();
		if (myTeamAWave > teamOptWave)
		{
			result = 0;
		}
		else if (myTeamAWave == teamOptWave)
		{
			result = 1;
			PvPPlayerData[] allPlayer = this.GetAllPlayer();
			int highestPlayerIndex = this.GetHighestPlayerIndex(allPlayer);
			if (this.IsHighestPlayerInMyTeam(allPlayer, highestPlayerIndex))
			{
				result = 0;
			}
		}
		else
		{
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Uses entry 0 of the merged array, which GetAllPlayer fills by localPosIndex, so after
	/// assignment it holds the local player.
	/// </summary>
	private bool IsHighestPlayerInMyTeam(PvPPlayerData[] allPlayers, int leaderIndex)
	{
		return allPlayers[leaderIndex] != null && allPlayers[0].teamId == allPlayers[leaderIndex].teamId;
	}

	/// <summary>
	/// Same merge as the free-for-all handler, but with a fixed size of 4. With no disconnections
	/// it returns the cached array itself.
	/// </summary>
	public PvPPlayerData[] GetAllPlayer()
	{
		PvPPlayerData[] array = new PvPPlayerData[4];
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
	/// An entry replaces the current best whenever the best does not outrank it, so ties go to the
	/// later index.
	/// </summary>
	private int GetHighestPlayerIndex(PvPPlayerData[] allPlayers)
	{
		int result = 0;
		PvPPlayerData pvPPlayerData = null;
		for (int i = 0; i < allPlayers.Length; i++)
		{
			if (pvPPlayerData == null)
			{
				pvPPlayerData = allPlayers[i];
				result = i;
			}
			else if (allPlayers[i] != null && this.gameCallback != null && !this.gameCallback.IsFirstHigherSecondResult(pvPPlayerData, allPlayers[i]))
			{
				pvPPlayerData = allPlayers[i];
				result = i;
			}
		}
		return result;
	}

	/// <summary>
	/// True when any leaver shares the local team, or when slot 1, where the teammate was placed,
	/// is empty.
	/// </summary>
	private bool IsMyTeamMateDisconnected()
	{
		if (this.mDisconnectedPlayerDatas.Count > 0)
		{
			for (int i = 0; i < this.mDisconnectedPlayerDatas.Count; i++)
			{
				PvPPlayerData pvPPlayerData = (PvPPlayerData)this.mDisconnectedPlayerDatas[i];
				if (this.mCachedPlayerDatas[0].teamId == pvPPlayerData.teamId)
				{
					return true;
				}
			}
		}
		return this.mCachedPlayerDatas[1] == null;
	}

	/// <summary>
	/// Returns the defeat flag of the first other live slot on the local team, or false if none is
	/// found.
	/// </summary>
	private bool IsMyTeamMateDefeated()
	{
		for (int i = 1; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (this.mCachedPlayerDatas[i] != null && this.mCachedPlayerDatas[i].teamId == this.mCachedPlayerDatas[0].teamId)
			{
				return this.mCachedPlayerDatas[i].isDefeat;
			}
		}
		return false;
	}

	/// <summary>
	/// The countdown check runs before isDeath is set. It broadcasts a countdown when the teammate
	/// is already gone or defeated and the local team still leads; the death is then stored and
	/// broadcast.
	/// </summary>
	public override void Death()
	{
		this.CheckTriggerCountDown();
		this.isDeath = true;
		this.SendDefeatState();
		TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.Death, this.LocalPlayerHashtable);
	}

	private void CheckTriggerCountDown()
	{
		if (!this.isMatchEnded && (this.IsMyTeamMateDisconnected() || this.IsMyTeamMateDefeated()) && this.GetLeaderTeamIndex() == 0)
		{
			TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.StartCountDown, this.LocalPlayerHashtable);
		}
	}

	private bool isOptTeamAllDisconnected()
	{
		int num = 0;
		for (int i = 0; i < this.mDisconnectedPlayerDatas.Count; i++)
		{
			PvPPlayerData pvPPlayerData = (PvPPlayerData)this.mDisconnectedPlayerDatas[i];
			if (this.mCachedPlayerDatas[0].teamId != pvPPlayerData.teamId)
			{
				num++;
			}
		}
		return num == 2;
	}

	/// <summary>
	/// Needs both opponents still in live slots and both defeated; a disconnected opponent makes
	/// this false.
	/// </summary>
	private bool isOptTeamAllDefeated()
	{
		bool flag = true;
		int num = 0;
		for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
		{
			if (this.mCachedPlayerDatas[i] != null && this.mCachedPlayerDatas[i].teamId != this.mCachedPlayerDatas[0].teamId)
			{
				flag = (flag && this.mCachedPlayerDatas[i].isDefeat);
				num++;
			}
		}
		return num == 2 && flag;
	}

	/// <summary>
	/// Finds the first disconnected opponent, then returns the defeat flag of the first live slot
	/// on that team, which is the remaining opponent. Returns false when no opponent has left.
	/// </summary>
	private bool isOptTeamDefeatedAndDisconnected()
	{
		if (this.mDisconnectedPlayerDatas.Count >= 1)
		{
			PvPPlayerData pvPPlayerData = null;
			for (int i = 0; i < this.mDisconnectedPlayerDatas.Count; i++)
			{
				pvPPlayerData = (PvPPlayerData)this.mDisconnectedPlayerDatas[i];
				if (this.mCachedPlayerDatas[0].teamId != pvPPlayerData.teamId)
				{
					break;
				}
				pvPPlayerData = null;
			}
			if (pvPPlayerData != null)
			{
				for (int j = 0; j < this.mCachedPlayerDatas.Length; j++)
				{
					if (this.mCachedPlayerDatas[j] != null && pvPPlayerData.teamId == this.mCachedPlayerDatas[j].teamId)
					{
						return this.mCachedPlayerDatas[j].isDefeat;
					}
				}
			}
		}
		return false;
	}

	public override void OnOpponentDeath(PvPPlayerData deathPlayer)
	{
		this.CheckShowWaitingMsg();
		this.CheckWinState();
		base.UpdateAllPlayerState(DataIn.Game);
	}

	/// <summary>
	/// Applies only to a dead local player in a live match. No message is shown when the teammate
	/// is gone or defeated and the other team leads. Otherwise the message is shown, with true
	/// passed while the teammate is alive and connected.
	/// </summary>
	private void CheckShowWaitingMsg()
	{
		if (!this.isMatchEnded && this.isDeath)
		{
			bool flag = false;
			if ((this.IsMyTeamMateDisconnected() || this.IsMyTeamMateDefeated()) && this.GetLeaderTeamIndex() == 1)
			{
				flag = true;
			}
			if (!flag && this.gameCallback != null)
			{
				this.gameCallback.ShowMsgWaitOptPlaying(!this.IsMyTeamMateDefeated() && !this.IsMyTeamMateDisconnected());
			}
		}
	}

	/// <summary>
	/// A fully disconnected opposing team gives a win regardless of score. Otherwise both opponents
	/// must be out, either both defeated or one defeated and one disconnected, and the local team
	/// must lead.
	/// </summary>
	private void CheckWinState()
	{
		if (this.isOptTeamAllDisconnected())
		{
			this.WinGame();
		}
		else if (this.isOptTeamDefeatedAndDisconnected() && this.GetLeaderTeamIndex() == 0)
		{
			this.WinGame();
		}
		else if (this.isOptTeamAllDefeated() && this.GetLeaderTeamIndex() == 0)
		{
			this.WinGame();
		}
	}

	/// <summary>
	/// isMatchEnded is set before sending so that later triggers in the guarded handlers stop.
	/// </summary>
	private void WinGame()
	{
		this.isMatchEnded = true;
		this.SendSyncEndGameWinResult();
	}

	/// <summary>
	/// The leaver keeps its slot's localPosIndex and teamId, so team totals and GetAllPlayer still
	/// count it. If the local player is dead and no countdown runs, the countdown check repeats.
	/// The waiting-message and win checks follow on every in-game disconnect.
	/// </summary>
	public override void OnOpponentDisconnectedHandle(PhotonPlayer otherPlayer)
	{
		if (this.isGameStarted)
		{
			PvPPlayerData pvPPlayerData = PvPPlayerData.Parse((Hashtable)otherPlayer.CustomProperties["g"]);
			if (!this.isMatchEnded)
			{
				for (int i = 0; i < this.mCachedPlayerDatas.Length; i++)
				{
					if (this.mCachedPlayerDatas[i] != null && this.mCachedPlayerDatas[i].id.Equals(pvPPlayerData.id))
					{
						pvPPlayerData.localPosIndex = this.mCachedPlayerDatas[i].localPosIndex;
						pvPPlayerData.teamId = this.mCachedPlayerDatas[i].teamId;
						this.mCachedPlayerDatas[i] = null;
						break;
					}
				}
				this.mDisconnectedPlayerDatas.Add(pvPPlayerData);
			}
			if (!this.isMatchEnded && this.isDeath && this.IsNoTriggerPlayerCounting())
			{
				this.CheckTriggerCountDown();
			}
			this.CheckShowWaitingMsg();
			this.CheckWinState();
		}
		else
		{
			base.UpdateAllPlayerState(DataIn.Room);
		}
	}

	public override void OnStartCountDown(PvPPlayerData triggerPlayer)
	{
		base.OnStartCountDown(triggerPlayer);
		if (!this.isMatchEnded)
		{
			base.CheckStopCorountine(ref this.mICountDown);
			this.mICountDown = base.StartCoroutine(this.ICountDown(45));
		}
	}

	/// <summary>
	/// At timeout the local team wins if it leads and otherwise loses two seconds later. The tick
	/// text is cleared even when the match has already ended.
	/// </summary>
	public override void OnMatchEndTimeOutHandle()
	{
		if (!this.isMatchEnded)
		{
			if (this.GetLeaderTeamIndex() == 0)
			{
				this.isMatchEnded = true;
				this.SendSyncEndGameWinResult();
			}
			else
			{
				base.Invoke("WaitForForceLoseMatch", 2f);
			}
		}
		if (this.gameCallback != null)
		{
			this.gameCallback.OnCountDownTickEvent(string.Empty);
		}
	}

	/// <summary>
	/// Reached by name through Invoke, so its name must match those strings; the guard turns late
	/// calls into no-ops.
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
	/// Always returns false; any loss on a tick is applied inside CheckLoseStateOnCountDownTick
	/// instead.
	/// </summary>
	public override bool IsLoseOnCountDownTick()
	{
		this.CheckLoseStateOnCountDownTick();
		return false;
	}

	public override void OnCountDownFinishHandle()
	{
		if (!this.isMatchEnded)
		{
			int leaderTeamIndex = this.GetLeaderTeamIndex();
			if (leaderTeamIndex == 0)
			{
				this.isMatchEnded = true;
				this.SendSyncEndGameWinResult();
			}
			else
			{
				base.Invoke("WaitForForceLoseMatch", 2f);
			}
		}
	}

	/// <summary>
	/// Players on the local team become "win1" and "win2", and the others "lose1" and "lose2", in
	/// array order.
	/// </summary>
	public override void SendSyncEndGameWinResult()
	{
		Debug.Log("SendSyncEndGameWinResult");
		PvPPlayerData[] allPlayer = this.GetAllPlayer();
		Debug.LogError("allPlayers.Length" + allPlayer.Length);
		Hashtable hashtable = new Hashtable();
		int num = 1;
		int num2 = 1;
		for (int i = 0; i < allPlayer.Length; i++)
		{
			if (this.mCachedPlayerDatas[0].teamId == allPlayer[i].teamId)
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
	/// Only a countdown started from the local team can end the match here. When the other team
	/// takes the lead, the match ends, the defeat is stored and broadcast, and the countdown stops.
	/// This method expects mTriggerCountdownPlayer to be set.
	/// </summary>
	private void CheckLoseStateOnCountDownTick()
	{
		if (!this.isMatchEnded)
		{
			int teamId = this.mTriggerCountdownPlayer.teamId;
			int leaderTeamIndex = this.GetLeaderTeamIndex();
			if (teamId == this.mCachedPlayerDatas[0].teamId && leaderTeamIndex == 1)
			{
				this.isMatchEnded = true;
				this.SendDefeatState();
				TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.Death, this.LocalPlayerHashtable);
				base.OnStopCountDown();
			}
		}
	}
}
