/*
 * Saves the camera's starting position in Awake, then on ShakeCamera shakes it for one second and
 * tweens it back there over 0.3 seconds. ShakeCamera also calls Player.Instance.Invisiable.
 */
using DG.Tweening;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	private Transform mTransform;

	public bool resetData;

	private bool succsess;

	public Vector3 oriPos;

	private Tween twnShake;

	private void Awake()
	{
		mTransform = base.transform;
		oriPos = mTransform.position;
	}

	private void Start()
	{
		Time.timeScale = 1f;
		if (PlayerPrefs.GetInt("NewGame", 0) == 0)
		{
			PlayerPrefs.SetInt("NewGame", 1);
		}
	}

	public void ShakeCamera()
	{
		// Killing a running shake first keeps two tweens off the same transform; the return tween
		// is stored in twnShake too, so a new shake also stops it.
		if (twnShake != null && twnShake.IsActive())
		{
			twnShake.Kill();
		}
		twnShake = mTransform.DOShakePosition(1f, 0.5f).OnComplete(delegate
		{
			twnShake = mTransform.DOMove(oriPos, 0.3f);
		});
		Player.Instance.Invisiable();
	}

	private void ResetAllData()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Begin", 1);
	}
}
