/*
 * Starts loading one scene asynchronously when this loading screen starts, and shows the progress
 * in the Image on the same object. The flags are tested in a fixed order and the first true one
 * wins, so with none set the "Level" scene loads. Each branch also sets GAMESTATE.isPvP for its
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LoadingController : MonoBehaviour
{
    private AsyncOperation checkLoad;
    private Image imageUi;

    /// <summary>
    /// Set in the inspector; Start tests them in its own order, not this one, with fourPlayerTeam
    /// coming after isClan.
    /// </summary>
    public bool endless, boss, multi, fourPlayer, fourPlayerTeam, tournament, isEvent, isArena, isClan,isPvPClan,clanTour;
    // Start is called before the first frame update
    void Start()
    {
        imageUi = this.GetComponent<Image>();
        if (endless)
        {
            checkLoad = SceneManager.LoadSceneAsync("EndLess");
            GAMESTATE.isPvP = false;
        }
        else if(boss)
        {
            checkLoad = SceneManager.LoadSceneAsync("BossCampaign");
            GAMESTATE.isPvP = false;
        }
        else if(multi)
        {
            checkLoad = SceneManager.LoadSceneAsync("MultiPlayerGame");
            GAMESTATE.isPvP = true;
        }else if (fourPlayer)
        {
            checkLoad = SceneManager.LoadSceneAsync("4PlayerGame");
            GAMESTATE.isPvP = true;
        }else if (tournament)
        {
            checkLoad = SceneManager.LoadSceneAsync("GameTournament");
            GAMESTATE.isPvP = false;
        }
        else if (isEvent)
        {
            checkLoad = SceneManager.LoadSceneAsync("LevelEvent");
            GAMESTATE.isPvP = false;
        }else if (isArena)
        {
            checkLoad = SceneManager.LoadSceneAsync("ArenaHome");
            GAMESTATE.isPvP = true;
        }else if(isClan)
        {
            checkLoad = SceneManager.LoadSceneAsync("ClanHome");
            GAMESTATE.isPvP = false;
        }
        else if (fourPlayerTeam)
        {
            checkLoad = SceneManager.LoadSceneAsync("4PlayerTeamGame");
            GAMESTATE.isPvP = true;
        }else if (isPvPClan)
        {
            checkLoad = SceneManager.LoadSceneAsync("ClanMultiPlayerGame");
            GAMESTATE.isPvP = true;
        }
        else if (clanTour)
        {
            checkLoad = SceneManager.LoadSceneAsync("MultiClanTour");
            GAMESTATE.isPvP = true;
        }
        else
        {
            checkLoad = SceneManager.LoadSceneAsync("Level");
            GAMESTATE.isPvP = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The fill follows progress while loading runs and is forced to 1 once isDone, since
        // Unity's progress stops short of 1 before scene activation.
        if(!checkLoad.isDone)
        {
            imageUi.fillAmount = checkLoad.progress;
        }else
        {
            imageUi.fillAmount = 1;
        }
    }
}
