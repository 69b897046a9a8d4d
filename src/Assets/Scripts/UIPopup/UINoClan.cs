/*
 * Drives the no-clan screen. The help button opens the clan video URL from GAMESTATE. ClickHelp
 * shows the help animation for 24 seconds, with isShowHelp blocking a second start while it plays.
 */
using Clan;
using UnityEngine;
using UnityEngine.UI;

public class UINoClan : MonoBehaviour
{
    public static UINoClan instance;

    public Button btnCreate;
    public Button btnJoin;
    public Button btnHelp;

    public Animator animHelp;
    public bool isShowHelp = false;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        btnHelp.onClick.AddListener(ClickHlepNew);
    }

    /// <summary>
    /// After 24 seconds it clears the flag and resets the animator, so ClickHelp can start the
    /// animation again.
    /// </summary>
    private System.Collections.IEnumerator WaitStopHelp()
    {
        yield return new WaitForSeconds(24);
        isShowHelp = false;
        animHelp.SetBool("isShow", false);
    }

    public void ClickHelp()
    {
        Debug.Log("Help");
        if (!isShowHelp)
        {
            animHelp.SetBool("isShow", true);
            StartCoroutine(WaitStopHelp());
            isShowHelp = true;
        }
    }

    void ClickHlepNew()
    {
        Application.OpenURL(GAMESTATE.videoClan);
    }
}
