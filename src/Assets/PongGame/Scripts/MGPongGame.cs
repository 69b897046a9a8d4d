/*
 * Starts and ends the pong mini-game. StartGame centres and launches the ball, moves the boss and
 * player into their pong positions, locks the player's vertical movement, engages shields and
 * delays the colliders. StopGame reverses these, hides the ball and plays the score effect.
 * MGPlayerAI reads isGameStarted to stay idle while the ball is not moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MGPongGame : MonoBehaviour {
    public static MGPongGame instance;
    public bool isGameStarted;
    public MGBossController mgbc;

    Tween twnScaleEnemy;
    public float playerOffsetY = 5;
    public ParticleSystem psStartGame;
    public Animator gameFieldAnim;
    Tween twnStartPosEnemy;
    Tween twnStartPosPlayer;
    public ParticleSystem psScore;
    public GameObject prefabBall;

    float startAngleOffset = 30f; //degree
    public float startDelay = 2f;

    void Awake() {
        instance = this;
        // Creates the ball when none exists, ties it to this object through MGAttachExistance, and
        // hides it if this object is active.
        if (MGPongBall.instance == null) {
            var instantBall = Instantiate(prefabBall);
            MGAttachExistance ae = gameObject.AddComponent<MGAttachExistance>();
            ae.target = instantBall;
            if (gameObject.activeInHierarchy) {
                instantBall.SetActive(false);
            }
        }
    }

    public void StartGame() {
        isGameStarted = true;
        mgbc.anim.SetBool("isPlayingPong", true);
        MGPongBall.instance.transform.position = Vector3.zero;
        var angle0 = false;
        // angle0 is false, so the ball launches within 30 degrees either side of straight up.
        var angle = angle0 ? 180 + Random.Range(-startAngleOffset, startAngleOffset) 
            : MGUtils.FullAngleTo360(Random.Range(-startAngleOffset, startAngleOffset));
        MGPongBall.instance.gameObject.SetActive(true);
        MGPongBall.instance.StartMoving(angle, startDelay);

        if (mgbc != null && mgbc.mgBossMovePong != null) {
            MGUtils.KillTween(twnStartPosEnemy);
            // With startDelay 2, the boss and player slide into place over 1 s.
            twnStartPosEnemy = mgbc.transform.DOMove(new Vector3(0, mgbc.pongOffsetY), startDelay * 0.5f);
            if (mgbc.pongScaleT != null) {
                if (twnScaleEnemy != null) {
                    if (twnScaleEnemy.IsActive()) {
                        twnScaleEnemy.Kill();
                    }
                }
                twnScaleEnemy = mgbc.pongScaleT.DOScale(mgbc.pongScale, 0.5f);
            }
            mgbc.mgBossMovePong.Play();
            mgbc.EngageShield(true);
        }

        // The player's collider stays off during the slide and for another half startDelay after
        // it, 2 s in all by default, while canMove returns as soon as the slide ends.
        PlayerController.Instance.GetComponent<Collider2D>().enabled = false;
        PlayerController.Instance.canMove = false;
        MGUtils.KillTween(twnStartPosPlayer);
        twnStartPosPlayer = PlayerController.Instance.transform.DOMove(new Vector3(0, -playerOffsetY), startDelay * 0.5f)
            .OnComplete(() => {
                PlayerController.Instance.canMove = true;
                StartCoroutine(DelayEnablePlayerCol());
            });
        PlayerController.Instance.canMoveY = false;
        if(PlayerController.Instance.frontShield != null) {
            PlayerController.Instance.frontShield.Engage(true);
        }

        if(psStartGame != null) {
            psStartGame.Play();
        }

        if(gameFieldAnim != null) {
            gameFieldAnim.Play("Show");
        }

        // Ball collisions stay off for startDelay, just before the ball launches at
        // 1.1·startDelay.
        MGPongBall.instance.col.enabled = false;
        StartCoroutine(DelayEnableBallCol());
    }

    IEnumerator DelayEnablePlayerCol() {
        yield return new WaitForSeconds(startDelay * 0.5f);
        PlayerController.Instance.GetComponent<Collider2D>().enabled = true;
    }

    IEnumerator DelayEnableBallCol() {
        yield return new WaitForSeconds(startDelay);
        MGPongBall.instance.col.enabled = true;
    }

    public void StopGame() {
        isGameStarted = false;
        if (mgbc != null && mgbc.mgBossMovePong != null) {
            mgbc.mgBossMovePong.Stop();
            mgbc.EngageShield(false);

            if (mgbc.pongScaleT != null) {
                if (twnScaleEnemy != null) {
                    if (twnScaleEnemy.IsActive()) {
                        twnScaleEnemy.Kill();
                    }
                }
                // Any scale tween still running is killed first, then the boss scale springs back
                // to 1.
                twnScaleEnemy = mgbc.pongScaleT.DOScale(1, 0.5f).SetEase(Ease.OutElastic);
            }
        }

        MGPongBall.instance.StopMoving();
        MGPongBall.instance.gameObject.SetActive(false);
        PlayerController.Instance.canMoveY = true;
        if (PlayerController.Instance.frontShield != null) {
            PlayerController.Instance.frontShield.Engage(false);
        }
        mgbc.anim.SetBool("isPlayingPong", false);

        if (psScore != null) {
            psScore.Play();
        }

        if(gameFieldAnim != null) {
            gameFieldAnim.Play("Hide");
        }
    }
}
