/*
 * Turns on the first life icons, one per remaining life, and hides the rest; a life of zero or
 * less hides all of them.
 */
using UnityEngine;

public class GroupLife : MonoBehaviour
{
	public void UpdateLife(int life)
	{
		for (int i = 0; i < this.lifes.Length; i++)
		{
			if (i < life)
			{
				this.lifes[i].SetActive(true);
			}
			else
			{
				this.lifes[i].SetActive(false);
			}
		}
	}

	public GameObject[] lifes;
}
