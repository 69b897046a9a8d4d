/*
 * Drives the single pong ball through its Rigidbody2D. StartMoving plays an intro that scales the
 * ball in, then launches it with an impulse and spin after a delay. While moving, Update keeps its
 * speed between minVelocity and maxVelocity and pushes it off near-horizontal paths. Hitting an
 * object named after a goal makes shot fire player or enemy bullets, and any contact plays impact
 * effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MGPongBall : MonoBehaviour {
    public static MGPongBall instance;
    public ParticleSystem psImpact;
    public ParticleSystem psIntro;
    public Rigidbody2D rig;
    float velMag;
    public float curMoveSpeed;
    public float maxVelocity = 15f;
    public float minVelocity = 10f;
    public float moveSpeed = 1f;
    public bool isMoving;

    Tween twnIntro;
    public string playerGoal = "PlayerGoal";
    public string enemyGoal = "EnemyGoal";
    public UbhBaseShot shot;
    public GameObject prefabPlayerBullet;
    public GameObject prefabEnemyBullet;

    public List<MGPongFragment> fragments = new List<MGPongFragment>();
    public Collider2D col;
    public AudioClip acIntro;
    public AudioClip acBounce;
    public float minAngle = 20f;

    void Awake() {
        instance = this;

        if(psIntro != null) {
            psIntro.gameObject.GetOrAddComponent<MGAttachExistance>().target = gameObject;
            // The intro particles are unparented so the ball's scaling to zero does not shrink
            // them.
            psIntro.transform.parent = null;
        }
    }

    void Update() {
        if (isMoving) {
            velMag = rig.velocity.magnitude;
            // A stopped ball is pushed upward, and a slow one eases toward minVelocity at a rate
            // of 2·deltaTime while keeping its direction.
            if (velMag == 0) {
                rig.AddForce(10 * moveSpeed * Vector2.up);
            } else if (velMag < minVelocity) {
                rig.velocity = Vector2.Lerp(rig.velocity, rig.velocity.normalized * minVelocity, Time.deltaTime * 2);
            } 

            rig.velocity = Vector2.ClampMagnitude(rig.velocity, maxVelocity);
            // Vector2.Angle returns 0–180, so this catches paths within minAngle of pointing right
            // and adds vertical force in the direction the ball already travels.
            if (Vector2.Angle(rig.velocity, Vector2.right) < minAngle) {
                rig.AddForce(10 * moveSpeed * (rig.velocity.y < 0 ? Vector2.down : Vector2.up));
            }
        }
    }

    public void StartMoving(float angle, float delay = 2f) {
        if (delay > 0) {
            if (psIntro != null) {
                psIntro.transform.position = transform.position;
                psIntro.Play();
            }

            if (twnIntro != null) {
                if (twnIntro.IsActive()) {
                    twnIntro.Kill();
                }
            }
            transform.localScale = Vector3.zero;
            // With delay 2 the ball stays at zero scale for 1.5 s, then springs to full size over
            // 0.5 s, and the launch waits 2.2 s.
            twnIntro = transform.DOScale(1, delay * 0.25f).SetDelay(delay * 0.75f).SetEase(Ease.OutElastic);
            if(acIntro != null) {
                SoundManager.instance.PlaySoundFx(acIntro);
            }
        }
        StartCoroutine(DelayMoving(angle, delay));
    }

    IEnumerator DelayMoving(float angle, float delay) {
        yield return new WaitForSeconds(delay * 1.1f);
        isMoving = true;
        curMoveSpeed = moveSpeed;
        // Rotation 0 makes transform.up point straight up, so angle sets the launch direction.
        transform.rotation = Quaternion.Euler(0, 0, angle);
        rig.AddForce(transform.up * moveSpeed * 0.25f, ForceMode2D.Impulse);
        rig.AddTorque(MGUtils.GetRandomPosOrNeg(3f, 6f), ForceMode2D.Impulse);
    }

    public void StopMoving() {
        isMoving = false;
        rig.velocity = Vector2.zero;
        rig.angularVelocity = 0;
    }

    void OnCollisionEnter2D(Collision2D collision) {
        // Goals are recognised by GameObject name. The enemy goal loads player bullets and the
        // player goal loads enemy bullets.
        if(collision.gameObject.name == enemyGoal) {
            OnGoal(true);
        } else if (collision.gameObject.name == playerGoal) {
            OnGoal(false);
        }

        if (collision.contacts.Length > 0) {
            if (psImpact != null) {
                psImpact.transform.position = collision.contacts[0].point;
                psImpact.Play();
            }
            if(acBounce != null) {
                SoundManager.instance.PlaySoundFx(acBounce);
            }
        }
    }

    public void OnGoal(bool isEnemyGoal) {
        if (isEnemyGoal) {
            MGDebug.Log(DevId.Thanh, "Pong hits enemy's goal!");
            if (shot != null) {
                shot._BulletPrefab = prefabPlayerBullet;
            }
        } else {
            MGDebug.Log(DevId.Thanh, "Pong hits player's goal!");
            if (shot != null) {
                shot._BulletPrefab = prefabEnemyBullet;
            }
        }

        if (shot != null) {
            shot.Shot();
        }
    }
}
