/*
 * Offers overridable hooks for PvP game rules; every hook does nothing and every query returns
 * false until a subclass overrides it.
 */
using UnityEngine;

public class PvPGameLogicBase
{
	public virtual void OnPlayerDisconnected (string userId)
	{
	        
	}

	/// <summary>
	/// On player win
	/// </summary>
	public virtual void OnPlayerWin ()
	{
	      
	}

	/// <summary>
	/// On player death
	/// </summary>
	public virtual void OnPlayerDeath ()
	{
	        
	}

	public virtual void ONWaitOptLoadingTimeout ()
	{
	       
	}

	public virtual bool IsAllPlayersLoaded ()
	{
		return false;
	}

	public virtual bool IsCanStartGame ()
	{
		return false;
	}


	public virtual bool IsGameEnd ()
	{
		return false;
	}

	/// <summary>
	/// Returns nothing, so an override has to report the end state some other way than a return
	/// value.
	/// </summary>
	public virtual void GetGameEndState ()
	{
		
	}
}
