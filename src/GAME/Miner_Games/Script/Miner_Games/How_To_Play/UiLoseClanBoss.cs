/*
 * Results screen for a lost clan-boss fight. On Start it shows the summed damage and the time
 * bonus, reveals the panel after 0.4 seconds, and sends the controller's per-source damage array
 * to the clan-boss damage request; Home re-enters the clan boss through InitClanBoss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiLoseClanBoss : MonoBehaviour {
    public Text txtTime, txtTotalDame;
    public GameObject Ui;
    public Button Home;
    public TimeController time;

    void Awake()
    {
        Home.onClick.AddListener(() =>
        {
            ClickHome();
        });
    }

   
    void Start()
    {
        ShowTotalDame();
        ShowTotalTime();
        StartCoroutine(WaitShowUi());
        // Sends the raw per-source array rather than the summed total shown on screen.
        DungRequestBehaviour.mDameClanBosss.Request( GameManager.Instance.clanBossController.Multi_GetDamageTaken());

    }
    
    public void CheckShowAdClickHome()
    {
        AdShowAction nextAdShowAction = TSingleton<AdmobManager>.Instance.handler.GetNextAdShowAction();
        if (nextAdShowAction == AdShowAction.AdmobShow)
        {
            Singleton<DungRequestBehaviour>.Instance.InitClanBoss();
        }
        else
        {
                Singleton<DungRequestBehaviour>.Instance.InitClanBoss();
        }
    }


    void ShowTotalDame()
    {
        txtTotalDame.text = Singleton<DungRequestBehaviour>.Instance.SumLongArray(GameManager.Instance.clanBossController.Multi_GetDamageTaken()).ToString("N0");
       
      
    }

    void ShowTotalTime()
    {
        txtTime.text = time.timebonus.ToString();

    }

    private IEnumerator WaitShowUi()
    {
        yield return new WaitForSeconds(0.4f);
        Ui.SetActive(true);
    }

    /// <summary>
    /// CheckShowAdClickHome calls InitClanBoss whichever ad action comes next, and this method then
    /// calls InitClanBoss again.
    /// </summary>
    void ClickHome()
    {
        CheckShowAdClickHome();
        Singleton<DungRequestBehaviour>.Instance.InitClanBoss();

    }
}
