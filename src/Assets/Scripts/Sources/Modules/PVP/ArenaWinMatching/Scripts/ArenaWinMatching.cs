/*
 * Draws a random total-win count close to the given one, capped by twelve.
 */
using System;
using UnityEngine;
public class ArenaWinMatching : MonoBehaviour
{
	#region Matching mechanism
	
	public int GetOptRandomTotalWin(int yourTotalWin)
	{
		var min =  Mathf.Max(0, yourTotalWin - 2);
		var max = Mathf.Clamp(min + 4, 0, 12);
		// The upper bound is exclusive: 5 wins gives min 3 and max 7, so the result is 3 to 6.
		return UnityEngine.Random.Range(min, max);
	}
	#endregion
}
