/*
 * Stretches a 2D box collider into a line from its own transform to the target, refitting it every
 * frame and on inspector edits in the editor.
 */
using UnityEngine;

using DG.Tweening;

public class MGBoxCol2DLine : MonoBehaviour
{
	public BoxCollider2D box;
	public Transform target;
	public float width = 0.5f;

	private void Start()
	{
		if(box == null)
		{
			box = GetComponent<BoxCollider2D>();
		}
	}

	void Update() 
	{
		UpdateLine();
	}

	public void UpdateLine()
	{
		if(box!=null && target!=null)
		{
			Vector3 v3Gap = target.position - box.transform.position;
			box.transform.LookAt2D(target);
			// After turning toward the target, the box length is the distance and the offset is
			// half of it, so the box starts at the origin. For example, a target 4 units away
			// gives size (4, width) and offset (2, 0).
			box.size = new Vector2(v3Gap.magnitude, width);
			box.offset = new Vector2(v3Gap.magnitude * 0.5f, 0);
		}
	}
	
	private void OnValidate()
	{
		if(MGUtils.isOnEditor)
		{
			UpdateLine();
		}
	}

}
