/*
 * Holds the menu buttons' transforms; its Start is empty, so the component does nothing on its
 * own.
 */
using UnityEngine;

public class UIMenuIpad : MonoBehaviour {

	public Transform btnEvent;
	public Transform btnVip;
	public Transform btnSetting;
	public Transform btnAchieve;
	public Transform btnFirstTime;
	public Transform btnRank;
	public Transform btnSpin;
	public Transform btnCard;


	void Start () 
	{
	}
}
