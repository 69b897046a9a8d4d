/*
 * Controls a pair of twin enemies joined by a thunder line. After delaySpawn it shows the line,
 * drops the group to height posStart and spreads the twins to x -3 and 3. Meanwhile an attack loop
 * slides both to a random x and fires each one's lightning beam as it arrives. It hides the beams
 * two seconds after the slide began and sends the twins back out. Update watches for the first
 * twin to die, shuts down beams, coroutines and tweens once, and destroys the group when both are
 * gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MiniBossTwin : MonoBehaviour
{
    public GameObject lineThunder;
    public LineRenderer lineAttack1;
    public ThunderEffect thunderAttack1;
    public LineRenderer lineAttack2;
    public ThunderEffect thunderAttack2;
    public Transform groupTrans;
    public Transform enemy1, enemy2;
    public float delaySpawn;
    public float timeDelayAttack;
    public float posStart;
    private Vector3 savePos;
    private int stepMove;
    private WaitForSeconds waitAttack;
    private WaitForSeconds waitHideAttack;
    private float randomX;
    private bool isCheck;
    private Enemy enemyObj1, enemyObj2;
    void Start()
    {
        savePos = groupTrans.localPosition;
        waitAttack = new WaitForSeconds(timeDelayAttack);
        waitHideAttack = new WaitForSeconds(2f);
        enemyObj1 = enemy1.GetComponent<Enemy>();
        enemyObj2 = enemy2.GetComponent<Enemy>();
        if (GameManager.Instance != null)
        {
            enemyObj1.hp += 0.25f * GameManager.difficultLevelCampaign * enemyObj1.hp;
            // The second twin copies the first's scaled hp, so both start equal, e.g. 150 each at
            // level 2 from 100.
            enemyObj2.hp = enemyObj1.hp;
        }
        StartCoroutine(WaitSpawn());
    }

    IEnumerator WaitSpawn()
    {
        yield return new WaitForSeconds(delaySpawn);
        lineThunder.SetActive(true);
        groupTrans.DOMoveY(posStart, 2f).OnComplete(() => {
            enemy1.DOMoveX(-3f, 1f);
            enemy2.DOMoveX(3f, 1f);
            stepMove = 1;
        });
        // Started at once, so its first wait overlaps the 2 s drop instead of following it.
        StartCoroutine(MoveAttack());
    }
    IEnumerator MoveAttack()
    {
        // Chosen before the wait. enemy2 is placed 0.65 from enemy1 toward the centre, e.g. 2
        // gives 1.35 and -2 gives -1.35.
        randomX = Random.Range(-3f, 3f);

        yield return waitAttack;
       
        enemy1.DOMoveX(randomX, 1f).OnComplete(() => {
            thunderAttack1.gameObject.SetActive(true);
            lineAttack1.positionCount = 2;
            thunderAttack1.Setup(thunderAttack1.m_StartObject.transform.position, thunderAttack1.m_EndObject.transform.position);
            SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_TWIN_LASER);
        });
        if (randomX >=0)
        {
            enemy2.DOMoveX(randomX- 0.65f,1f).OnComplete(()=>{
                thunderAttack2.gameObject.SetActive(true);
                lineAttack2.positionCount = 2;
                thunderAttack2.Setup(thunderAttack2.m_StartObject.transform.position, thunderAttack2.m_EndObject.transform.position);
                 SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_TWIN_LASER);
        });
        }
        else 
        {
            enemy2.DOMoveX(randomX + 0.65f,1f).OnComplete(()=>{
                thunderAttack2.gameObject.SetActive(true);
                lineAttack2.positionCount = 2;
                thunderAttack2.Setup(thunderAttack2.m_StartObject.transform.position, thunderAttack2.m_EndObject.transform.position);
                 SoundManager.instance.PlaySoundFx(GAMESTATE.SOUND_TWIN_LASER);
        });
        }
       
        // Counted from when the 1 s slides began, so each beam stays visible for about one second.
        yield return waitHideAttack;
        thunderAttack1.gameObject.SetActive(false);
        lineAttack1.positionCount = 0;
        thunderAttack2.gameObject.SetActive(false);
        lineAttack2.positionCount = 0;
        enemy1.DOMoveX(-3f, 1f);
        enemy2.DOMoveX(3f, 1f);
        StartCoroutine(MoveAttack());
    }
    void Update()
    {
        if(!isCheck)
        {
            // Destroyed objects compare equal to null here, so this fires once either twin has
            // been destroyed.
            if(enemy1 == null || enemy2 == null)
            {
                if(lineThunder != null && lineThunder.activeInHierarchy)
                {
                    if(thunderAttack1 != null && thunderAttack1.gameObject.activeInHierarchy)
                    {
                        thunderAttack1.gameObject.SetActive(false);
                    }
                    if(thunderAttack2 != null && thunderAttack2.gameObject.activeInHierarchy)
                    {
                        thunderAttack2.gameObject.SetActive(false);
                    }
                    lineThunder.gameObject.SetActive(false);
                    StopAllCoroutines();
                    if(enemy1 != null) enemy1.DOKill();
                    if(enemy2 != null) enemy2.DOKill();
                    // Set only inside the lineThunder check, so the cleanup runs once, and only if
                    // the line was already shown.
                    isCheck = true;
                }
            }
        }
        if(enemy1 == null && enemy2 == null)
        {
            Destroy(gameObject);
        }
    }
}
