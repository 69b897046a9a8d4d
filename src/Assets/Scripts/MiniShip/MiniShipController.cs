/*
 * Runs one companion drone that flies beside the player, attacks on a timer and leaves when its
 * life runs out. OnEnable settles a power level from 0 to 10, and CheckState turns it into one of
 * five tiers and the firing values for the drone's type. Update then counts down life, steers the
 * drone toward a slot transform, adds up time and calls Shoot, which hands off to the type's fire
 * routine. Types 6 and 8 also start their own self-restarting coroutines from CheckState, and type
 * 5 re-aims its thunder lines every frame while its flags are set. Left and right slot use is
 * shared through GameManager.miniLeft and miniRight, which are cleared on expiry or disable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The drone's behaviour is chosen by typeMiniShip, 1 through 8; any other value sets no firing
/// values in CheckState and fires nothing in Fire.
/// </summary>
public class MiniShipController : MonoBehaviour
{
    public int typeMiniShip;
    /// <summary>
    /// levelPower indexes every 11-entry damage and speed table, so it must stay within 0..10; the
    /// Range attribute limits only the inspector, not values set in OnEnable.
    /// </summary>
    [Range(0,10)]
    public int levelPower;
    /// <summary>
    /// 1 means this drone holds the left slot (GameManager.miniLeft) and 2 the right (miniRight);
    /// any other value leaves the drone where it is in Update.
    /// </summary>
    public int posOrder;
    /// <summary>
    /// Remaining life in seconds; OnEnable resets it and Update lowers it by deltaTime until it
    /// reaches zero.
    /// </summary>
    public float timeLife;

    public Image imgTimeLife;

    /// <summary>
    /// Slot anchors; Update picks one from posOrder, the player's x position and whether the other
    /// slot is taken.
    /// </summary>
    public Transform targetLeft1;
    public Transform targetLeft2;
    public Transform targetRight1;
    public Transform targetRight2;
    private Transform mTrans;
    /// <summary>
    /// Layers hit by the target circle casts and the laser raycasts.
    /// </summary>
    public LayerMask maskCheck;
    public Transform playerTrans;

    [Header("Miniship 4")]
    public GameObject laserObj;
    public LineRenderer bulletLaser;
    /// <summary>
    /// Gap between laser damage ticks, set to 0.2 s in CheckState.
    /// </summary>
    private WaitForSeconds waitLaseFire;

    [Header("Miniship 5")]
    public GameObject thunderObjLeft;
    public GameObject thunderObjRight;
    public LineRenderer lrThunderLeft;
    public LineRenderer lrThunderRight;
    public ThunderEffect thunderBulletLeft;
    public ThunderEffect thunderBulletRight;
    /// <summary>
    /// True while a thunder bolt has a live target; Update moves the line's ends to it every frame.
    /// </summary>
    private bool isFireThunder1 = false;
    private bool isFireThunder2 = false;
    private GameObject targetEnemy,targetEnemy2;
    /// <summary>
    /// Sideways offset of 0.3 that separates the two bolt origins when two bolts fire.
    /// </summary>
    private Vector3 posThunder;



    [Header("Miniship 6")]
    private Vector3 posFireMini6;
    private WaitForSeconds waitFrost;
    /// <summary>
    /// Values for type 6's second weapon, the frost shot, which fires on its own loop.
    /// </summary>
    private float speedFrost, damageFrost, shotDelayFrost;

    [Header("Miniship 7")]
    public DroneWings droneWings;
    private float timeShield;
    /// <summary>
    /// Gap of 0.1 s between type 7's shots.
    /// </summary>
    private WaitForSeconds waitTurnFire;

    /// <summary>
    /// Scratch vectors shared by all fire routines; each routine sets them again before use.
    /// </summary>
    private Vector3 posFire, posFireSub;
    private float damage;
    private float speedFire;

    private float widthLaser = 0.2f;

    /// <summary>
    /// Seconds between attacks; Shoot compares it with sec, the time gathered since the last
    /// attack.
    /// </summary>
    private float shootDelay;
    private float sec = 0;

    /// <summary>
    /// Lerp factor per frame: the drone covers 15% of the remaining distance each frame, so the
    /// motion depends on frame rate.
    /// </summary>
    private float speedMove = 0.15f;
    /// <summary>
    /// Set once the exit on GameManager.State.Ready has started, so the hide coroutine is started
    /// only once.
    /// </summary>
    private bool isFly = false;

    /// <summary>
    /// Handle of the current FireMiniShip8 step, kept so Update can stop the beam loop on expiry.
    /// </summary>
    private Coroutine coroutineFire8;
    [Header("Miniship 8")]
    public LineRenderer laser81;
    public LineRenderer laser82;
    public GameObject laserFire;
    public GameObject trailFx;
    private Vector3 posActiveBomb;
    /// <summary>
    /// Guards the type 8 expiry path so the bomb flight starts once while Update keeps entering the
    /// expiry branch.
    /// </summary>
    private bool isFly8 = false;
    private float rotZ;
    /// <summary>
    /// Blast damage DestroyMiniship8 deals to every enemy, stone and (second argument) boss; scaled
    /// by level in CheckState.
    /// </summary>
    private float damageDestroyEnemy;
    private float damageDestroyStone;
    private float damageDestroyBoss;
    /// <summary>
    /// Type 8 pause between beams; waitFire is first a 2 s start delay, then the 1 s beam duration.
    /// </summary>
    private WaitForSeconds nextFire;
    private WaitForSeconds waitFire;



    /// <summary>
    /// Tier from levelPower that picks each routine's shot pattern.
    /// </summary>
    private State_Miniship stateMini;


    /// <summary>
    /// Local position taken on enable so the drone can be put back on expiry and disable.
    /// </summary>
    private Vector3 savePosition;
    /// <summary>
    /// Makes sure the exit sound plays once per life.
    /// </summary>
    private bool isSound;

    /// <summary>
    /// Full life length, kept as the divisor for the time bar fill.
    /// </summary>
    private float timeCurrent;


    //Mini_Ship Info
    float[] dmgBulletMini1 = { 2f, 2.5f, 3f, 3f, 3.5f, 3.5f, 4f, 4f, 4.5f, 4.5f, 5f };
    /// <summary>
    /// Each table has 11 entries, one per levelPower 0..10.
    /// </summary>
    float[] speedBulletMini1 = { 23f, 25f, 27f, 25f, 27f, 28f, 30f, 32f, 33f, 34f, 35f };

    float[] dmgBulletMini2 = { 1.2f, 1.6f, 2f, 2.5f, 3.5f, 4.5f, 5.5f, 6f, 7f, 7.5f, 8f };

    float[] dmgBulletMini3 = { 5f, 8f, 10f, 10f, 12f, 14f, 16f, 18f, 20f, 22f, 25f };
    float[] speedBulletMini3 = { 15f, 17f, 18f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f };

    float[] dmgBulletMini4 = { 1.3f, 2.6f, 3.3f, 6.5f, 10.5f, 13f, 17f, 21f, 25f, 29f, 34f };
    float[] dmgBulletMini5 = { 8.5f, 12f, 18f, 30f, 42f, 54f, 36f, 42f, 48f, 54f, 60f };

    float[] dmgBulletMini6 = { 2.76f, 3.6f, 6f, 8.4f, 9f, 9.6f, 10.2f, 10.8f, 12f, 13.2f, 14.4f };
    float[] dmgFrostMini6 = { 1.2f, 2.4f, 3.6f, 5.4f, 7.8f, 9f, 10.2f, 11.4f, 12.6f, 13.8f, 14.4f };//drone frost
    float[] dmgBulletMini7 = { 4.94f, 6.6f, 8.8f, 9.9f, 11f, 12.1f, 13.2f, 14.3f, 15.4f, 16.5f, 17.6f };
    float[] dmgBulletMini8 = { 4, 6, 8, 10, 12, 15, 18, 21, 24, 27, 30 };

    RaycastHit2D hit, hit2;

    /// <summary>
    /// Caches the transform, which every other method reads through mTrans.
    /// </summary>
    private void Awake()
    {
        mTrans = transform;
    }

    /// <summary>
    /// The power overrides run in order and the last one that applies wins: stored power, then 10
    /// on campaign level 0 (when not a special drone), then the saved special-drone power, then 10
    /// in full-skill PvP. CheckState must come last so it sees the final level.
    /// </summary>
    void OnEnable()
    {
        isSound = false;
        // CalculatorDroneTime also sets timeCurrent, which keeps the fill ratio in Update correct.
        timeLife = CalculatorDroneTime();
        isFly = false;
        savePosition = mTrans.localPosition;
        levelPower = ItemManager.Instance.GetPowerMiniShip(typeMiniShip);
        if (GameManager.levelScene == 0 && GameManager.Instance.isCampaign && ItemManager.isSpecialDrone == false)
        {
            levelPower = 10;
            // The bar is filled once here because Update does not refresh it in this mode.
            imgTimeLife.fillAmount = 1;
        }
        if (ItemManager.isSpecialDrone && Player.Instance.savePowerDrone != 0)
        {
            levelPower = Player.Instance.savePowerDrone;
        }
        isFly8 = false;
        if (ItemManager.isPvpFullSkill)
        {
            levelPower = 10;
        }

        if (typeMiniShip == 8)
        {
            // Type 8's beam starts hidden; FireMiniShip8 shows it only after the start delays.
            laserFire.SetActive(false);
        }

        CheckState();
    }

    /// <summary>
    /// Stopping all coroutines ends the type 6 frost loop, the type 8 beam loop and the type 4
    /// damage chain, none of which end by themselves.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
        mTrans.localPosition = savePosition;
        if (posOrder == 1)
        {
            GameManager.Instance.miniLeft = 0;
        }
        else if (posOrder == 2)
        {
            GameManager.Instance.miniRight = 0;
        }
        posOrder = 0;

        // replaceTurn is reset only when neither slot is held.
        if (GameManager.Instance.miniLeft == 0 && GameManager.Instance.miniRight == 0) //Cho đổi lượt kỹ năng
        {
            GameManager.Instance.replaceTurn = 0;
        }
    }

    /// <summary>
    /// Each card level adds 2 s to the base life; for example timeSkill 3 gives
    /// SyncDataUtil.LIFE_TIME_MINI + 6. Full-skill PvP drops the card bonus.
    /// </summary>
    public float CalculatorDroneTime()//tinh drone life time
    {
        float time = 0;
        int timeSkill = DecodeData.Get(GAMESTATE.CARD_DRONE_TIME, 0);
        if (ItemManager.isPvpFullSkill)
        {
            timeSkill = 0;
        }
        time = SyncDataUtil.LIFE_TIME_MINI + 2 * (timeSkill);

        timeCurrent = time;
        return time;
    }

    /// <summary>
    /// Tiers: 0–2 STATE1, 3–4 STATE2, 5–6 STATE3, 7–8 STATE4, 9–10 STATE5.
    /// </summary>
    public void CheckState()
    {
        Debug.Log("CheckState");
        #region Check state
        if (levelPower <= 2)
        {
            stateMini = State_Miniship.STATE1;
        }
        else if (levelPower > 2 && levelPower <= 4)
        {
            stateMini = State_Miniship.STATE2;
        }
        else if (levelPower > 4 && levelPower <= 6)
        {
            stateMini = State_Miniship.STATE3;
        }
        else if (levelPower > 6 && levelPower <= 8)
        {
            stateMini = State_Miniship.STATE4;
        }
        else if (levelPower > 8)
        {
            stateMini = State_Miniship.STATE5;
        }
        #endregion

        switch (typeMiniShip)
        {
            case 1:
                // Type 1 delay: level 6 gives 0.8 − 0.2 = 0.6 s; level 10 gives about 0.467 s.
                // waitFire is the 0.01 s gap between volleys.
                shootDelay = 0.8f - (float)levelPower / 30f;
                speedFire = speedBulletMini1[levelPower];
                damage = dmgBulletMini1[levelPower];
                waitFire = new WaitForSeconds(0.01f);
                break;
            case 2:
                // Type 2 delay: level 10 gives 1.3 − 0.5 = 0.8 s. Its bullet speed comes from the
                // type 1 speed table.
                shootDelay = 1.3f - (float)levelPower / 20f;
                speedFire = speedBulletMini1[levelPower];
                damage = dmgBulletMini2[levelPower];
                waitFire = new WaitForSeconds(0.1f);
                break;
            case 3:
                // Type 3 delay: level 0 gives 2.5 s, level 10 gives 2.0 s; waitFire spaces the
                // rockets 0.1 s apart.
                shootDelay = 2.5f - (float)levelPower / 20f;
                speedFire = speedBulletMini3[levelPower];
                damage = dmgBulletMini3[levelPower];
                waitFire = new WaitForSeconds(0.1f);
                break;
            case 4:
                // This 1 s delay applies only to the first laser; FireMiniShip4 replaces it with 5
                // − level/10. waitFire here is how long the beam stays on.
                shootDelay = 1f;
                damage = dmgBulletMini4[levelPower];
                // Level 10 gives 0.2 + 0.3 = 0.5; FireLazeMini4 also uses this width to place its
                // two edge rays.
                widthLaser = 0.2f + 0.03f * levelPower;
                waitFire = new WaitForSeconds(2.5f);
                bulletLaser.startWidth = widthLaser; bulletLaser.endWidth = widthLaser;
                waitLaseFire = new WaitForSeconds(0.2f);
                break;
            case 5:
                // Type 5 delay: level 10 gives 2 − 0.5 = 1.5 s; waitFire is how long each bolt
                // shows. Line width is 0.3 + level/20, so 0.8 at level 10.
                shootDelay = 2f - (float)levelPower / 20f;
                damage = dmgBulletMini5[levelPower];
                waitFire = new WaitForSeconds(0.3f);
                posThunder.Set(0.3f, 0, 0);
                lrThunderLeft.widthMultiplier = 0.3f + (float)levelPower / 20f;
                lrThunderRight.widthMultiplier = 0.3f + (float)levelPower / 20f;
                break;
            case 6:
                // Type 6 shot delay is 1.5 s at level 10; frost delay is 2 − 0.1 × level, so 1.0 s
                // at level 10. The frost loop starts here, apart from Shoot, and does not check
                // GameManager.state.
                shootDelay = 2f - (float)levelPower * 0.05f;
                damage = dmgBulletMini6[levelPower];
                damageFrost = dmgFrostMini6[levelPower];
                speedFire = 15f + (float)levelPower * 0.5f;
                speedFrost = 16f + (float)levelPower * 0.6f;
                waitFire = new WaitForSeconds(0.1f);
                shotDelayFrost = 2f - levelPower * 0.1f;
                waitFrost = new WaitForSeconds(shotDelayFrost);
                StartCoroutine(FireFrostMini6());
                break;
            case 7:
                // Type 7 delay falls from 2 s at level 0 to 1 s at level 10.
                shootDelay = 2f - levelPower * 0.1f;
                speedFire = 15f + (float)levelPower * 0.5f;
                damage = dmgBulletMini7[levelPower];
                waitTurnFire = new WaitForSeconds(0.1f);
                // && binds tighter than ||, so wings show on campaign level 0 or for any special
                // drone.
                if (GameManager.levelScene == 0 && GameManager.Instance.isCampaign || ItemManager.isSpecialDrone)
                {
                    ShowWings();
                }
                break;
            case 8:
                // Blast values grow linearly and double at level 10: level 4 gives 105 enemy, 70
                // stone, 2.8 boss; level 10 gives 150, 100 and 4.
                damage = dmgBulletMini8[levelPower];
                damageDestroyEnemy = 75f + 75f * (levelPower / 10f);
                damageDestroyStone = 50f + 50f * (levelPower / 10f);
                damageDestroyBoss = 2f + 2f * (levelPower / 10f);
                Debug.Log(damageDestroyEnemy);
                Debug.Log(damageDestroyStone);
                Debug.Log(damageDestroyBoss);

                // The beam's damage is set before the loop first shows it.
                laserFire.GetComponent<BulletDrone8>().damage = damage;

                waitFire = new WaitForSeconds(2f);
                // Pause between beams: 1.5 s at level 0, 1.0 s at level 10.
                nextFire = new WaitForSeconds(1.5f - levelPower / 20f);
                StartCoroutine(StartFire8());
                break;
        }
    }

    /// <summary>
    /// After 2 s, hands the shield time 6 + 0.4 × level (10 s at level 10) to droneWings.
    /// </summary>
    public void ShowWings()
    {
        StartCoroutine(WaitShowWings());
    }

    IEnumerator WaitShowWings()
    {
        timeShield = 6 + levelPower * 0.4f;
        yield return new WaitForSeconds(2f);
        droneWings.SetInfo(timeShield);
    }

    /// <summary>
    /// Each frame either runs expiry (life gone or player dead), the exit flight (State.Ready), or
    /// steering plus shooting.
    /// </summary>
    void Update()
    {
        timeLife -= Time.deltaTime;
        if (timeLife <= 0 || Player.Instance.isDie)
        {
            imgTimeLife.fillAmount = 0;
            // Type 8 frees its slot later, in DestroyMiniship8, after its bomb goes off.
            if (typeMiniShip != 8)
            {
                if (posOrder == 1)
                {
                    GameManager.Instance.miniLeft = 0;
                }
                else if (posOrder == 2)
                {
                    GameManager.Instance.miniRight = 0;
                }
            }

            if (typeMiniShip == 4)
            {
                laserObj.SetActive(false);
            }
            // The expiry branch can run on many frames (type 8 stays active during its flight), so
            // the flag keeps the sound to one play.
            if (!isSound)
            {
                SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_FLY);
                isSound = true;
            }

            if (typeMiniShip == 8)
            {
                if (!isFly8)
                {
                    StopCoroutine(coroutineFire8);
                    laserFire.SetActive(false);
                    // Bomb point is straight above at a random height from 4 to 5.
                    posActiveBomb.Set(mTrans.position.x, UnityEngine.Random.Range(4f, 5f), 0);
                    // A drone already above y = 1 explodes where it is, with no flight.
                    if (mTrans.position.y > 1f)
                    {
                        DestroyMiniship8();
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        trailFx.SetActive(true);

                        mTrans.DOMove(posActiveBomb, 1f).SetEase(Ease.InOutQuart).OnComplete(() =>
                        {
                            DestroyMiniship8();
                            gameObject.SetActive(false);
                        });
                    }
                    isFly8 = true;
                }
            }
            else
            {
                // Other types leave at once: two impact effects, then back to the saved local
                // position before being disabled.
                BulletController.SpawnImpact("EffHitBull10", mTrans.position, Quaternion.identity, ImpactType.BulletImpact);
                BulletController.SpawnImpact("EffHitBull7", mTrans.position, Quaternion.identity, ImpactType.BulletImpact);
                mTrans.localPosition = savePosition;
                gameObject.SetActive(false);
            }

        }
        else
        {
            // The bar is not refreshed for special drones or on campaign level 0, where OnEnable
            // set it full.
            if (ItemManager.isSpecialDrone == false)
            {
                if (GameManager.levelScene != 0 || GameManager.Instance.isCampaign == false)
                {
                    imgTimeLife.fillAmount = timeLife / timeCurrent;
                }
            }
            // DOMoveY is called on every frame in this state; isFly guards only the thunder stop
            // and the 2 s hide coroutine.
            if (GameManager.state == GameManager.State.Ready)
            {
                mTrans.DOMoveY(1000, 2f).SetEase(Ease.InQuad);
                if (!isFly)
                {
                    if (typeMiniShip == 5)
                    {
                        StopThunder();
                    }
                    StartCoroutine(WaitHide());
                    isFly = true;
                }
            }
            else
            {
                // The left drone sits at targetLeft1; when the player goes past x = −2.5 it
                // crosses to the right anchor, using targetRight2 if the right slot is taken. The
                // right drone mirrors this at x = 2.5.
                if (posOrder == 1)//controll left
                {
                    if (playerTrans.position.x < -2.5f)//Right
                    {
                        if (GameManager.Instance.miniRight == 0)//one
                        {
                            mTrans.position = Vector3.Lerp(mTrans.position, targetRight1.position, speedMove);
                        }
                        else//two
                        {
                            mTrans.position = Vector3.Lerp(mTrans.position, targetRight2.position, speedMove);
                        }
                    }
                    else
                    {
                        mTrans.position = Vector3.Lerp(mTrans.position, targetLeft1.position, speedMove);
                    }
                }
                else if (posOrder == 2)
                {
                    if (playerTrans.position.x > 2.5f)//Right
                    {
                        if (GameManager.Instance.miniLeft == 0)//one
                        {
                            mTrans.position = Vector3.Lerp(mTrans.position, targetLeft1.position, speedMove);
                        }
                        else//two
                        {
                            mTrans.position = Vector3.Lerp(mTrans.position, targetLeft2.position, speedMove);
                        }
                    }
                    else
                    {
                        mTrans.position = Vector3.Lerp(mTrans.position, targetRight1.position, speedMove);
                    }
                }

                // Time adds up only outside the Ready state, and Shoot also needs State.Playing.
                sec += Time.deltaTime;
                Shoot();

                // Bolt ends move every frame so the line follows both drone and target; once the
                // target is destroyed the bolt is cut. At level 6 and up the left bolt starts 0.3
                // left of centre to make room for the right one.
                if (isFireThunder1)
                {
                    if (targetEnemy != null)
                    {
                        if (levelPower >= 6)
                        {
                            thunderBulletLeft.Setup(mTrans.position - posThunder, targetEnemy.transform.position);
                        }
                        else
                        {
                            thunderBulletLeft.Setup(mTrans.position, targetEnemy.transform.position);
                        }
                    }
                    else
                    {
                        StopThunder();
                    }
                }

                if (isFireThunder2)
                {
                    if (targetEnemy2 != null)
                    {
                        thunderBulletRight.Setup(mTrans.position + posThunder, targetEnemy2.transform.position);
                    }
                    else
                    {
                        // StopThunder hides both bolts, so losing either target ends both.
                        StopThunder();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Disables the drone after the 2 s exit tween.
    /// </summary>
    IEnumerator WaitHide()
    {
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// For example, with shootDelay 0.6 at 60 fps, Fire runs on the first frame sec reaches 0.6
    /// (about 36 frames); sec then goes back to 0 and the extra time is lost.
    /// </summary>
    void Shoot()
    {
        if (GameManager.state != GameManager.State.Playing)
        {
            return;
        }

        if (sec < shootDelay)
        {
            return;
        }

        Fire();
        sec = 0;
    }

    /// <summary>
    /// Type 8 has no case because its own coroutine loop fires it. Type 5 fires a second bolt from
    /// level 6.
    /// </summary>
    private void Fire()
    {
        switch (typeMiniShip)
        {
            case 1:
                StartCoroutine(FireMiniShip1());
                break;
            case 2:
                FireMiniShip2();
                break;
            case 3:
                StartCoroutine(FireMiniShip3());
                break;
            case 4:
                StartCoroutine(FireMiniShip4());
                break;
            case 5:
                if (levelPower >= 6)
                {
                    StartCoroutine(FireMiniShip5_Left());
                    StartCoroutine(FireMiniShip5_Right());
                }
                else
                {
                    StartCoroutine(FireMiniShip5_Left());
                }
                break;
            case 6:
                StartCoroutine(FireMiniShip6());
                break;
            case 7:
                StartCoroutine(FireMiniShip7());
                break;
        }
    }

    /// <summary>
    /// Bullets start 0.2 above the drone; tiers fire 1, 2, 3, 4 and 5 bullets. STATE4 and STATE5
    /// split them into volleys 0.01 s apart, each wider than the last, all from the origin taken at
    /// the start.
    /// </summary>
    IEnumerator FireMiniShip1()
    {
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_1_2);
        switch (stateMini)
        {
            case State_Miniship.STATE1:
                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip1(posFire);
                break;
            case State_Miniship.STATE2:
                posFire = mTrans.position;
                posFire.y += 0.2f;
                posFireSub.Set(-0.1f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                posFireSub.Set(0.1f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                break;
            case State_Miniship.STATE3:
                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip1(posFire);
                posFireSub.Set(-0.15f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                posFireSub.Set(0.15f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                break;
            case State_Miniship.STATE4:
                posFire = mTrans.position;
                posFire.y += 0.2f;
                posFireSub.Set(-0.1f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                posFireSub.Set(0.1f, 0, 0);
                FireMiniShip1(posFire + posFireSub);

                yield return waitFire;

                posFireSub.Set(-0.2f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                posFireSub.Set(0.2f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                break;
            case State_Miniship.STATE5:

                posFire = mTrans.position;
                posFire.y += 0.2f;

                FireMiniShip1(posFire);

                yield return waitFire;

                posFireSub.Set(-0.1f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                posFireSub.Set(0.1f, 0, 0);
                FireMiniShip1(posFire + posFireSub);

                yield return waitFire;

                posFireSub.Set(-0.2f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                posFireSub.Set(0.2f, 0, 0);
                FireMiniShip1(posFire + posFireSub);
                break;
        }
    }

    /// <summary>
    /// Spawns a pooled, unrotated "BullPlayer" and sets it up with this drone's damage and speed.
    /// </summary>
    void FireMiniShip1(Vector3 posFire)
    {
        var bull = PoolUtils.Spawn<BulletController>("BullPlayer", posFire, Quaternion.Euler(new Vector3(0, 0, 0)));
        bull.setBullMini(0, 8, damage, speedFire);
    }

    /// <summary>
    /// Spread comes from each bullet's z rotation in degrees; tiers fire 2, 3, 4, 5 and 6 bullets.
    /// </summary>
    void FireMiniShip2()
    {
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_1_2);
        switch (stateMini)
        {
            case State_Miniship.STATE1:
                posFire = mTrans.position;
                posFire.y += 0.2f;

                posFireSub.Set(-0.12f, 0, 0);
                FireMiniShip2(posFire + posFireSub, -5f);
                posFireSub.Set(0.12f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 5f);
                break;
            case State_Miniship.STATE2:
                posFire = mTrans.position;
                posFire.y += 0.2f;

                FireMiniShip2(posFire, 0f);
                posFireSub.Set(-0.12f, 0, 0);
                FireMiniShip2(posFire + posFireSub, -6f);
                posFireSub.Set(0.12f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 6f);
                break;
            case State_Miniship.STATE3:
                posFire = mTrans.position;
                posFire.y += 0.2f;

                posFireSub.Set(-0.1f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 0f);
                posFireSub.Set(0.1f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 0f);

                posFireSub.Set(-0.15f, 0, 0);
                FireMiniShip2(posFire + posFireSub, -6f);
                posFireSub.Set(0.15f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 6f);
                break;
            case State_Miniship.STATE4:
                posFire = mTrans.position;
                posFire.y += 0.2f;

                FireMiniShip2(posFire, 0f);
                posFireSub.Set(-0.1f, 0, 0);
                FireMiniShip2(posFire + posFireSub, -3f);
                posFireSub.Set(0.1f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 3f);

                posFireSub.Set(-0.15f, 0, 0);
                FireMiniShip2(posFire + posFireSub, -6f);
                posFireSub.Set(0.15f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 6f);
                break;
            case State_Miniship.STATE5:
                posFire = mTrans.position;
                posFire.y += 0.2f;

                posFireSub.Set(-0.1f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 0f);
                posFireSub.Set(0.1f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 0f);

                posFireSub.Set(-0.15f, 0, 0);
                FireMiniShip2(posFire + posFireSub, -3.5f);
                posFireSub.Set(0.15f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 3.5f);
                // The outer pair at ±7 degrees starts from the drone's own height, not 0.2 above
                // it.
                posFire = mTrans.position;

                posFireSub.Set(-0.15f, 0, 0);
                FireMiniShip2(posFire + posFireSub, -7f);
                posFireSub.Set(0.15f, 0, 0);
                FireMiniShip2(posFire + posFireSub, 7f);
                break;
        }
    }

    void FireMiniShip2(Vector3 posFire, float rot)
    {
        var bull = PoolUtils.Spawn<BulletController>("BullPlayer", posFire, Quaternion.Euler(new Vector3(0, 0, rot)));
        bull.setBullMini(1, 8, damage, speedFire);
    }

    /// <summary>
    /// Tiers fire 1 to 5 rockets 0.1 s apart; STATE1 waits before its single rocket. The position
    /// is read again before each rocket so the salvo follows the drone, and each rocket gets its
    /// target from a fresh cast.
    /// </summary>
    IEnumerator FireMiniShip3()
    {
        switch (stateMini)
        {
            case State_Miniship.STATE1:
                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 0, getDirCenter());
                break;
            case State_Miniship.STATE2:
                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 0, getDirCenter());

                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, -15f, getDirLeft());
                break;
            case State_Miniship.STATE3:
                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 0, getDirCenter());
                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, -15f, getDirLeft());
                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 15f, getDirRight());
                break;
            case State_Miniship.STATE4:
                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 0, getDirCenter());
                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, -10f, getDirLeft());
                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 10f, getDirRight());

                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 0, getDirCenter());
                break;
            case State_Miniship.STATE5:
                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 0, getDirCenter());
                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, -10f, getDirLeft());
                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 10f, getDirRight());
                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, -5f, getDirLeft());

                yield return waitFire;

                posFire = mTrans.position;
                posFire.y += 0.2f;
                FireMiniShip3(posFire, 5f, getDirRight());
                break;
        }
    }

    /// <summary>
    /// The last value is 0.65 + level/60: level 6 gives 0.75 and level 10 about 0.817.
    /// </summary>
    void FireMiniShip3(Vector3 posFire, float rot, Transform dir)
    {
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_3);
        var bull = PoolUtils.Spawn<BulletController>("RocketMiniShip", posFire, Quaternion.Euler(new Vector3(0, 0, rot)));
        bull.setBulletRocketMini(damage, speedFire, dir, 0.65f + (float)levelPower / 60);
    }

    /// <summary>
    /// Casts a circle of radius 7.2 upward for 12.8 units from one unit right of the drone and
    /// returns the first maskCheck collider, or null when nothing is in range.
    /// </summary>
    Transform getDirRight()
    {
        RaycastHit2D ray = Physics2D.CircleCast(mTrans.position + Vector3.right, 7.2f, mTrans.up, 12.8f, maskCheck);
        if (ray.collider != null)
        {
            return ray.collider.transform;
        }
        return null;
    }

    /// <summary>
    /// Same cast as getDirRight, but from the drone's centre.
    /// </summary>
    Transform getDirCenter()
    {
        RaycastHit2D ray = Physics2D.CircleCast(mTrans.position, 7.2f, mTrans.up, 12.8f, maskCheck);
        if (ray.collider != null)
        {
            return ray.collider.transform;
        }
        return null;
    }

    /// <summary>
    /// Same cast as getDirRight, but from one unit left.
    /// </summary>
    Transform getDirLeft()
    {
        RaycastHit2D ray = Physics2D.CircleCast(mTrans.position + Vector3.left, 7.2f, mTrans.up, 12.8f, maskCheck);
        if (ray.collider != null)
        {
            return ray.collider.transform;
        }
        return null;
    }

    /// <summary>
    /// Each cycle waits 1 s, keeps the laser on for 2.5 s and deals damage every 0.2 s. The delay
    /// becomes 5 − level/10 (5 s at level 0, 4 s at level 10), longer than the 3.5 s cycle, so
    /// cycles never overlap.
    /// </summary>
    IEnumerator FireMiniShip4()
    {
        shootDelay = 5f - (float)levelPower / 10;
        yield return new WaitForSeconds(1f);
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_4);
        laserObj.SetActive(true);

        StartCoroutine(DmgFireMiniShip4());
        yield return waitFire;
        shootDelay = 5f - (float)levelPower / 10;

        laserObj.SetActive(false);
    }

    IEnumerator DmgFireMiniShip4()
    {
        FireLazeMini4();
        // The chain ends once laserObj is inactive, giving about 13 ticks per 2.5 s beam.
        yield return waitLaseFire;
        if (laserObj.activeInHierarchy)
        {
            StartCoroutine(DmgFireMiniShip4());
        }
    }

    /// <summary>
    /// Three upward rays: the centre one from 0.5 above the drone and two edge ones from 1 above at
    /// ±widthLaser/2. Only the first ray that hits deals damage, so each tick hits one object, and
    /// an object with both Enemy and Stone takes both.
    /// </summary>
    void FireLazeMini4()
    {
        RaycastHit2D hit1 = Physics2D.Raycast(mTrans.position + Vector3.up / 2, mTrans.up, 12.8f, maskCheck);
        RaycastHit2D hit2 = Physics2D.Raycast(mTrans.position + new Vector3(-widthLaser / 2, 1, 0), mTrans.up, 12.8f, maskCheck);
        RaycastHit2D hit3 = Physics2D.Raycast(mTrans.position + new Vector3(widthLaser / 2, 1, 0), mTrans.up, 12.8f, maskCheck);
        float damageLaze = damage;
        if (hit1.collider != null)
        {
            Enemy enemy = hit1.collider.gameObject.GetComponent<Enemy>();
            Stone stone = hit1.collider.gameObject.GetComponent<Stone>();
            if (enemy != null)
            {
                enemy.TakeDamageByLazer(damageLaze, 0);
            }
            if (stone != null)
            {
                stone.TakeDamageByLaser(damageLaze);
            }
        }
        else if (hit2.collider != null)
        {
            Enemy enemy = hit2.collider.gameObject.GetComponent<Enemy>();
            Stone stone = hit2.collider.gameObject.GetComponent<Stone>();
            if (enemy != null)
            {
                enemy.TakeDamageByLazer(damageLaze, 0);
            }
            if (stone != null)
            {
                stone.TakeDamageByLaser(damageLaze);
            }
        }
        else if (hit3.collider != null)
        {
            Enemy enemy = hit3.collider.gameObject.GetComponent<Enemy>();
            Stone stone = hit3.collider.gameObject.GetComponent<Stone>();
            if (enemy != null)
            {
                enemy.TakeDamageByLazer(damageLaze, 0);
            }
            if (stone != null)
            {
                stone.TakeDamageByLaser(damageLaze);
            }
        }
    }

    /// <summary>
    /// Finds a LineBasedLaser among laserObj's children and calls ActiveSubList(11) and
    /// SetArcY(−0.37, 0.37) on it; does nothing if there is none.
    /// </summary>
    public void SetLevelLaze(bool sp = false)
    {
        TwoDLaserPack.LineBasedLaser laser = laserObj.GetComponentInChildren<TwoDLaserPack.LineBasedLaser>();
        if (laser)
        {
            laser.ActiveSubList(11);
            laser.SetArcY(-0.37f, 0.37f);
        }
    }

    /// <summary>
    /// Damage is dealt once per shot and cut to an int (8.5 becomes 8); Enemy comes before Stone.
    /// The bolt shows for waitFire, then StopThunder hides it.
    /// </summary>
    IEnumerator FireMiniShip5_Left()
    {
        // At level 6 and up this cast starts one unit left so the right bolt can cover the other
        // side.
        if (levelPower >= 6)
        {
            hit = Physics2D.CircleCast(mTrans.position + Vector3.left, 7.2f, mTrans.up, 12.8f, maskCheck);
        }
        else
        {
            hit = Physics2D.CircleCast(mTrans.position, 7.2f, mTrans.up, 12.8f, maskCheck);
        }
        if (hit.collider != null)
        {
            targetEnemy = hit.collider.gameObject;
            lrThunderLeft.positionCount = 2;
            thunderObjLeft.SetActive(true);
            if (targetEnemy.GetComponent<Enemy>() != null)
            {
                targetEnemy.GetComponent<Enemy>().TakeDame((int)damage);
            }
            else if (targetEnemy.GetComponent<Stone>() != null)
            {
                targetEnemy.GetComponent<Stone>().TakeDame((int)damage);
            }
            isFireThunder1 = true;
            SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_5);
        }
        else
        {
            targetEnemy = null;
        }
        yield return waitFire;
        StopThunder();
    }

    /// <summary>
    /// Right bolt for level 6 and up, cast from one unit right. It starts with the left bolt and
    /// waits the same time, so the two end together.
    /// </summary>
    IEnumerator FireMiniShip5_Right()
    {
        hit2 = Physics2D.CircleCast(mTrans.position + Vector3.right, 7.2f, mTrans.up, 12.8f, maskCheck);
        if (hit2.collider != null)
        {
            targetEnemy2 = hit2.collider.gameObject;
            lrThunderRight.positionCount = 2;
            thunderObjRight.SetActive(true);
            if (targetEnemy2.GetComponent<Enemy>() != null)
            {
                targetEnemy2.GetComponent<Enemy>().TakeDame((int)damage);
            }
            else if (targetEnemy2.GetComponent<Stone>() != null)
            {
                targetEnemy2.GetComponent<Stone>().TakeDame((int)damage);
            }
            isFireThunder2 = true;
            SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_5);
        }
        else
        {
            targetEnemy2 = null;
        }
        yield return waitFire;
        StopThunder();
    }

    /// <summary>
    /// Only turns off a bolt whose object is active, and clears that bolt's flag so Update stops
    /// moving it.
    /// </summary>
    void StopThunder()
    {
        if (thunderObjLeft.activeInHierarchy)
        {
            lrThunderLeft.positionCount = 0;
            thunderObjLeft.SetActive(false);
            isFireThunder1 = false;
        }
        if (thunderObjRight.activeInHierarchy)
        {
            lrThunderRight.positionCount = 0;
            thunderObjRight.SetActive(false);
            isFireThunder2 = false;
        }
    }

    /// <summary>
    /// When the enum value of stateMini is at most 2, fires three aimed shots 0.1 s apart.
    /// Otherwise it waits first and fires five; the last shot reuses the previous position.
    /// </summary>
    IEnumerator FireMiniShip6()
    {
        if ((int)stateMini <= 2)
        {
            posFire = mTrans.position;
            FireMiniShip6(posFire, 0f, getDirCenter());
            yield return waitFire;

            posFire = mTrans.position;
            FireMiniShip6(posFire, 0f, getDirCenter());
            yield return waitFire;

            posFire = mTrans.position;
            FireMiniShip6(posFire, 0f, getDirCenter());
        }
        else
        {
            yield return waitFire;

            posFire = mTrans.position;
            FireMiniShip6(posFire, 0f, getDirCenter());
            yield return waitFire;

            posFire = mTrans.position;
            FireMiniShip6(posFire, 0f, getDirCenter());
            yield return waitFire;

            posFire = mTrans.position;
            FireMiniShip6(posFire, 0f, getDirCenter());
            yield return waitFire;

            posFire = mTrans.position;
            FireMiniShip6(posFire, 0f, getDirCenter());
            yield return waitFire;

            FireMiniShip6(posFire, 0f, getDirCenter());
        }
    }

    /// <summary>
    /// Fires, then starts a new copy of itself, so frost repeats every waitFrost until the drone is
    /// disabled. Enum values above 3 fire a pair at ±0.2 instead of one shot.
    /// </summary>
    IEnumerator FireFrostMini6()
    {
        yield return waitFrost;
        if ((int)stateMini <= 3)
        {
            posFire = mTrans.position;
            FireFrost(posFire);
        }
        else
        {
            posFireSub.Set(0.2f, 0, 0);
            posFire = mTrans.position;
            FireFrost(posFire - posFireSub);
            posFire = mTrans.position;
            FireFrost(posFire + posFireSub);
        }
        StartCoroutine(FireFrostMini6());
    }

    /// <summary>
    /// Spawns an unrotated pooled bullet aimed at the given target, which may be null.
    /// </summary>
    void FireMiniShip6(Vector3 posFire, float rot, Transform dir)
    {
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_FLY);
        var bull = PoolUtils.Spawn<BulletController>("BullPlayer", posFire, Quaternion.Euler(Vector3.zero));
        bull.setBullMini(3, 8, damage, speedFire, dir);
    }

    /// <summary>
    /// Frost shot uses damageFrost and speedFrost with no target.
    /// </summary>
    void FireFrost(Vector3 posFire)
    {
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_1_2);
        var bull = PoolUtils.Spawn<BulletController>("BullPlayer", posFire, Quaternion.Euler(Vector3.zero));
        bull.setBullMini(4, 8, damageFrost, speedFrost, null, 200);
    }

    /// <summary>
    /// Always fires two shots 0.1 s apart, plus one more for each enum threshold (2, 3, 4) that
    /// stateMini reaches, so two to five shots.
    /// </summary>
    IEnumerator FireMiniShip7()
    {
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_7);
        yield return waitTurnFire;
        posFire = mTrans.position;
        FireMini7(posFire);

        yield return waitTurnFire;
        posFire = mTrans.position;
        FireMini7(posFire);

        if ((int)stateMini >= 2)
        {
            yield return waitTurnFire;
            posFire = mTrans.position;
            FireMini7(posFire);
        }
        if ((int)stateMini >= 3)
        {
            yield return waitTurnFire;
            posFire = mTrans.position;
            FireMini7(posFire);
        }
        if ((int)stateMini >= 4)
        {
            yield return waitTurnFire;
            posFire = mTrans.position;
            FireMini7(posFire);
        }
    }

    void FireMini7(Vector3 posFire)
    {
        var bull = PoolUtils.Spawn<BulletController>("BullPlayer", posFire, Quaternion.Euler(Vector3.zero));
        bull.setBullMini(5, 11, damage, speedFire, null, 101);
    }

    /// <summary>
    /// After the 2 s start delay, waitFire is reused as the 1 s beam time. The handle is stored so
    /// Update can stop the loop.
    /// </summary>
    IEnumerator StartFire8()
    {
        yield return waitFire;
        waitFire = new WaitForSeconds(1f);
        coroutineFire8 = StartCoroutine(FireMiniShip8());
    }

    /// <summary>
    /// One beam cycle: pause nextFire, set width by tier (0.1 to 0.3), show the beam for 1 s, then
    /// start the next cycle and store its handle. At level 10 a cycle lasts 1.0 + 1 = 2 s.
    /// </summary>
    IEnumerator FireMiniShip8()
    {
        yield return nextFire;

        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_MINI_5);

        switch (stateMini)
        {
            case State_Miniship.STATE1:
                laser81.widthMultiplier = 0.1f;
                laser82.widthMultiplier = 0.1f;
                break;
            case State_Miniship.STATE2:
                laser81.widthMultiplier = 0.15f;
                laser82.widthMultiplier = 0.15f;
                break;
            case State_Miniship.STATE3:
                laser81.widthMultiplier = 0.2f;
                laser82.widthMultiplier = 0.2f;
                break;
            case State_Miniship.STATE4:
                laser81.widthMultiplier = 0.25f;
                laser82.widthMultiplier = 0.25f;
                break;
            case State_Miniship.STATE5:
                laser81.widthMultiplier = 0.3f;
                laser82.widthMultiplier = 0.3f;
                break;
        }


        // The beam leans 5 degrees, with the sign set by which side of the player the drone is on.
        if (mTrans.position.x < playerTrans.position.x)
        {
            rotZ = -5f;
        }
        else
        {

            rotZ = 5f;
        }
        laserFire.transform.SetLocalEulerAnglesZ(rotZ);

        laserFire.SetActive(true);
        yield return waitFire;
        laserFire.SetActive(false);
        coroutineFire8 = StartCoroutine(FireMiniShip8());
    }

    /// <summary>
    /// Blast on expiry: effects, camera shake and vibration. Outside boss world and clan boss it
    /// damages every active Enemy and Stone in the scene, then frees this drone's slot.
    /// </summary>
    void DestroyMiniship8()
    {
        BulletController.SpawnImpact("FxEnemyBombDestroy", mTrans.position, Quaternion.identity, ImpactType.BulletImpact);
        SoundManager.Instance.PlaySoundFx(GAMESTATE.SOUND_BOMB);
        UIGameplay.instance.mCamera.ShakeCamera();
        UIRewardAll.instance.Vibrate(1);
        if (!GameManager.Instance.isBossWorld && GameManager.Instance.isClanBoss == false)
        {
            Enemy[] enemy = FindObjectsOfType<Enemy>();
            Stone[] stone = FindObjectsOfType<Stone>();

            for (int i = 0; i < enemy.Length; i++)
            {
                enemy[i].TakeDamageByLazer(damageDestroyEnemy, damageDestroyBoss);
            }
            for (int i = 0; i < stone.Length; i++)
            {
                stone[i].TakeDamageByLaser(damageDestroyStone);
            }
        }

        trailFx.SetActive(false);
        if (posOrder == 1)
        {
            GameManager.Instance.miniLeft = 0;
        }
        else if (posOrder == 2)
        {
            GameManager.Instance.miniRight = 0;
        }
    }
}
