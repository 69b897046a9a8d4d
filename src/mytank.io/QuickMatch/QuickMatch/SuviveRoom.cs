/*
 * Unity component exposing a public GetRoomInfo method that takes and returns nothing.
 */
using UnityEngine;

public class SuviveRoom : MonoBehaviour {
	public void GetRoomInfo () {
	}
}
