/*
 * Scales the object to 1.08 in x and y while the pointer is over it and back to 1 when the pointer
 * leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonLayout : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	Transform mTrans;
	Vector3 scale;

	void Start ()
	{
		scale.Set (1.08f, 1.08f, 1f);
		mTrans = gameObject.transform;
	}

	public void OnPointerEnter (PointerEventData eventData)
	{
		mTrans.localScale = scale;
	}

	public void OnPointerExit (PointerEventData eventData)
	{
		mTrans.localScale = Vector3.one;
	}
}
