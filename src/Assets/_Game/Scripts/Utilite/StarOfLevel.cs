/*
 * Shows one to three star objects for a level rating, first hiding all of them and then placing
 * the active ones symmetrically around the center.
 */
using UnityEngine;

public class StarOfLevel : MonoBehaviour
{
	public GameObject star1;

	public GameObject star2;

	public GameObject star3;

	/// <summary>
	/// Any value other than 1, 2 or 3 leaves every star hidden. Two stars sit at ±20, and three at
	/// 0 and ±40.
	/// </summary>
	public void Show(int star)
	{
		HiddenAll();
		if (star == 1)
		{
			star1.SetActive(true);
			star1.transform.localPosition = Vector3.zero;
		}
		else if (star == 2)
		{
			star1.SetActive(true);
			star1.transform.localPosition = new Vector3(20f, 0f, 0f);
			star2.SetActive(true);
			star2.transform.localPosition = new Vector3(-20f, 0f, 0f);
		}
		else if (star == 3)
		{
			star1.SetActive(true);
			star1.transform.localPosition = new Vector3(0f, 0f, 0f);
			star2.SetActive(true);
			star2.transform.localPosition = new Vector3(-40f, 0f, 0f);
			star3.SetActive(true);
			star3.transform.localPosition = new Vector3(40f, 0f, 0f);
		}
	}

	private void HiddenAll()
	{
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
	}
}
