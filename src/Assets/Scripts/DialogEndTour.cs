/*
 * Tournament end screen. On enable it plays defeat music, shows the wave reached and the time
 * bonus, darkens the background and flags the back button. If the wave beats the stored best, the
 * new best is saved and a roll animation starts a second later. Disabling hides the panel and the
 * floating ads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ABIPlugins;

public class DialogEndTour : MonoBehaviour
{
    public Text txtTime;
    public Text txtWave;
    public Text txtHighWave;
    public GameObject ui;
    bool checkUi;
    public TimeController time;
    int highWave;
    int wave;
    public GameObject obHighWave;
	void OnEnable()
	{
        Singleton<SoundManager>.Instance.PlayMusic(GAMESTATE.MUSIC_DEFEAT);

		wave = SingletonGame<LevelManager>.Instance.GetWave();
		txtWave.text = wave.ToString();
		txtTime.text = time.timebonus.ToString();
        UIGameplay.instance.bgDark.SetActive(true);
        ShowHighScore();
        ShowUI();
	}
	void ShowHighScore()
	{
		// The best wave is kept under one PlayerPrefs key and is replaced only by a strictly
		// higher wave.
		highWave = PlayerPrefs.GetInt("HighWaveCurrentTournament", 0);
		if (highWave < wave)
		{
			highWave = wave;
			PlayerPrefs.SetInt("HighWaveCurrentTournament", highWave);
			StartCoroutine(UpdateHighScore());
		}

        txtHighWave.text = highWave.ToString("n0");
    }

	IEnumerator UpdateHighScore()
	{
		yield return new WaitForSeconds(1);
		obHighWave.GetComponent<RollNumber>().UpdateHighWave();
	}
    void OnDisable()
    {
        DeactiveAll();
    }
    void DeactiveAll()
    {
        UIGameplay.instance.bgDark.SetActive(false);
        ui.SetActive(false);
			CrossAdsManager.Instance.HideFloatAds ();
    }
    void ShowUI()
    {

		Singleton<EventBackButton>.Instance.endGameSuccess = true;
		
		if (DecodeData.Get (GAMESTATE.LEVEL, 0) > 3) {
			CrossAdsManager.Instance.ShowFloatAds ();
		}
    }
}
