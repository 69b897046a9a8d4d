/*
 * Controls startup. It caps the frame rate at 60 and waits until the localization manager reports
 * ready. It then enables the game's manager components and loads either the tutorial level or the
 * home scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Localization
{
    public class StartupLanguageLoader : MonoBehaviour
    {
        public FBManager FBManager;
        public WeekyQuestManager weekyQuestManager;
        public TimeEvent timeEvent;
        public LoadLevelDesign loadLevelDesign;
        public LoadDataJson loadDataJson;
        public FirebaseManager FirebaseManager;
        public AchivermentManager achivermentManager;
        public ItemManager itemManager;
        public DailyQuestManager dailyQuestManager;
        public Rentmanager rentManager;
        public const float maxDelayTimeBeforeLoad = 3.0f;
        public string firstScenceName;

        private void Awake()
        {
            Application.targetFrameRate = 60;
            new SwipPrefShip().CheckSwipShip();
        }

        IEnumerator Start ()
        {
            // Polls once per frame, so the scene change waits for as long as localization takes.
            while(!TSingleton<LocalizationManager>.Instance.GetIsReady())
            {
                yield return new WaitForEndOfFrame();
            }
            LoadNextScene();
        }

        void LoadNextScene()
        {
            // Before the scene change, it starts the internet time request and records whether the
            // tutorial is pending. It then enables each manager. Every referenced field must be
            // assigned, or a NullReferenceException stops the load here.
            AsynDateTime.Instance.AsynInternetTime();
            // check tutorial
            TSingleton<GameContext>.Instance.isTutorial = Player.IsFirstToutorial();
            //load item manager
            achivermentManager.enabled = true;
            FirebaseManager.enabled = true;
            itemManager.enabled = true;
            dailyQuestManager.enabled = true;
            loadDataJson.enabled = true;
            loadLevelDesign.enabled = true;
            timeEvent.enabled = true;
            weekyQuestManager.enabled = true;
            rentManager.gameObject.SetActive(true);
            FBManager.gameObject.SetActive(true);
            // A first-time player goes to Level and everyone else to Home. LoadScene completes on
            // the next frame, so the analytics call below still runs.
            if (TSingleton<GameContext>.Instance.isTutorial)
            {
                SceneManager.LoadScene("Level");
            }
            else
            {
                SceneManager.LoadScene("Home");
            }
            Singleton<AnalysticManager>.Instance.SetGameStateProperties(GameState.playgame);
        }
    } // class StartupLanguageLoader
} // namespace Localization
