/*
 * Breaks a meteorite boss apart as it loses health. A coroutine wakes once per second and compares
 * the Enemy's hp with fractions of its max. When the next mark is crossed it hides the next piece,
 * spawns a death effect and raises the bullet count of all three circle shots; the third break
 * also turns on gun2. Each pass removes at most one piece and relaunches itself while pieces
 * remain, so the branches are met in order from six pieces down to one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniBossMeteorite : MonoBehaviour
{
    public GameObject[] pieceMeteorite;
    public UbhCircleShot circle1, circle2, circle3;
    public GameObject gun2;
    public Enemy enemy;
    private float hpCheck;
    private int totalPiece;
    private WaitForSeconds waitCheck;
    private Coroutine corCheckState;

    private Transform mTrans;
    // Start is called before the first frame update
    void Start()
    {
        mTrans = gameObject.transform;
        totalPiece = pieceMeteorite.Length;
        // Health per piece: with maxHp 600 and six pieces this is 100, so pieces fall at hp 500,
        // then below 400, 300, 200 and 100, and the last at 0.
        hpCheck = enemy.maxHp / totalPiece;
        waitCheck = new WaitForSeconds(1f);
        corCheckState = StartCoroutine(CheckState());
    }
    IEnumerator CheckState()
    {
        yield return waitCheck;
        // Only this first mark uses <=; the others need hp strictly below it. Matching totalPiece
        // as well keeps a piece from being removed twice.
        if (enemy.hp <= hpCheck * 5 && totalPiece == 6)
        {
            BulletController.SpawnImpact("EffDie", mTrans.position, Quaternion.identity, ImpactType.BulletImpact);
            pieceMeteorite[0].SetActive(false);
            totalPiece--;
            circle1._BulletNum = 6;
            circle2._BulletNum = 6;
            circle3._BulletNum = 6;
        }
        else if (enemy.hp < hpCheck * 4 && totalPiece == 5)
        {
            BulletController.SpawnImpact("EffDie", mTrans.position, Quaternion.identity, ImpactType.BulletImpact);
            pieceMeteorite[1].SetActive(false);
            totalPiece--;
            circle1._BulletNum = 7;
            circle2._BulletNum = 7;
            circle3._BulletNum = 7;
        }
        else if (enemy.hp < hpCheck * 3 && totalPiece == 4)
        {
            BulletController.SpawnImpact("EffDie", mTrans.position, Quaternion.identity, ImpactType.BulletImpact);
            pieceMeteorite[2].SetActive(false);
            totalPiece--;
            circle1._BulletNum = 8;
            circle2._BulletNum = 8;
            circle3._BulletNum = 8;
            gun2.SetActive(true);
        }
        else if (enemy.hp < hpCheck * 2 && totalPiece == 3)
        {
            BulletController.SpawnImpact("EffDie", mTrans.position, Quaternion.identity, ImpactType.BulletImpact);
            pieceMeteorite[3].SetActive(false);
            totalPiece--;
            circle1._BulletNum = 9;
            circle2._BulletNum = 9;
            circle3._BulletNum = 9;
        }
        else if (enemy.hp < hpCheck && totalPiece == 2)
        {
            BulletController.SpawnImpact("EffDie", mTrans.position, Quaternion.identity, ImpactType.BulletImpact);
            pieceMeteorite[4].SetActive(false);
            totalPiece--;
            circle1._BulletNum = 10;
            circle2._BulletNum = 10;
            circle3._BulletNum = 10;
        }
        else if (enemy.hp <= 0 && totalPiece == 1)
        {
            // The final piece goes without an impact effect.
            pieceMeteorite[5].SetActive(false);
            totalPiece--;
        }
        // If hp drops past several marks at once, the pieces still come off one per pass, one
        // second apart.
        if(totalPiece > 0)
        {
            corCheckState = StartCoroutine(CheckState());
        }
    }


}
