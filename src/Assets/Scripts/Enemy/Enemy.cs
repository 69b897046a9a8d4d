/*
 * Runs one enemy's health, firing, shield, stun, attack moves and death, and keeps the game's
 * shared enemy bookkeeping in step. Hits from bullets, lasers or TakeDame all go through
 * TakeDamage, which writes through the health setter so OnHpChanged clamps hp and refreshes the
 * bars. CheckDie then picks the normal path (Des) or the boss path (BossDes then ObjBossDes).
 * SetInfo must set the stats before StartNew starts the delayed fire and shield coroutines, and
 * the attack methods re-arm themselves through RepeatAttack with Invoke. Enabling and disabling
 * add and remove the enemy in GameManager.aliveEnemies, and leaving the wave lowers
 * SpawnEnemy.count once until goneFromWave is reset.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    [Header("[ HEALTH ]")]
    public float hp;
    public float maxHp;
    [HideInInspector]
    public bool isMaxHPInitted;
    public bool canDie = true;
    public bool enableDamage = true;
    public MGProgressBar healthBar;
    public Image hpBoss;

    [Header("[ INFO ]")]
    public bool boss;
    public int typeEnemy;
    public bool dropBonus;
    public int percentBonus;
    public int dropType;
    public int pointForDie;
    public bool dontDestroy;
    public bool enemyOld;
    public GameObject parentDes;

    [Header("[ FIRE ]")]
    public UbhShotCtrl fireCtrl;
    public UbhShotCtrl fireBombCtrl;
    public float delayStartFire;
    public float speedBullet;
    public bool isFire;
    public bool isFireBomb;
    public bool isLoop;
    public float timeLoop;
    public float randomTimeShot;

    [Header("[ SHIELD / FROZEN ]")]
    public bool isShield;
    public float delayTimeShield;
    public GameObject shieldObj;
    public bool isFrozenAttack;
    public bool checkFrozen;
    public GameObject frozenObj;

    [Header("[ ATTACKS ]")]
    public bool isFast;
    public bool isTeleAttack;
    public bool isFlyAttack;
    public Transform posReturn;
    public Vector3[] posRandomFly;
    public float delayFly;
    public float attackDuration = 1f;
    public UbhShotCtrl flyWeapon;
    public UbhBaseShot ubhShotFly;
    public BossMove bossMove;

    protected Transform mTransform;
    protected Collider2D mCollider;
    /// <summary>
    /// died guards the normal death path and bossDied guards the boss path, so each path's rewards
    /// and effects run once per life; goneFromWave keeps OnGoneFromWave to a single call.
    /// </summary>
    Animator mAnim;
    bool died;
    bool bossDied;
    bool goneFromWave;
    bool countedInWave;
    float stunRemain;
    bool isStunned;

    public float health
    {
        get { return hp; }
        set
        {
            // The value is never stored directly: the difference goes to OnHpChanged so AddHealth
            // and its overrides apply it. For example, hp 10 and health = 4 gives delta -6 and hp
            // 4. Assigning the current value does nothing.
            float delta = value - hp;
            if (delta != 0f)
            {
                OnHpChanged(delta);
            }
        }
    }

    public bool canTakeDamage
    {
        // Reads as false once hp reaches zero even if enableDamage is true; the setter writes only
        // the flag.
        get { return enableDamage && hp > 0f; }
        set { enableDamage = value; }
    }

    protected virtual void Awake()
    {
        mTransform = transform;
        mCollider = GetComponent<Collider2D>();
        mAnim = GetComponentInChildren<Animator>();
    }

    protected virtual void OnEnable()
    {
        died = false;
        bossDied = false;
        goneFromWave = false;
        countedInWave = false;
        RegisterAlive(true);
    }

    protected virtual void OnDisable()
    {
        RegisterAlive(false);
    }

    protected virtual void Start()
    {
        // Unless SetInfo or SetHealthMult already set it, maxHp is raised to at least hp so the
        // bar ratio cannot pass 1; hp 50 with maxHp 0 gives maxHp 50.
        if (!isMaxHPInitted)
        {
            maxHp = Mathf.Max(maxHp, hp);
            isMaxHPInitted = true;
        }
        UpdateHealthBar();
    }

    protected virtual void Update()
    {
        if (isStunned)
        {
            stunRemain -= Time.deltaTime;
            if (stunRemain <= 0f)
            {
                RemoveStun();
            }
        }
    }

    #region HEALTH

    protected virtual float OnHpChanged(float delta)
    {
        AddHealth(delta);
        UpdateHealthBar();
        return hp;
    }

    protected virtual void AddHealth(float delta)
    {
        // Clamped at zero, so a later death check sees exactly 0 rather than a negative value.
        hp = Mathf.Max(0f, hp + delta);
    }

    public void UpdateHealthBar()
    {
        // A zero maxHp shows an empty bar instead of dividing by zero.
        float ratio = maxHp > 0f ? Mathf.Clamp01(hp / maxHp) : 0f;
        if (healthBar != null)
        {
            healthBar.progress = ratio;
        }
        if (hpBoss != null)
        {
            hpBoss.fillAmount = ratio;
        }
    }

    public void SetHealthMult(float mult)
    {
        // The first call captures the unscaled max so later multipliers scale from it instead of
        // compounding. SetInfo clears it so the next call captures again.
        if (baseMaxHp <= 0f)
        {
            baseMaxHp = maxHp > 0f ? maxHp : hp;
        }
        // hp keeps its fraction of the max: maxHp 100, hp 50, mult 2 gives maxHp 200, hp 100; a
        // later mult 3 gives maxHp 300, hp 150.
        float ratio = maxHp > 0f ? hp / maxHp : 1f;
        maxHp = baseMaxHp * mult;
        hp = maxHp * ratio;
        isMaxHPInitted = true;
        UpdateHealthBar();
    }
    float baseMaxHp;

    /// <summary>
    /// Returns hp after the hit, which is unchanged when TakeDamage's guards reject it.
    /// </summary>
    public float TakeDame(int dame)
    {
        TakeDamage(dame);
        return hp;
    }

    public void TakeDamageByLazer(float damage, float bossDamagePercent)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // For a boss with a positive percent, the passed damage is replaced by a share of maxHp:
        // maxHp 2000 and 5 gives 100 whatever the laser dealt.
        if (boss && bossDamagePercent > 0f)
        {
            damage = maxHp * bossDamagePercent / 100f;
        }
        TakeDamage(damage);
    }

    protected void TakeDamage(float damage)
    {
        // Shield time (enableDamage false), an enemy already dead and non-positive damage all
        // leave hp untouched.
        if (!enableDamage || died || hp <= 0f || damage <= 0f)
        {
            return;
        }
        health = hp - damage;
        CheckDie();
    }

    public void CheckDie()
    {
        // With canDie false the enemy stays at zero hp, and TakeDamage then ignores every further
        // hit.
        if (hp > 0f || !canDie)
        {
            return;
        }
        hp = 0f;
        // Bosses never set died; BossDes has its own bossDied guard.
        if (boss)
        {
            BossDes();
            return;
        }
        if (died)
        {
            return;
        }
        // Set before the rewards and Des so a trigger firing again during this call returns early.
        died = true;
        ItemManager.enemyDeathCount++;
        OnKilled();
        PoolUtils.Spawn("EffDie", mTransform.position, Quaternion.identity);
        Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);
        Des();
    }

    public virtual void Des()
    {
        // Coroutines, invokes and tweens are stopped first so none keep running on a pooled or
        // destroyed object.
        StopActions();
        if (!goneFromWave)
        {
            goneFromWave = true;
            OnGoneFromWave();
        }
        // dontDestroy and the default case both release to the pool; only an enemyOld object
        // without dontDestroy is destroyed.
        if (dontDestroy)
        {
            Release();
        }
        else if (enemyOld)
        {
            Destroy(gameObject);
        }
        else
        {
            Release();
        }
    }

    void Release()
    {
        if (gameObject.activeSelf)
        {
            PoolUtils.Despawn(mTransform, true);
        }
        // If the object is still active after the pool call, it is deactivated directly.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    protected virtual void BossDes()
    {
        if (bossDied)
        {
            return;
        }
        bossDied = true;
        hp = 0f;
        OnKilled();
        StopActions();
        if (healthBar != null)
        {
            healthBar.gameObject.SetActive(false);
        }
        BulletController.SpawnImpact("Explosion", mTransform.position, Quaternion.identity, ImpactType.DeadExplosion);
        Singleton<SoundManager>.Instance.PlaySoundFx(GAMESTATE.SOUND_ENEMY_DIE);
        ObjBossDes();
    }

    protected virtual void ObjBossDes(bool disableOnly = false, float destroyDelay = 0f)
    {
        // Destroys parentDes, otherwise the transform's parent, and the enemy itself only when
        // neither exists; destroying a parent also removes everything under it.
        Transform desParent = parentDes == null ? mTransform.parent : parentDes.transform;
        if (!goneFromWave)
        {
            goneFromWave = true;
            OnGoneFromWave();
        }
        if (disableOnly)
        {
            gameObject.SetActive(false);
        }
        Destroy(desParent != null ? desParent.gameObject : gameObject, destroyDelay);
    }

    #endregion

    #region SETUP

    /// <summary>
    /// Resets per-spawn state so a reused pooled enemy starts fresh.
    /// </summary>
    public void SetInfo(int hp, int percentBonus, int dropType, int pointForDie, float delayStartFire, float speedBullet, bool isFire, bool isFireBomb,
        bool isLoop, float timeLoop, bool isShield, float timeDelayShield, bool isFrozenAttack, int typeEnemy, float randomTimeShot)
    {
        this.hp = hp;
        maxHp = hp;
        baseMaxHp = 0f;
        isMaxHPInitted = true;
        this.percentBonus = percentBonus;
        // Random.Range(0, 100) yields 0 to 99, so percentBonus 30 drops on 30 of 100 values; 100
        // or more always drops and 0 or less never does.
        dropBonus = Random.Range(0, 100) < percentBonus;
        this.dropType = dropType;
        this.pointForDie = pointForDie;
        this.delayStartFire = delayStartFire;
        this.speedBullet = speedBullet;
        this.isFire = isFire;
        this.isFireBomb = isFireBomb;
        this.isLoop = isLoop;
        this.timeLoop = timeLoop;
        this.isShield = isShield;
        delayTimeShield = timeDelayShield;
        this.isFrozenAttack = isFrozenAttack;
        this.typeEnemy = typeEnemy;
        this.randomTimeShot = randomTimeShot;
        // Marks this enemy as one that SpawnEnemy.count includes, which OnGoneFromWave checks.
        countedInWave = true;
        checkFrozen = false;
        died = false;
        goneFromWave = false;
        enableDamage = true;
        if (frozenObj != null)
        {
            frozenObj.SetActive(false);
        }
        if (shieldObj != null)
        {
            shieldObj.SetActive(false);
        }
        UpdateHealthBar();
    }

    public void StartNew(float timeMove, float timeAnim)
    {
        // Clears earlier loops and invokes so calling this again on a reused enemy does not stack
        // them.
        StopAllCoroutines();
        CancelInvoke();
        Invoke("StartAnim", timeAnim);
        if (isFire || isFireBomb)
        {
            // The first shot waits for the move, the set delay and a random extra: 2 + 1 + up to
            // 0.5 gives 3 to 3.5 seconds.
            StartCoroutine(FireLoop(timeMove + delayStartFire + Random.Range(0f, randomTimeShot)));
        }
        if (isShield && delayTimeShield > 0f)
        {
            StartCoroutine(ShieldLoop(timeMove));
        }
    }

    public void StartAnim()
    {
        if (mAnim != null)
        {
            mAnim.speed = 1f;
            mAnim.SetInteger("state", 1);
        }
    }

    #endregion

    #region FIRE

    public void ActiveFire()
    {
        if (isFire && gameObject.activeInHierarchy)
        {
            StartCoroutine(FireLoop(Random.Range(0f, randomTimeShot)));
        }
    }

    IEnumerator FireLoop(float delay)
    {
        yield return new WaitForSeconds(delay);
        // While frozen or stunned a shot is skipped but the loop keeps its timing; without looping
        // it fires only once.
        while (isFire || isFireBomb)
        {
            if (!checkFrozen && !isStunned)
            {
                Fire();
            }
            if (!isLoop || timeLoop <= 0f)
            {
                yield break;
            }
            yield return new WaitForSeconds(timeLoop);
        }
    }

    void Fire()
    {
        if (isFire && fireCtrl != null)
        {
            SetBulletSpeed(fireCtrl);
            fireCtrl.StartShotRoutine();
        }
        if (isFireBomb && fireBombCtrl != null)
        {
            fireBombCtrl.StartShotRoutine();
        }
    }

    void SetBulletSpeed(UbhShotCtrl ctrl)
    {
        // A zero or negative speed keeps each shot's own bullet speed.
        if (speedBullet <= 0f)
        {
            return;
        }
        foreach (UbhShotCtrl.ShotInfo info in ctrl._ShotList)
        {
            if (info._ShotObj != null)
            {
                info._ShotObj._BulletSpeed = speedBullet;
            }
        }
    }

    IEnumerator ShieldLoop(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Each cycle waits delayTimeShield unshielded, then delayTimeShield shielded, so the enemy
        // is immune half the time.
        while (isShield)
        {
            yield return new WaitForSeconds(delayTimeShield);
            SetShield(true);
            yield return new WaitForSeconds(delayTimeShield);
            SetShield(false);
        }
    }

    void SetShield(bool on)
    {
        enableDamage = !on;
        if (shieldObj != null)
        {
            shieldObj.SetActive(on);
        }
    }

    /// <summary>
    /// Only visual: the animator stops and the overlay shows, but checkFrozen is not set here, so
    /// firing is unaffected.
    /// </summary>
    public void ShowFrozen()
    {
        if (frozenObj != null)
        {
            frozenObj.SetActive(true);
        }
        if (mAnim != null)
        {
            mAnim.speed = 0f;
        }
    }

    #endregion

    #region ATTACKS

    Vector3 PlayerPos()
    {
        PlayerController player = PlayerController.Instance;
        if (player == null)
        {
            // With no player, aims at a point straight below the enemy at y -6.
            return new Vector3(mTransform.position.x, -6f, 0f);
        }
        return player.TransformPref != null ? player.TransformPref.position : player.transform.position;
    }

    Vector3 ReturnPos()
    {
        return posReturn != null ? posReturn.position : mTransform.position;
    }

    public void FireAimAttack()
    {
        Vector3 dir = PlayerPos() - mTransform.position;
        // Atan2 gives the angle from +x, and 90 is added: a player straight below gives rotation 0
        // and one straight to the right gives 90.
        mTransform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90f);
        Fire();
        // Re-arms itself every max(timeLoop, attackDuration) seconds until StartNew or StopActions
        // cancels invokes.
        Invoke("FireAimAttack", Mathf.Max(timeLoop, attackDuration));
    }

    public void StartFastAttack()
    {
        Vector3 back = ReturnPos();
        // The return point is captured before the dash, and the target is where the player stood
        // when the dash began.
        mTransform.DOMove(PlayerPos(), attackDuration).SetEase(Ease.InQuad).OnComplete(() =>
        {
            mTransform.DOMove(back, attackDuration).SetEase(Ease.OutQuad).OnComplete(RepeatAttack);
        });
    }

    public void StartTeleAttack()
    {
        Vector3 back = ReturnPos();
        // Reappears 3 units above the player with up to 1.5 units of sideways jitter.
        Vector3 near = PlayerPos() + new Vector3(Random.Range(-1.5f, 1.5f), 3f, 0f);
        PoolUtils.Spawn("FxEnemyTele", mTransform.position, Quaternion.identity);
        mTransform.position = near;
        Fire();
        // A move to the current position only waits attackDuration, and a stun can pause that wait
        // like any tween.
        mTransform.DOMove(near, attackDuration).OnComplete(() =>
        {
            PoolUtils.Spawn("FxEnemyTele", mTransform.position, Quaternion.identity);
            mTransform.position = back;
            RepeatAttack();
        });
    }

    public void StartFlyAttack()
    {
        StartCoroutine(FlyAttack());
    }

    IEnumerator FlyAttack()
    {
        yield return new WaitForSeconds(delayFly);
        if (flyWeapon != null)
        {
            flyWeapon.StartShotRoutine();
        }
        if (posRandomFly != null)
        {
            foreach (Vector3 point in posRandomFly)
            {
                Tween move = mTransform.DOMove(point, attackDuration);
                // Polls each frame until the leg ends; a tween paused by a stun stays active, so
                // the path waits with it.
                while (move.IsActive())
                {
                    yield return null;
                }
            }
        }
        if (flyWeapon != null)
        {
            flyWeapon.StopShotRoutine();
        }
        mTransform.DOMove(ReturnPos(), attackDuration).OnComplete(RepeatAttack);
    }

    void RepeatAttack()
    {
        // Nothing repeats after death, when inactive or with timeLoop 0. isFast wins over the
        // other modes, and teleporting is skipped for shielded enemies.
        if (!died && gameObject.activeInHierarchy && timeLoop > 0f)
        {
            if (isFast)
            {
                Invoke("StartFastAttack", timeLoop);
            }
            else if (isTeleAttack && !isShield)
            {
                Invoke("StartTeleAttack", timeLoop);
            }
            else if (isFlyAttack)
            {
                Invoke("StartFlyAttack", timeLoop);
            }
        }
    }

    #endregion

    #region STUN

    public virtual void ApplyStun(float duration)
    {
        // A new stun extends rather than adds: 1 second left with 3 applied gives 3, and 2 left
        // with 1 applied stays 2.
        stunRemain = Mathf.Max(stunRemain, duration);
        if (isStunned)
        {
            return;
        }
        isStunned = true;
        // Pauses this transform's tweens, and the boss mover's too, while FireLoop skips shots
        // until Update ends the stun.
        mTransform.DOPause();
        if (bossMove != null)
        {
            bossMove.transform.DOPause();
        }
    }

    protected virtual void RemoveStun()
    {
        isStunned = false;
        stunRemain = 0f;
        mTransform.DOPlay();
        if (bossMove != null)
        {
            bossMove.transform.DOPlay();
        }
    }

    #endregion

    void StopActions()
    {
        StopAllCoroutines();
        CancelInvoke();
        mTransform.DOKill();
        if (fireCtrl != null)
        {
            fireCtrl.StopShotRoutine();
        }
        if (flyWeapon != null)
        {
            flyWeapon.StopShotRoutine();
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        // The destroyall trigger removes the enemy at any hp through Des, with no death rewards.
        if (c.CompareTag("destroyall"))
        {
            Des();
            return;
        }
        if (!c.CompareTag("bull") || hp <= 0f)
        {
            return;
        }
        BulletController bullet = c.GetComponent<BulletController>();
        if (bullet == null)
        {
            return;
        }
        // The bullet is handled below even when a shield blocked the damage.
        if (enableDamage)
        {
            TakeDamage(bullet.dmg);
        }
        // Invisible bullets go on with less damage; type 31 and isSkill10 bullets also survive,
        // and all others are removed.
        if (bullet.InvisibleBullet)
        {
            bullet.DecreaseDamageAfterHitEnemy(30f);
        }
        else if (bullet.GetTypeBullet() != 31 && !bullet.isSkill10)
        {
            bullet.Destroy();
        }
    }

    void RegisterAlive(bool alive)
    {
        if (alive)
        {
            if (!GameManager.aliveEnemies.Contains(this))
            {
                GameManager.aliveEnemies.Add(this);
            }
        }
        else
        {
            GameManager.aliveEnemies.Remove(this);
        }
    }

    void OnKilled()
    {
        // Removed at once instead of waiting for OnDisable, so the list stops counting this enemy
        // as alive right away.
        GameManager.aliveEnemies.Remove(this);
        // Points are scored only in endless, event or tournament modes.
        if (GameManager.Instance != null && (GameManager.Instance.endless || GameManager.Instance.isEvent || GameManager.Instance.isTournament))
        {
            if (UIGameplay.instance != null && UIGameplay.instance.scoreController != null)
            {
                UIGameplay.instance.scoreController.AddPoint(pointForDie);
            }
        }
        // A drop needs the chance rolled in SetInfo, a non-boss enemy, a player and no PVP random
        // ship; the type depends on the player's bullet type and level, and -1 means nothing
        // drops.
        if (dropBonus && !boss && PlayerController.Instance != null && !ItemManager.IsPVPRandomShip())
        {
            int randomType = BonusController.GetRandomType(PlayerController.Instance.typeBull, PlayerController.Instance.levelBull);
            if (randomType != -1 && BonusController.IsDropBonusTimePass(randomType))
            {
                BonusController bonusController = PoolUtils.Spawn<BonusController>("Bonus", mTransform.position, Quaternion.identity);
                bonusController.SetType(randomType);
            }
        }
    }

    void OnGoneFromWave()
    {
        // Only enemies counted in the wave, or ones named MiniEnemy, lower the remaining count;
        // bosses, old and dontDestroy enemies never do.
        if (!boss && !enemyOld && !dontDestroy && (countedInWave || name.StartsWith("MiniEnemy")))
        {
            SpawnEnemy.count--;
        }
    }
}
