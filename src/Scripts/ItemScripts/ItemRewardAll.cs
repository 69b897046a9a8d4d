/*
 * Holds an image and a text reference for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRewardAll : MonoBehaviour
{
	public Image imgItem;
	public Text txtValue;	
}
