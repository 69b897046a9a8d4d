/*
 * Holds one weekly quest's id, name, target and two rewards.
 */
using UnityEngine;

public class WeekyQuest {
	public int questID { get; set; }
	public string questName { get; set; }
	public int target { get; set; }
	public int reward1 { get; set; }
	public int reward2 { get; set; }
}
