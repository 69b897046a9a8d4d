/*
 * Animates a UI Text counting from begin to end over timeRoll seconds, or shows a saved high score
 * or highest wave. It can also blink its child objects. The roll flag is true once a count has
 * finished, and then Update does nothing. Roll starts a new count, and UpdateHighScore refreshes
 * the text and starts the blink.
 */
using UnityEngine;
using UnityEngine.UI;

public class RollNumber : MonoBehaviour
{
	public int begin;

	private float tmp;

	public int end;

	private float speed;

	public bool hightScore;

	public bool highWave;

	public Text mesh;

	private float sec;

	private bool roll;

	private Transform mTransform;

	private int fadeCout = 5;

	private float timeRoll = 1f;

	private void Awake()
	{
		mTransform = base.transform;
	}

	private void OnEnable()
	{
		speed = end - begin;
		tmp = begin;
		if (hightScore)
		{
			roll = false;
			mesh.text = PlayerPrefs.GetInt("HighScore" + GameManager.levelScene, 0) + string.Empty;
		}
		if (highWave)
		{
			roll = false;
			int highestWave = EndlessLevelGenerator.GetHighestWave();
			mesh.text = highestWave.ToString();
		}
	}

	public void SetRoll()
	{
		roll = false;
		begin = 0;
		tmp = begin;
	}

	private void Update()
	{
		if (roll)
		{
			return;
		}
		sec += Time.deltaTime;
		if ((int)tmp != end)
		{
			// speed is end minus begin per second, so the count spans the gap in one second. For
			// example, Roll(0, 500) shows 250 after 0.5 s and is snapped to 500 at 1 s.
			tmp += Time.deltaTime * speed;
			// Reaching zero or below also ends the count and snaps it to end.
			if (sec >= timeRoll || tmp <= 0f)
			{
				tmp = end;
				begin = end;
				roll = true;
			}
			mesh.text = (int)tmp + string.Empty;
		}
	}

	public void Roll(int start, int finish, float time = 1f)
	{
		sec = 0f;
		roll = false;
		begin = start;
		end = finish;
		speed = end - begin;
		tmp = begin;
		timeRoll = time;
	}

	public void UpdateHighScore()
	{
		mesh.text = PlayerPrefs.GetInt("HighScore" + GameManager.levelScene, 0) + string.Empty;
		fadeCout = 5;
		Fade();
	}

	public void UpdateHighWave()
	{
	}

	private void Fade()
	{
		for (int i = 0; i < mTransform.childCount; i++)
		{
			mTransform.GetChild(i).gameObject.SetActive(false);
		}
		// Fade and Fade2 alternate every 0.15 s. With fadeCout at 5, the children blink off and on
		// five times, for about 1.5 s.
		Invoke("Fade2", 0.15f);
	}

	private void Fade2()
	{
		fadeCout--;
		for (int i = 0; i < mTransform.childCount; i++)
		{
			mTransform.GetChild(i).gameObject.SetActive(true);
		}
		if (fadeCout > 0)
		{
			Invoke("Fade", 0.15f);
		}
	}
}
