/*
 * Runs ship 10's ball skill. Five balls are shown, and once isRelife is set, each timeSkill tick
 * fires the first active ball as a skill bullet and hides it. After the last ball, DisableSkill
 * shows all five again, waits timeSkill and ReStartSkill resumes firing. ChangeLife switches to
 * the revived state, with 4 second ticks, the second sprite set, a morph animation and a brief
 * no-attack window. Coroutines stop on disable, so OnEnable restarts the cycle from the reset
 * step.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Ship10Controller : MonoBehaviour
{
    public Sprite[] ballSprites1;

    public Sprite[] ballSprites2;

    public GameObject skillShip10;

    public GameObject[] ballShip10;

    public Animator animShip10;

    public GameObject fxRelife;

    private Animator animSkill10;

    public Transform posStartLeft;

    public Transform posEndLeft;

    public Transform posStartRight;

    public Transform posEndRight;

    public bool isRelife;

    /// <summary>
    /// Indexed by PlayerController.levelBull, so that level must stay within 0 to 13.
    /// </summary>
    private float[] dmgSkill = new float[14]
    {
        10f,
        15f,
        20f,
        25f,
        30f,
        35f,
        40f,
        45f,
        50f,
        55f,
        60f,
        65f,
        70f,
        80f
    };

    public float[] dmgBall = new float[14]
    {
        10f,
        15f,
        20f,
        25f,
        30f,
        35f,
        40f,
        45f,
        50f,
        55f,
        60f,
        65f,
        70f,
        75f
    };

    private WaitForSeconds timeSkill;

    private Transform mTransform;

    private WaitForSeconds timeFxBullet;

    public bool isAllowAttack = true;

    public int countBall = 5;

    private void Awake()
    {
        mTransform = base.gameObject.transform;
        animSkill10 = skillShip10.GetComponent<Animator>();
        // ChangeLife later replaces timeSkill with a 4 second wait. That also shortens the reset
        // delay and the tail of ShowFxRelife.
        timeSkill = new WaitForSeconds(5f);
        timeFxBullet = new WaitForSeconds(0.2f);
        GameObject[] array = ballShip10;
        foreach (GameObject gameObject in array)
        {
            gameObject.GetComponent<Image>().sprite = ballSprites1[ItemManager.indexSkinSpaceship10];
        }
    }

    private void OnEnable()
    {
        animSkill10.Play("SkillGun10Start");
        isAllowAttack = true;
        StartCoroutine(WaitReActiveSkill());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator WaitAttackSkill()
    {
        yield return timeSkill;
        // Before revival, a tick fires nothing and countBall stays above zero, so the loop keeps
        // polling every timeSkill.
        if (isRelife)
        {
            GameObject[] array = ballShip10;
            foreach (GameObject gameObject in array)
            {
                if (gameObject.activeInHierarchy)
                {
                    FireSkill(gameObject.transform.position, dmgSkill[PlayerController.Instance.levelBull]);
                    gameObject.SetActive(value: false);
                    countBall--;
                    break;
                }
            }
        }
        if (countBall > 0)
        {
            StartCoroutine(WaitAttackSkill());
        }
        else
        {
            StartCoroutine(WaitReActiveSkill());
        }
    }

    private IEnumerator WaitReActiveSkill()
    {
        // The skill object is switched off here, but all five balls are reactivated and countBall
        // is reset before the wait.
        DisableSkill();
        yield return timeSkill;
        ReStartSkill();
    }

    public void CheckBallState()
    {
        if (countBall <= 0)
        {
            skillShip10.SetActive(value: false);
        }
    }

    public void DisableSkill()
    {
        skillShip10.SetActive(value: false);
        // Indexes 0 to 4 directly, so ballShip10 needs at least five elements.
        for (int i = 0; i < 5; i++)
        {
            ballShip10[i].SetActive(value: true);
        }
        countBall = 5;
    }

    public void ChangeLife()
    {
        // Stops whatever attack or reset loop is running, so only the loop started by ReStartSkill
        // below stays active.
        StopAllCoroutines();
        timeSkill = new WaitForSeconds(4f);
        if (!isRelife)
        {
            isRelife = true;
        }
        for (int i = 0; i < 5; i++)
        {
            ballShip10[i].GetComponent<Image>().sprite = ballSprites2[ItemManager.indexSkinSpaceship10];
        }
        StartCoroutine(ShowFxRelife());
        animShip10.Play("Morph");
        ReStartSkill();
    }

    public void StopSkill()
    {
        StopAllCoroutines();
    }

    public void ReStartSkill()
    {
        skillShip10.SetActive(value: true);
        StartCoroutine(WaitAttackSkill());
    }

    private IEnumerator ShowFxRelife()
    {
        // Attacks are blocked for the first 1.5 seconds. The effect then stays for one more
        // timeSkill, which is 4 seconds after revival.
        isAllowAttack = false;
        fxRelife.SetActive(value: true);
        StartCoroutine(PlaySoundRelife());
        yield return new WaitForSeconds(1.5f);
        isAllowAttack = true;
        yield return timeSkill;
        fxRelife.SetActive(value: false);
    }

    private IEnumerator PlaySoundRelife()
    {
        Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_BOMB);
        yield return new WaitForSeconds(0.35f);
        Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_TRANSFORM10);
    }

    private void FireSkill(Vector3 posFire, float dmg)
    {
        int num = DecodeData.Get(GAMESTATE.POWER_UP_SHIP + 10);
        BulletController bulletController = PoolUtils.Spawn<BulletController>("BullPlayer_skill10", posFire, Quaternion.Euler(Vector3.zero));
        float dmg2 = dmg;
        // Each power-up level adds 9 percent. For example, dmg 20 with num 5 gives 20 + 5 * 9 * 20
        // / 100 = 29.
        dmg2 += (float)num * 9f * dmg / 100f;
        bulletController.setBull(92 + ItemManager.indexSkinSpaceship10, 14, dmg2, 17f, null, 56, 0, 0f, 0f, 0f, -3);
    }
}
