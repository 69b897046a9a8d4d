/*
 * Runs a tutorial overlay. 1.6 seconds after start it shows the first localized dialog line with a
 * hand pointer. Once a bonus item is registered, each frame keeps a highlight effect and a text
 * label pinned near that item. When the item drops to y -0.5, the next line appears and time slows
 * to a tenth. HideTutorial clears all of this, re-enables the boss after a boss bonus, and
 * restores normal time.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	public GameObject modeText;
	public GameObject levelText;
	public Transform bonusEffect;
	public TextMesh tutorialTextMesh;
	public UnityEngine.UI.Text beybeyText;
    public RectTransform tutorialTextRect;
	public string[] dialogMsg;
	public GameObject hand;

	Transform tutorialBonusTran;
	/// <summary>
	/// Index of the next dialogMsg entry; ShowNextMessage advances it, ShowBeyBeyMessage only reads
	/// it.
	/// </summary>
	int dialogIndex;

	float scale;
	/// <summary>
	/// Makes the drop trigger fire once per registered bonus until HideTutorial clears it.
	/// </summary>
	bool showingMsg;
	BonusController bonus;
	public bool checkFirstTouch = true;
	bool isShowFisrtTutorial;

    Player mPlayer;
    void Start(){
		mPlayer = FindObjectOfType<Player>();
		Invoke ("ShowFirstTutorial", 1.6f);
	}

    public void ShowText(bool active) {
        if (modeText != null) {
			modeText.SetActive (active);
			levelText.SetActive (active);
		}
    }

	public void CheckShowTutorialWithItem(BonusController _bonus){
		bonus = _bonus;
		tutorialBonusTran = _bonus.gameObject.transform;
	}

	void Update(){
		if (tutorialBonusTran != null) {
			bonusEffect.position = tutorialBonusTran.position;

			Vector3 pos = tutorialBonusTran.position;


			// The item's x picks a label offset and anchor; e.g. x = -2.0 hits the second band, so
			// the label goes to -2.5, left-anchored. An x exactly on a boundary (-0.84, 0, 1,
			// 1.61) matches no band and keeps the raw x.
			if (pos.x <= -2.669279f) {
				pos.x += 0.5f;
				tutorialTextMesh.anchor = TextAnchor.MiddleLeft;
			} else if (pos.x < -1.76f) {
				pos.x -= 0.5f;
				tutorialTextMesh.anchor = TextAnchor.MiddleLeft;
			} else if (pos.x < -0.84f) {
				pos.x += 0.4f;
				tutorialTextMesh.anchor = TextAnchor.MiddleCenter;
			} else if (pos.x > -0.84f && pos.x < 0) {
				tutorialTextMesh.anchor = TextAnchor.MiddleCenter;
			} else if (pos.x > 0 && pos.x < 1) {
				pos.x -= 0.4f;
				tutorialTextMesh.anchor = TextAnchor.MiddleCenter;
			} else if (pos.x > 1 && pos.x < 1.61f) {
				pos.x += 0.5f;
				tutorialTextMesh.anchor = TextAnchor.MiddleRight;
			} else if (pos.x > 1.61f) {
				pos.x += 0.2f;
				tutorialTextMesh.anchor = TextAnchor.MiddleRight;
			}

			// The label always sits 1.5 units below the item.
			pos.y -= 1.5f;
			tutorialTextMesh.transform.position = pos;
		}

		if (tutorialBonusTran != null && !showingMsg) {
			// Reaching y -0.5 shows the next line and slows time once.
			if(tutorialBonusTran.position.y <= -0.5f){
				showingMsg = true;

				ShowNextMessage();
				Pause();
			}
		}
	}

	void Pause(){
        GameContext.Instance.pauseTime = Time.realtimeSinceStartup;

		// A player who died during the tutorial is revived before the slow-down.
		if (mPlayer.isDieOnTutorial) {
			mPlayer.RealiveOnTutorial();
		}
        // A scale of 0.1 rather than 0 keeps play creeping; the original rate is restored only by
        // Resume.
        Time.timeScale = 0.1f;
        GameContext.Instance.isPause = true;
    }

	public void Resume(){
        Time.timeScale = 1;
		GameContext.Instance.isPause = false;
	}

	public void ShowFirstTutorial(){
		isShowFisrtTutorial = true;
		dialogIndex = 0;

		hand.SetActive(true);
		ShowNextMessage();
	}


	public void ShowBeyBeyMessage(){
		beybeyText.text = Localization.LocalizationManager.Instance.GetLocalizedValue(dialogMsg[dialogIndex]);

		beybeyText.gameObject.SetActive(true);
    }

	public void ShowNextMessage(){
		tutorialTextMesh.text = Localization.LocalizationManager.Instance.GetLocalizedValue(dialogMsg[dialogIndex]);
		tutorialTextMesh.gameObject.SetActive(true);


		// The highlight stays visible while a bonus is tracked or the first tutorial is active.
		if(tutorialBonusTran != null || isShowFisrtTutorial)
			bonusEffect.gameObject.SetActive(true);
		else
			bonusEffect.gameObject.SetActive(false);

		dialogIndex++;
	}

	public void HideTutorial(){
		// Only a boss bonus re-enables the boss's actions and damage when the tutorial closes.
		if (bonus != null && bonus.type == eBonusType.BOSS) {
			MGBossController bossCtrl = FindObjectOfType<MGBossController>();
			if (bossCtrl != null) {
				bossCtrl.actionsEnabled = true;
				bossCtrl.canTakeDamage = true;
			}
		}

		isShowFisrtTutorial = false;

		tutorialBonusTran = null;
		showingMsg = false;
		hand.SetActive(false);
		tutorialTextMesh.gameObject.SetActive(false);
		beybeyText.gameObject.SetActive(false);
		bonusEffect.gameObject.SetActive(false);

		Resume();
	}
}
