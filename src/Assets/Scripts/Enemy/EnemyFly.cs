/*
 * Drives an enemy's movement with DOTween. StartFly copies a full configuration into the fields,
 * resets per-run state and calls Move, which runs an entry path, a teleport-in, a scale-in or a
 * looping teleport route. When the entry ends, EndMove either hands off to an Enemy attack routine
 * or starts one follow-up behaviour: chasing, jumping at the player, sibling swaps, flying around
 * the player, squid dashes or event-driven swaps. These chains continue through tween OnComplete
 * callbacks and Invoke by method name. Bullet triggers can pause this transform's tweens for a
 * stun or freeze, or fire an armed jump.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class EnemyFly : MonoBehaviour
{
    public Animator squidAnimator;
    public EnemyGunCtr enemeGunCtr;
    public Enemy enemy;

    public Vector3[] paths;
    public bool loopPath;
    public bool isCuver = false;
    public float durationMove;

    public bool hitTofly;
    public float durationHit;

    public bool jumpToChar;
    public float delayJump;

    public bool moveToChar;
    public float durationMoveToChar;

    public bool newType = false;

    public float delayTimeStart = 0;

    public float flyEndless = 0;
    public float delayFlyEndless;

    #region StunVar
    /// <summary>
    /// Set while a stun is active, so further stuns are ignored until CancelStun clears it.
    /// </summary>
    private bool checkStun = false;

    /// <summary>
    /// Local position saved before a jump or a fly-around, and tweened back to when that run ends.
    /// </summary>
    private Vector3 localPos;
    private Transform mTransform;
    /// <summary>
    /// Extra fraction of durationHit added to each jump, so a higher slow-card level makes the jump
    /// slower; 0 when the card level is not 1 to 4.
    /// </summary>
    private float speedEnemySlow;

    /// <summary>
    /// Stays false until EndMove reaches the follow-up stage, so type 20 bullets cannot stun an
    /// enemy during its entry or attack hand-off.
    /// </summary>
    bool startCheckStun = false;
    #endregion

    [Header("Squid Move")]
    public bool isSquidMove;
    public float timeDelayMoveSquid;
    public float durationSquidMove;
    public float durationBetweentSquidMove;
    /// <summary>
    /// Once the fly-around starts, Update rotates toward this target each frame and slides toward
    /// vectorDown; the field is replaced by a new child object on every StartFly.
    /// </summary>
    private bool lookAtCharacter = false;

    [Header("Move Around")]
    public Transform vectorDown;
    public bool isMoveRound;
    public bool isLoopMoveAroud = false;
    public float delayStartMoveAround;
    public float delayNextMoveAround;
    private bool moveAroudChar = false;
    private Quaternion rote;
    private float timeAround;

    public bool isSwapped = false;
    [Header("Swapped Random")]
    public float nextSwad = 1;
    /// <summary>
    /// Child index of the sibling picked on the previous swap, so the same index is not picked
    /// twice in a row.
    /// </summary>
    int lastIndexSwapped = -1;
    /// <summary>
    /// True while this enemy is the active or chosen side of a swap, so other swappers skip it.
    /// </summary>
    public bool swapping = false;

    [Header("MoveType2")]
    public bool isMoveType2;
    public Vector3[] pathsV2;
    public float durationNextPointV2 = 1;
    public float durationTransit = 1;
    public float durationMove2 = 2;
    public float speedMove2 = 2;

    [Header("NewApear")]
    public int isNewApear = 0;

    [Header("Swapped Direct")]
    private int currentSwapp = 0;
    public bool isSwappedEnemy = false;
    public float durationSwap;
    public int totalPointSwapp;
    public int[] pathsIDSwap;
    public int idSwapp;

    public bool isTeleEnemy = false;
    public float timeBetwenMove;
    public float durationMoveTele;
    [Header("Tele Enemy")]
    private int nextPosision = 1;
    /// <summary>
    /// When true, the next bullet hit or TakeDmg call fires one Jump and clears the flag.
    /// </summary>
    private bool checkHit;

    void OnDisable()
    {
        // Pending Invoke timers would otherwise run again after re-enabling; the swap listener
        // added in EndMove is removed here.
        CancelInvoke();
        if (isSwappedEnemy)
        {
            EventManager.RemoveListener("SwappedEnemy", DoSwappEnemy);
        }
    }

    void Awake()
    {
        // Maps slow-card levels 1 to 4 to an extra 10% to 25% of jump time; any other value leaves
        // speedEnemySlow at 0.
        switch (DecodeData.Get(GAMESTATE.CARD_SLOW_ENEMY, 0))
        {
            case 1:
                speedEnemySlow = 0.10f;
                break;
            case 2:
                speedEnemySlow = 0.15f;
                break;
            case 3:
                speedEnemySlow = 0.20f;
                break;
            case 4:
                speedEnemySlow = 0.25f;
                break;
        }


        mTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (moveAroudChar)
        {
            PlayerController player = PlayerController.Instance;
            // Builds a facing from the player toward the enemy with Vector3.back as up, then
            // zeroes x and y so only the z and w parts are kept.
            rote = Quaternion.LookRotation(transform.position - player.transform.position, Vector3.back);
            rote.x = 0;
            rote.y = 0;
            timeAround += Time.deltaTime;
            // Turns toward the player only for the first 4 seconds, at up to 200 degrees per
            // second; after that the heading stays fixed.
            if (timeAround < 4)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rote, Time.deltaTime * 200 * 1);
            }
            // vectorDown is a child one unit below, so it moves with the enemy and the enemy keeps
            // flying along its own local down direction at 5 units per second.
            transform.position = Vector3.MoveTowards(transform.position, vectorDown.transform.position, Time.deltaTime * 5);
            // kiểm tra control
            Vector3 viewpos = gameObject.transform.position;
            viewpos.z = Camera.main.transform.position.z;
            Vector2 screenPos = Camera.main.WorldToViewportPoint(viewpos);
            // The run ends once the enemy is more than 20% of the view past any edge; for example,
            // a viewport y of 1.25 passes 1.2 and triggers EndMoveAroundChar.
            if (  screenPos.y>1.2f || screenPos.y < -0.2 || screenPos.x>1.2f || screenPos.x < -0.2)
            {
                moveAroudChar = false;
                EndMoveAroundChar();
                timeAround = 0;
            }
        }

    }


    public void StartFly(Vector3[] paths, bool loopPath, bool isCuver, float durationMove, bool hitTofly, float durationHit, bool jumpToChar,
        float delayJump, bool moveToChar, float durationMoveToChar, bool newType, float delayTimeStart, bool isSquidMove, float timeDelayMoveSquid,
        float durationSquidMove, float durationBetweentSquidMove, bool isMoveRound, bool isLoopMoveAroud, float delayStartMoveAround,
        float delayNextMoveAround, float nextSwad, bool isSwapped, bool isMoveType2,
        float durationNextPointV2, float durationTransit, float durationMove2, float speedMove2, Vector3[] pathsV2, int isNewApear,
        bool isSwappedEnemy, float durationSwap, int totalPointSwapp, int[] pathsIDSwap, int idSwapp, bool isTeleEnemy,
        float timeBetwenMove, float durationMoveTele, float flyEndless = 0, float timedelayFlyEndless = 5)
    {
        // Kills tweens and cancels Invoke timers from any earlier run, so old callbacks cannot
        // restart behaviour on a reused object.
        mTransform.DOKill();
        CancelInvoke();
        checkHit = false;
        this.paths = paths;
        this.delayTimeStart = delayTimeStart;
        this.loopPath = loopPath;
        this.isCuver = isCuver;
        this.durationMove = durationMove;
        this.hitTofly = hitTofly;
        this.durationHit = durationHit;
        this.jumpToChar = jumpToChar;
        this.delayJump = delayJump;
        this.moveToChar = moveToChar;
        this.durationMoveToChar = durationMoveToChar;
        this.newType = newType;
        this.flyEndless = flyEndless;

        this.isSquidMove = isSquidMove;
        this.timeDelayMoveSquid = timeDelayMoveSquid;
        this.durationSquidMove = durationSquidMove;
        this.durationBetweentSquidMove = durationBetweentSquidMove;
        this.isMoveRound = isMoveRound;
        this.isLoopMoveAroud = isLoopMoveAroud;
        this.delayStartMoveAround = delayStartMoveAround;
        this.delayNextMoveAround = delayNextMoveAround;
        this.nextSwad = nextSwad;
        this.isSwapped = isSwapped;

        this.isMoveType2 = isMoveType2;
        this.durationNextPointV2 = durationNextPointV2;
        this.durationTransit = durationTransit;
        this.durationMove2 = durationMove2;
        this.speedMove2 = speedMove2;
        this.pathsV2 = pathsV2;
        this.isNewApear = isNewApear;
        this.isSwappedEnemy = isSwappedEnemy;
        this.durationSwap = durationSwap;
        this.totalPointSwapp = totalPointSwapp;
        this.pathsIDSwap = pathsIDSwap;
        this.idSwapp = idSwapp;
        this.isTeleEnemy = isTeleEnemy;
        this.timeBetwenMove = timeBetwenMove;
        this.durationMoveTele = durationMoveTele;

        currentSwapp = 0;
        nextPosision = 1;
        delayFlyEndless = timedelayFlyEndless;
        startCheckStun = false;
        isHaveFire = false;
        moveAroudChar = false;
        if (!isTeleEnemy)
        {
            // Teleport enemies skip this snap because StartTeleMove places them itself after its
            // effect delay.
            mTransform.position = paths[0];
        }

        // Each call adds a new child one unit below; the fly-around in Update steers toward it.
        var objDownMove = new GameObject();
        objDownMove.transform.SetParent(this.transform);
        objDownMove.transform.localPosition = new Vector3(0, -1, 0);
        vectorDown = objDownMove.transform;

        CancelInvoke();

        Move();
    }

    void Move()
    {
        if (isTeleEnemy)
        {
            StartCoroutine(StartTeleMove());
            return;
        }
        // isNewApear selects the entry: 0 follows the path, 1 teleports to the last point, 2
        // scales in at the last point. loopPath forces the path mode, and any other value without
        // loopPath starts no movement.
        if (isNewApear == 0 || loopPath)
        {
            var pathType = PathType.Linear;
            if (isCuver)
            {
                pathType = PathType.CatmullRom;
            }
            if (loopPath && !isMoveType2)
            {
                // With 1000 restart loops, EndMove runs only after every loop has finished.
                mTransform.DOPath(paths, durationMove, pathType, PathMode.Ignore).SetEase(Ease.Linear).SetLoops(1000, LoopType.Restart).OnComplete(EndMove);
            }
            else
            {

                if (isSwappedEnemy)
                {
                    // Swap enemies cannot be hit while entering; EndMove turns the collider back
                    // on when they register for swapping.
                    transform.GetComponent<BoxCollider2D>().enabled = false;
                }
                mTransform.DOPath(paths, durationMove, pathType, PathMode.Ignore).SetEase(Ease.Linear).OnComplete(CheckMoveV2);

            }
        }
        else if (isNewApear == 1 && !loopPath)
        {
            int countPath = paths.Length;
            StartCoroutine(TeleApear(countPath));
        }
        else if (isNewApear == 2 && !loopPath)
        {
            int countPath = paths.Length;
            StartCoroutine(ScaleApear(countPath));
        }
    }
    private IEnumerator StartTeleMove()
    {
        // Waits durationMove minus 1 second, floored at 0. For example, durationMove 3 waits 2
        // seconds, then 0.2 seconds more after the effect spawns.
        yield return new WaitForSeconds(durationMove <= 1 ? 0 : (durationMove - 1));
        Vector3 posSpawn = paths[nextPosision - 1];
        Transform trans = PoolUtils.Spawn("FxEnemyTele", posSpawn, mTransform.rotation);
        yield return new WaitForSeconds(0.2f);
        this.transform.position = paths[nextPosision - 1];
        MoveTele();
    }
    public void MoveTele()
    {
        (transform.DOMove(paths[nextPosision], durationMoveTele).SetEase(Ease.Linear)).OnComplete(() =>
        {
            enemeGunCtr.SetAnim(1);
        });
        nextPosision++;
        // Wraps the route. With 3 points, successive calls move to points 1, 2 and then 0.
        if (nextPosision >= paths.Length)
        {
            nextPosision = 0;
        }
    }
    IEnumerator ScaleApear(int count)
    {
        yield return new WaitForSeconds(durationMove);
        // The collider stays off while the enemy shrinks from scale 10 to 1 over 0.4 seconds, and
        // comes back just before EndMove.
        this.transform.GetComponent<BoxCollider2D>().enabled = false;
        transform.position = paths[count - 1];
        this.transform.localScale = new Vector3(10, 10, 1);
        transform.DOScale(new Vector3(1, 1, 1), 0.4f).OnComplete(() =>
        {
            this.transform.GetComponent<BoxCollider2D>().enabled = true;
            EndMove();
        });
    }

    IEnumerator TeleApear(int count)
    {
        // Uses the same delay as StartTeleMove; the enemy appears at the last path point 0.2
        // seconds after the effect.
        yield return new WaitForSeconds(durationMove <= 1 ? 0 : (durationMove - 1));
        Vector3 posSpawn = paths[count - 1];
        Transform trans = PoolUtils.Spawn("FxEnemyTele", posSpawn, mTransform.rotation);
        yield return new WaitForSeconds(0.2f);
        this.transform.position = paths[count - 1];
        EndMove();
    }

    void CheckMoveV2()
    {
        if (isMoveType2)
        {
            // Scheduled by name, so CancelInvoke in StartFly or OnDisable also drops a pending
            // second path.
            Invoke("MoveType2", durationTransit);
        }
        else
        {
            EndMove();
        }
    }

    void MoveType2()
    {
        var pathT = PathType.Linear;
        if (isCuver)
        {
            pathT = PathType.CatmullRom;
        }
        // In loop mode Move runs again after the second path, and through CheckMoveV2 this
        // alternates between paths and pathsV2 without end.
        if (loopPath)
        {
            // First tweens to the start of pathsV2 over durationNextPointV2, then follows the path
            // over durationMove2.
            transform.DOMove(pathsV2[0], durationNextPointV2).OnComplete(() =>
            {
                transform.DOPath(pathsV2, durationMove2, pathT, PathMode.Ignore).SetEase(Ease.Linear).OnComplete(Move);
            });
        }
        else
        {
            transform.DOMove(pathsV2[0], durationNextPointV2).OnComplete(() =>
            {
                transform.DOPath(pathsV2, durationMove2, pathT, PathMode.Ignore).SetEase(Ease.Linear).OnComplete(EndMove);
            });
        }
    }

    void EndMove()
    {
        // Attack hand-offs are checked in order and the first match returns. Type 12 fires at
        // once, while the fast, teleport and fly attacks start only when x is within ±3.5.
        if (enemy.typeEnemy == 12)
        {
            enemy.FireAimAttack();
            return;
        }
        if (enemy.isFast)
        {
            if (mTransform.position.x >= -3.5f && mTransform.position.x <= 3.5f)
            {
                // posReturn is moved under this enemy's parent before the attack starts,
                // presumably so it stays put while the enemy moves.
                if (enemy.posReturn != null)
                {
                    enemy.posReturn.SetParent(mTransform.parent);
                }
                enemy.StartFastAttack();
                return;
            }

        }
        if (!enemy.isShield && enemy.isTeleAttack)
        {
            if (mTransform.position.x >= -3.5f && mTransform.position.x <= 3.5f)
            {
                if (enemy.posReturn != null)
                {
                    enemy.posReturn.SetParent(mTransform.parent);
                }
                enemy.StartTeleAttack();
                return;
            }

        }
        if (enemy.isFlyAttack)
        {
            if (mTransform.position.x >= -3.5f && mTransform.position.x <= 3.5f)
            {
                if (enemy.posReturn != null)
                {
                    enemy.posReturn.SetParent(mTransform.parent);
                }
                enemy.StartFlyAttack();
                return;
            }
        }
        // From here the entry is over and type 20 bullets may stun.
        startCheckStun = true;
        if (moveToChar)
        {
            MoveToChar();
        }
        else
        {
            // Only the first matching flag starts a behaviour; flyEndless is scheduled on top of
            // any of them.
            if (hitTofly)
            {
                checkHit = true;
            }
            else if (jumpToChar)
            {
                Invoke("Jump", delayJump);
            }
            else if (isSwapped)
            {
                Debug.Log("Swapped ===============");
                Swapped();
            }
            else if (isMoveRound)
            {
                Invoke("MoveAroundChar", delayStartMoveAround);
            }
            else if (isSquidMove)
            {
                Invoke("DoSquidMove", timeDelayMoveSquid);
            }
            else if (isSwappedEnemy) // swap
            {
                // Records this enemy's local position under idSwapp so other swap enemies can move
                // to it when the SwappedEnemy event fires.
                GAMESTATE.listSwappEne.Add(idSwapp, this.transform.localPosition);
                transform.GetComponent<BoxCollider2D>().enabled = true;
                EventManager.AddListener("SwappedEnemy", DoSwappEnemy);
            }

            if (flyEndless > 0)
            {
                // Starts an endless jump cycle; later jumps are scheduled by EndMoveLocal using
                // delayFlyEndless.
                Invoke("Jump", flyEndless + 1);
            }
        }
    }

    public void DoSwappEnemy()
    {
        // Each event moves the enemy to the position recorded for pathsIDSwap[currentSwapp], then
        // repeats 1 second after arriving. When that id is missing, no move is made and the chain
        // stops.
        if (GAMESTATE.listSwappEne.TryGetValue(pathsIDSwap[currentSwapp], out Vector3 posSwap))
        {
            transform.DOLocalMove(posSwap, durationSwap).OnComplete(() =>
            {
                Invoke("DoSwappEnemy", 1);
            });
        }
        // The index advances even when no position was found. With totalPointSwapp 3, it cycles 0,
        // 1, 2, 0.
        currentSwapp++;
        if (currentSwapp >= totalPointSwapp)
        {
            currentSwapp = 0;
        }
    }

    void DoSquidMove()
    {
        Vector3 tem = PlayerController.Instance.gameObject.transform.position;
        // Aims at a point up to 2 units either way from the player on x and y, at z 0.
        var rdomX = UnityEngine.Random.RandomRange(-2f, 2f);
        var rdomY = UnityEngine.Random.RandomRange(-2f, 2f);
        tem = new Vector3(tem.x + rdomX, tem.y + rdomY, 0);
        rote = Quaternion.LookRotation(transform.position - tem, Vector3.back);
        rote.x = 0;
        rote.y = 0;

        // Turns for 0.5 seconds before dashing, so the dash follows the new facing.
        transform.DORotateQuaternion(rote, 0.5f).OnComplete(() =>
        {
            MoveSquid(tem);
        });
    }

    void MoveSquid(Vector3 tem)
    {
        float ran = UnityEngine.Random.RandomRange(0.8f, 1.1f);
        // Scales the distance by 0.8 to 1.1, so the dash stops short of the aim point or passes it
        // slightly.
        Vector3 tem2 = (tem - this.transform.position) * ran;
        tem2 += this.transform.position;
        // kiểm tra tọa độ
        if (tem2.x < -3.8f)
        {
            float duCheck1 = (tem2.x + 3.8f);
            tem2.y = tem2.y - duCheck1;
            tem2.x = -3.8f;
        }
        else if (tem2.x > 3.8f)
        {
            float duCheck2 = (tem2.x - 3.8f);
            tem2.y = tem2.y - duCheck2;
            tem2.x = 3.8f;
        }
        // Clamps y to ±6.27 the same way, moving the overflow onto x.
        if (tem2.y < -6.27f)
        {
            float du2Check1 = (tem2.y + 6.27f);
            tem2.x = tem2.x - du2Check1;
            tem2.y = -6.27f;
        }
        else if (tem2.y > 6.27f)
        {
            float du2Check2 = (tem2.y - 6.27f);
            tem2.x = tem2.x - du2Check2;
            tem2.y = 6.27f;
        }
        (transform.DOMove(tem2, durationSquidMove + UnityEngine.Random.Range(-0.5f, 0.5f)).SetEase(Ease.InOutQuad)).OnComplete(() =>
        {
            Invoke("DoSquidMove", durationBetweentSquidMove);
        });
    }

    public void Swapped()
    {
        swapping = false;
        // Clears the flag so siblings may choose this enemy, then waits nextSwad seconds before
        // the next swap.
        Invoke("Swapping", nextSwad);
    }

    public void Swapping()
    {
        swapping = true;
        Transform tfParent = gameObject.transform.parent;
        EnemyFly enemyApcoalyptic = new EnemyFly();
        // With fewer than 2 children under the parent, an active enemy returns without scheduling
        // another swap, so the swap cycle ends.
        if (tfParent.GetChildCount() < 2 && gameObject.activeInHierarchy)
        {
            return;
        }
        // Tries up to one random pick per child. Random.Range with ints excludes the maximum, and
        // setting i to the count ends the loop after the first acceptable sibling.
        for (int i = 0; i < tfParent.GetChildCount(); i++)
        {
            int indexRamdom = UnityEngine.Random.Range(0, tfParent.GetChildCount());
            enemyApcoalyptic = tfParent.GetChild(indexRamdom).GetComponent<EnemyFly>();

            // Enemies that swap on their own, the previous pick and siblings already swapping are
            // skipped.
            if (enemyApcoalyptic != null && !enemyApcoalyptic.isSwapped && indexRamdom != lastIndexSwapped && !enemyApcoalyptic.swapping)
            {
                enemyApcoalyptic.swapping = true;
                lastIndexSwapped = indexRamdom;
                i = tfParent.GetChildCount();
            }
        }
        if (enemyApcoalyptic != null && gameObject.activeInHierarchy)
        {
            Vector3 endPointLocal = enemyApcoalyptic.gameObject.transform.localPosition;
            float dist = Vector3.Distance(endPointLocal, transform.localPosition);
            // Distances above 1.5 become 2, so the jump lasts at most 2 / 1.1, about 1.82 seconds;
            // a distance of 1 lasts about 0.91 seconds.
            if (dist > 1.5f)
            {
                dist = 2;
            }
            Vector3 opLocal = transform.localPosition;
            // This enemy jumps to the partner's spot while the partner jumps to this one with the
            // same duration, and finishing schedules the next swap.
            transform.DOLocalJump(endPointLocal, 1, 1, dist / 1.1f, false).SetEase(Ease.OutSine).OnComplete(Swapped);
            if (enemyApcoalyptic != null)
            {
                enemyApcoalyptic.OpSwapping(opLocal, dist);
            }

        }
        else
        {
            Swapped();
        }
    }

    public void OpSwapping(Vector3 opLocal, float dist)
    {
        transform.DOLocalJump(opLocal, 1, 1, dist / 1.1f, false).SetEase(Ease.OutSine).OnComplete(() => { swapping = false; });
    }

    void EndMoveAroundChar()
    {
        // Restarts from y 10 at the same x and z 0, then tweens back to the saved local position
        // over 1 second.
        this.transform.position = new Vector3(this.transform.position.x, 10, 0);
        this.transform.rotation = new Quaternion(0, 0, 0, 0);
        transform.DOLocalMove(localPos, 1);
        if (isLoopMoveAroud)
        {
            Invoke("MoveAroundChar", delayNextMoveAround);
        }

    }
    void MoveAroundChar()
    {
        // Saves the return point; Update runs the fly-around while moveAroudChar is true.
        localPos = this.transform.localPosition;
        moveAroudChar = true;
    }

    void MoveToChar()
    {
        var player = PlayerController.Instance;
        if (player != null)
        {
            if (newType)
            {
                // Aims 3 units above the player's TransformPref. A y above 6.4 is set to 6.2, so a
                // player at y 4 gives a target of 6.2, with x varied by up to 0.8.
                Vector3 endPoint = player.TransformPref.position;
                endPoint.y += 3;
                if (endPoint.y > 6.4f)
                {
                    endPoint.y = 6.2f;
                }
                endPoint.x += UnityEngine.Random.Range(-0.8f, 0.8f);

                // Random.Range with ints returns -1 or 0 here, so each leg takes
                // durationMoveToChar or one second less. The chase keeps going by calling itself
                // when each leg ends.
                mTransform.DOMove(endPoint, durationMoveToChar + UnityEngine.Random.Range(-1, 1)).SetEase(Ease.InOutQuad).OnComplete(MoveToChar);
            }
            else
            {
                mTransform.DOMove(player.TransformPref.position, durationMoveToChar + UnityEngine.Random.Range(-1, 1)).SetEase(Ease.Linear).OnComplete(MoveToChar);
            }
        }
        else
        {
            // With no player instance, the chase tries again in 3 seconds.
            Invoke("MoveToChar", 3);

        }
    }

    void Jump()
    {
        // Saves the spot that EndJump returns to.
        localPos = mTransform.localPosition;
        var player = PlayerController.Instance;

        if (player != null)
        {
            // The jump lasts durationHit × (1 + speedEnemySlow − 0.2 × difficulty). For example,
            // durationHit 2, slow 0.15 and difficulty 1 give 2.3 − 0.4 = 1.9 seconds. The jump
            // height is the current y plus 1.
            mTransform.DOJump(player.TransformPref.position, mTransform.position.y + 1, 1, durationHit * speedEnemySlow + durationHit - GameManager.difficultLevelCampaign * 2 / 10f * durationHit).SetEase(Ease.OutSine).OnComplete(EndJump);
        }

    }

    #region Stun

    public void Stun(float delay)
    {
        if (checkStun)
        {
            return;
        }
        // Pauses every DOTween tween on this transform. Invoke timers keep running.
        mTransform.DOPause();
        checkStun = true;
        Invoke("CancelStun", delay);
    }

    public void CancelStun()
    {
        mTransform.DOPlay();
        checkStun = false;
    }
    #endregion

    #region Frozen
    bool isHaveFire = false;
    public void BeFrozen(float delay)
    {
        if (enemy.checkFrozen)
        {
            return;
        }
        // Spawns the effect half a unit above the enemy.
        PoolUtils.Spawn("EffHitBull8Skin1", this.mTransform.position + Vector3.up / 2, Quaternion.identity);
        // Fire is switched off during the freeze and restored by CancelFrozen.
        if (enemy.isFire)
        {
            isHaveFire = true;
            enemy.isFire = false;
        }
        if (enemy.boss)
        {
            // A boss pauses its bossMove transform and shows no frozen object. Other enemies pause
            // this transform.
            enemy.bossMove.mTransform.DOPause();
        }
        else
        {
            mTransform.DOPause();
            enemy.ShowFrozen();
        }
        enemy.checkFrozen = true;
        Invoke("CancelFrozen", delay);
    }

    public void CancelFrozen()
    {
        // When the enemy object is inactive, this returns before anything is restored, including
        // checkFrozen.
        if (!enemy.gameObject.activeInHierarchy) return;
        mTransform.DOPlay();
        PoolUtils.Spawn("EffHitBull7", this.mTransform.position, Quaternion.identity);
        if (isHaveFire)
        {
            enemy.isFire = true;
            enemy.ActiveFire();
        }
        if (enemy.boss)
        {
            enemy.bossMove.mTransform.DOPlay();
        }
        else
        {
            enemy.frozenObj.SetActive(false);
            enemy.StartAnim();
        }
        enemy.checkFrozen = false;
    }
    #endregion

    void EndJump()
    {
        // Returns to the spot saved in Jump over 1 second. EndMoveLocal then arms the next jump or
        // hit trigger.
        mTransform.DOLocalMove(localPos, 1).OnComplete(EndMoveLocal);
    }

    void EndMoveLocal()
    {
        if (jumpToChar)
        {
            Invoke("Jump", delayJump);
        }
        if (hitTofly)
        {
            checkHit = true;
        }
        if (flyEndless > 0)
        {
            Invoke("Jump", delayFlyEndless);
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("bull"))
        {
            var bull = collider.gameObject.GetComponent<BulletController>();
            if (checkHit)
            {

                // An armed enemy jumps once on the first bullet hit, and the next jump needs
                // re-arming by EndMoveLocal.
                Jump();
                checkHit = false;
            }
            // The stun length depends on ItemManager.indexSkinSpaceship7: 1 gives 1 second, 2
            // gives 1.5 seconds and any other value gives 0.5 seconds.
            if (bull.GetTypeBullet() == 20 && startCheckStun)
            {
                var indexSkinSpaceship7 = ItemManager.indexSkinSpaceship7;
                if (indexSkinSpaceship7 == 1)
                {
                    Stun(1);
                }
                else if (indexSkinSpaceship7 == 2)
                {
                    Stun(1.5f);
                }
                else
                {
                    Stun(0.5f);
                }
            }
            else if (bull.GetTypeBullet() == 200)
            {
                // Bosses stay frozen for 2 seconds and other enemies for 3.
                if (enemy.boss)
                {
                    BeFrozen(2f);
                }
                else
                {
                    BeFrozen(3f);
                }

            }
        }
    }

    public void TakeDmg()
    {
        // Fires the same one-time armed jump as a bullet hit does.
        if (checkHit)
        {
            Jump();
            checkHit = false;
        }
    }
}
