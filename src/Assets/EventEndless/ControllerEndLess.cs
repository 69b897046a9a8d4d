/*
 * Activates one listUser row for each shared endless entry, starting at row 0.
 */
using UnityEngine;

public class ControllerEndLess : MonoBehaviour
{
	public GameObject[] listUser;

	private void Start()
	{
		for (int count = GAMESTATE.ENDLESS.Count, i = 0; i < count; i++)
		{
			listUser[i].SetActive(value: true);
		}
	}
}
