/*
 * Runs the in-game bomb and shield booster buttons and their effects. ShowItem reveals and lays
 * out whichever boosters ItemManager marks as available, and HiddenItem hides both. A bomb click
 * plays effects, spawns 30 delayed explosions, damages every Enemy and Stone found in the scene,
 * and hides the buttons; EndBoom then restores them two seconds later. A shield click activates
 * the shield object, and StartInvi turns it off after its duration. ItemManager.isInvi is shared
 * state: while it is set, ShowItem does nothing, and checkShow decides whether a finishing effect
 * sets Time.timeScale to the slow-motion rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ItemInGamePlay : Singleton<ItemInGamePlay>
{
    public GameObject objBoom;
    public Image imgBomb;
    public Sprite[] sprBomb;
    public GameObject objInvisiable;
    public GameObject objShied;
    bool checkClick = false;
    /// <summary>
    /// True after ShowItem and false after HiddenItem; EndBoom and StartInvi read it to decide
    /// whether to apply ItemManager.rate_Slow_Motion when they finish.
    /// </summary>
    bool checkShow = false;
    private void Start()
    {
        ShowItem();
        
    }
    public void BoomClick() 
    {
        
        Debug.Log("Bomb");
        DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 28);
        PlayerController.Instance.psEBomb.Stop(true);
        // Clearing the flag before EndBoom calls ShowItem keeps the bomb button from coming back
        // once it has been used.
        ItemManager.activeBoom = false;
        AchivermentManager.coutBoosterUse++;
        AchivermentManager.Instance.UpdateData();
        // While set, ShowItem returns early, so the buttons stay hidden for the whole blast.
        ItemManager.isInvi = true;
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_BOMB);
        UIGameplay.instance.mCamera.ShakeCamera();
        UIRewardAll.instance.Vibrate(1);
        // Each of the 30 explosions waits its own random 0 to 1.5 s, which spreads them over the
        // blast.
        for (int i = 0; i < 30; i++)
        {
            StartCoroutine(CreateBoom(Random.Range(0,1.5f)));
        }
        // The scene is searched once at click time, so objects that appear after this point are
        // not damaged.
        Enemy[] lstEnemy = FindObjectsOfType<Enemy>();
        Stone[] lstStone = FindObjectsOfType<Stone>();
        for (int i = 0; i < lstEnemy.Length; i++)
        {
            StartCoroutine(DestroyEnemy(Random.Range(0f, 1f), lstEnemy[i]));
        }
        for (int i = 0; i < lstStone.Length; i++)
        {
            StartCoroutine(DestroyStone(Random.Range(0f, 1f), lstStone[i]));
        }
        // HiddenItem clears checkShow, and the next line sets it back to true so that EndBoom
        // still applies the slow-motion rate.
        HiddenItem();
        checkShow = true;
        StartCoroutine(EndBoom());
    }
      
    IEnumerator DestroyEnemy(float delayTime, Enemy ene)
    {
        yield return new WaitForSeconds(delayTime);
        // For example, with 3 cards owned the percent becomes 5 + (1 + 3) = 9; with none it stays
        // 5.
        float bossDamagePercent = 5;
        int cardOwned = DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0);
        if (cardOwned != 0)
        {
            bossDamagePercent += (1 + cardOwned);
        }
        ene.TakeDamageByLazer(1000, bossDamagePercent);
    }
    IEnumerator DestroyStone(float delayTime, Stone ene)
    {
        yield return new WaitForSeconds(delayTime);
        ene.TakeDamageByLaser(1000);
    }
    IEnumerator CreateBoom(float delayTime)
    {
        yield return new WaitForSeconds(delayTime); 
        // Explosions land at random points with x in [-3.4, 3.4] and y in [-4, 6].
        PoolUtils.Spawn("Explosion", new Vector3(Random.Range(-3.4f,3.4f), Random.Range(-4f, 6f), 0), Quaternion.identity);
    }
    
    IEnumerator EndBoom()
    {
        yield return new WaitForSeconds(2);
        if (checkShow)
        {
            Time.timeScale = ItemManager.rate_Slow_Motion;
        }
        ItemManager.isInvi = false;
        ShowItem();
    }
    public void InviClick() 
    {
        Debug.Log("Shield");
        DailyQuestManager.UpdateData(1, TypeDailyQuest.OTHER, 28);
        ItemManager.activeInvi = false;
        AchivermentManager.coutBoosterUse++;
        AchivermentManager.Instance.UpdateData();
        objShied.SetActive(true);
        ItemManager.isInvi = true;
        StartCoroutine(StartInvi());
    }
    public void ShowItem()
    {
        // The flag is set before the early returns, so it is true even when nothing is shown.
        checkShow = true;
        if (ItemManager.isInvi)
        {
            return;
        }
        // The buttons are shown only while the time scale is anything other than exactly 1.
        if (Time.timeScale == 1)
        {
            return;
        }
        int num = 0;
        if (ItemManager.activeBoom)
        {
            objBoom.SetActive(true);
            imgBomb.sprite = sprBomb[ItemManager.typeActiveBomb];
            num++;
        }
        if (ItemManager.activeInvi)
        {
            objInvisiable.SetActive(true);
            num++;
        }
        if (num == 0)
        {
            return;
        }
        // With one booster, both buttons take the centre slot; only the active one is visible.
        if (num == 1)
        {
            objBoom.transform.localPosition = new Vector3(0, 150, 0);
            objInvisiable.transform.localPosition = new Vector3(0, 150, 0);
        }
        else
        {
            objBoom.transform.localPosition = new Vector3(-150, 150, 0);
            objInvisiable.transform.localPosition = new Vector3(150, 150, 0);
            // Near the left edge (parent x <= -2.1), the bomb moves to the centre, and near the
            // right edge (x >= 2.1), the shield does. For example, parent x = 2.5 gives bomb
            // (-150, 150) and shield (0, 150).
            if (transform.parent.position.x <= -2.1f)
            {
                objBoom.transform.localPosition = new Vector3(0, 150, 0);
            }
            if (transform.parent.position.x >= 2.1f)
            {
                objInvisiable.transform.localPosition = new Vector3(0, 150, 0);
            }
        }

    }
    public void HiddenItem() 
    {
        checkShow = false;
        objBoom.SetActive(false);
        objInvisiable.SetActive(false);
    }
    IEnumerator StartInvi()
    {
        
        // Base 10 s plus 2 s per card; for example, 3 cards give 16 s.
        float invisibleTime = 10;
        int cardOwned = DecodeData.Get(GAMESTATE.CARD_SHEILD_TIME, 0);
        if (cardOwned != 0)
        {
            invisibleTime = invisibleTime + (cardOwned * 2);
            // The child countdown receives the longer time only when cards are owned; otherwise
            // its own value is left unchanged.
            DownTimeShield downShield = gameObject.GetComponentInChildren<DownTimeShield>();

            if(downShield != null)
            {
                downShield.timeShield = invisibleTime;
            }
        }
        yield return new WaitForSeconds(invisibleTime);
        ItemManager.isInvi = false;
        objShied.SetActive(false);
        if (checkShow)
        {
            Time.timeScale = ItemManager.rate_Slow_Motion;
            
        }
        
    }
    private void OnDisable()
    {
        // Clears the flag so that a disabled object cannot leave ShowItem blocked.
        if (ItemManager.isInvi)
        {
            ItemManager.isInvi = false;
        }
    }

}
