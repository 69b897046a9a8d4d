/*
 * Runs a mini boss that counts itself in SpawnEnemy.count while alive and scales its hp by
 * campaign difficulty. It waits delaySpawn, glides to posStart, then attacks forever, alternating
 * between two shot controllers with the attack animation raised for each volley.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MiniBossShit : MonoBehaviour
{
    public Transform posStart;
    public float delaySpawn;
    public float delayAttack;
    public UbhShotCtrl gun1, gun2;
    public Animator animBoss;
    private int stepAttack = 1;
    private WaitForSeconds waitAttack;
    private WaitForSeconds waitReAttack;
    private WaitForSeconds waitCooldown;

    private Transform mTrans;
    private Enemy enemy;
    // Start is called before the first frame update
    void Start()
    {
        SpawnEnemy.count++;
        mTrans = GetComponent<Transform>();
        waitAttack = new WaitForSeconds(delayAttack);
        waitReAttack = new WaitForSeconds(1.2f);
        waitCooldown = new WaitForSeconds(0.5f);
        enemy = GetComponent<Enemy>();
        if (GameManager.Instance != null)
        {
            // Adds 25% per difficulty level: hp 100 at level 2 becomes 150.
            enemy.hp += 0.25f * GameManager.difficultLevelCampaign * enemy.hp;
        }
        StartCoroutine(WaitSpawn());
    }

    IEnumerator WaitSpawn()
    {
        yield return new WaitForSeconds(delaySpawn);
        // The move is not awaited, so the attack timer runs during the 1.5 s glide.
        mTrans.DOMove(posStart.position, 1.5f);
        StartCoroutine(WaitAttack());
    }

    void OnDestroy()
    {
        SpawnEnemy.count--;
    }
    IEnumerator WaitAttack()
    {
        yield return waitAttack;
        animBoss.SetBool("isAttack", true);
        yield return waitReAttack;
        // stepAttack starts at 1, so gun2 fires first, then gun1, and so on in turn.
        if (stepAttack == 1)
        {
            gun2.StartShotRoutine();
            stepAttack = 2;
        }
        else
        {
            gun1.StartShotRoutine();
            stepAttack = 1;
        }
        yield return waitCooldown;
        animBoss.SetBool("isAttack", false);
        StartCoroutine(WaitAttack());
    }
}
