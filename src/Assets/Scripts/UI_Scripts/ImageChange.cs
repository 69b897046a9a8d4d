/*
 * Swaps the sprite on this object by index into listSprite, using a UI Image if there is one and
 * otherwise a SpriteRenderer. Out-of-range indexes change nothing. ChangeAll applies the same
 * index to every ImageChange in the hierarchy, this one and inactive ones included.
 * UpdateSkinSpaceship picks the index from the saved skin of a 1-based ship number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageChange : MonoBehaviour
{
	public Sprite[] listSprite;

	public void ChangeImage(int index)
	{
		if (index < 0 || index >= listSprite.Length)
		{
			return;
		}
		Image image = GetComponent<Image>();
		if (image != null)
		{
			image.sprite = listSprite[index];
			return;
		}
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			spriteRenderer.sprite = listSprite[index];
		}
	}

	/// <summary>
	/// UI-only variant; with nativeSize set, the Image is resized to the sprite's own size.
	/// </summary>
	public void ChangeImageUI(int index, bool nativeSize = false)
	{
		Image image = GetComponent<Image>();
		if (image == null || index < 0 || index >= listSprite.Length)
		{
			return;
		}
		image.sprite = listSprite[index];
		if (nativeSize)
		{
			image.SetNativeSize();
		}
	}

	public void ChangeAll(int index, bool isUI)
	{
		foreach (ImageChange child in GetComponentsInChildren<ImageChange>(true))
		{
			if (isUI)
			{
				child.ChangeImageUI(index);
			}
			else
			{
				child.ChangeImage(index);
			}
		}
	}

	/// <summary>
	/// Ship numbers 1 to 10 map to their saved skin index, and any other number shows sprite 0.
	/// Unlike RoomManager.GetSkillSpaceShip, this takes a 1-based number.
	/// </summary>
	public void UpdateSkinSpaceship(int typeSpaceship)
	{
		int skin = 0;
		switch (typeSpaceship)
		{
			case 1: skin = ItemManager.indexSkinSpaceship1; break;
			case 2: skin = ItemManager.indexSkinSpaceship2; break;
			case 3: skin = ItemManager.indexSkinSpaceship3; break;
			case 4: skin = ItemManager.indexSkinSpaceship4; break;
			case 5: skin = ItemManager.indexSkinSpaceship5; break;
			case 6: skin = ItemManager.indexSkinSpaceship6; break;
			case 7: skin = ItemManager.indexSkinSpaceship7; break;
			case 8: skin = ItemManager.indexSkinSpaceship8; break;
			case 9: skin = ItemManager.indexSkinSpaceship9; break;
			case 10: skin = ItemManager.indexSkinSpaceship10; break;
		}
		ChangeImage(skin);
	}
}
