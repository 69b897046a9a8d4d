/*
 * Steers the player automatically. In normal play it lays a grid of trigger sensors over the
 * screen and switches off sensors that enemy bullets are about to cross or that touch danger
 * layers. It then moves the player to the nearest sensor still enabled. During the pong game it
 * instead slides the player along the front shield's line toward where the ball will cross it.
 * DelayInit must build the grid before Update acts, Update calls GetNearestSafePos only once the
 * player reaches its target, and disabled sensors come back after ReactiveSensor's delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGPlayerAI : MonoBehaviour
{
    public int sensorCount = 20;
    public LayerMask sensorLayer;
    public float moveSpeed = 100;
    public float screenWidth = 7;
    public float screenHeight = 12.5f;
    public float sensitivity = 15f;
    public float sensorHeight = 1f;
    public float delayReactive = 0.2f;

    List<BoxCollider2D> sensors;
    float halfScreenWidth;
    EBull[] enemyBullets;
    UbhObjectPool uop;
    public LayerMask layerDanger;
    public int rowCount;
    public Vector2 defaultBoxCastSize = new Vector2(0.3f, 0.3f);
    /// <summary>
    /// Keyed by bullet. A velocity here is the displacement between two RefreshBullets calls, not
    /// units per second.
    /// </summary>
    Dictionary<EBull, Vector3> bullVelocity = new Dictionary<EBull, Vector3>();
    Dictionary<EBull, Vector3> bullPos = new Dictionary<EBull, Vector3>();

    Vector3 targetPos;
    List<Collider2D> safeZones;
    float sensorWidth;

    private void Start() {
    }

    BoxCollider2D CreateSensor(float sensorWidth) {
        BoxCollider2D boxCol = new GameObject().AddComponent<BoxCollider2D>();
        var aiSensor = boxCol.gameObject.AddComponent<MGPlayerAI_Sensor>();
        aiSensor.col = boxCol;
        // The owner link lets the sensor read layerDanger and run ReactiveSensor on this
        // component.
        aiSensor.owner = this;
        boxCol.gameObject.name = "Sensor";
        boxCol.transform.SetParent(transform);
        boxCol.transform.ZeroToParent();
        boxCol.size = new Vector2(sensorWidth, sensorHeight);
        boxCol.gameObject.layer = sensorLayer.ToLayer();
        boxCol.isTrigger = true;
        return boxCol;
    }

    void RefreshBullets() {
        enemyBullets = uop.GetComponentsInChildren<EBull>();
        foreach (var b in enemyBullets) {
            if (bullPos.ContainsKey(b)) {
                // A bullet seen for the first time only records its position, so it has no
                // velocity and casts nothing until the next refresh.
                bullVelocity[b] = b.transform.position - bullPos[b];
            }
            bullPos[b] = b.transform.position;
        }
    }

    float pong_cOffset;
    Vector3 pong_impactPoint;
    float pong_offsetRefresh = 1f;
    float pong_tillNextOffset = -1;
    float pong_offset = 1.2f;
    int pong_limitX = 3;
    void Update()
    {
        if(MGPongBall.instance != null && MGPongBall.instance.isMoving) {
            // Intersects the ball's path with a horizontal line through the front shield to find
            // where the ball will arrive.
            Math3d.LineLineIntersection(out pong_impactPoint, MGPongBall.instance.transform.position, MGPongBall.instance.rig.velocity.normalized,
                PlayerController.Instance.frontShield.transform.position, Vector3.right);
            Vector3 pongTargetPos = new Vector3(0, transform.position.y);
            
            // The arrival point is kept within ±3 units, then shifted by a random offset in ±1.2
            // that changes once a second.
            pong_impactPoint.x = Mathf.Clamp(pong_impactPoint.x, -pong_limitX, pong_limitX);
            pongTargetPos = new Vector3(pong_impactPoint.x + pong_cOffset, PlayerController.Instance.transform.position.y);
            if (PlayerController.Instance.transform.position != pongTargetPos) {
                PlayerController.Instance.transform.position =
                    Vector3.Lerp(PlayerController.Instance.transform.position, pongTargetPos, Time.deltaTime * 3 * (MGPongBall.instance.rig.velocity.y < 0 ? 1f : 0.3f));
            }

            if(pong_tillNextOffset > 0) {
                pong_tillNextOffset -= Time.deltaTime;
            } else {
                pong_tillNextOffset = pong_offsetRefresh;
                pong_cOffset = Random.Range(-pong_offset, pong_offset);
            }
            return;
        } else if (MGPongGame.instance != null && MGPongGame.instance.isGameStarted) {
            return;
        }
        if (GameManager.state != GameManager.State.Playing || sensors == null || sensors.Count == 0) {
            return;
        }

        // Unity's Vector3 equality is approximate, so a new target is picked once the player has
        // effectively arrived.
        if (targetPos == PlayerController.Instance.transform.position) {
            GetNearestSafePos();
        }

        if (targetPos != PlayerController.Instance.transform.position) {
            targetPos.x = Mathf.Clamp(targetPos.x, -halfScreenWidth, halfScreenWidth);
            PlayerController.Instance.transform.position =
                Vector3.Lerp(PlayerController.Instance.transform.position, targetPos, Time.deltaTime * moveSpeed);
        }
    }

    void Init() {
    }

    public void GetNearestSafePos() {
        RefreshBullets();

        foreach (var b in enemyBullets) {
            if (bullVelocity.ContainsKey(b)) {
                // Casts a box from the bullet along its last displacement, stretched sensitivity
                // times. A bullet that moved 0.1 since the previous refresh sweeps 1.5 units
                // ahead, and every sensor it crosses goes off for delayReactive seconds.
                RaycastHit2D[] hits = Physics2D.BoxCastAll(b.transform.position, defaultBoxCastSize, 0, bullVelocity[b].normalized,
                    bullVelocity[b].magnitude * sensitivity, sensorLayer);
                foreach (var h in hits) {
                    StartCoroutine(ReactiveSensor(h.collider));
                }
            }
        }

        safeZones = new List<Collider2D>();
        foreach (var b in sensors) {
            if (b.enabled) {
                safeZones.Add(b);
            }
        }

        // Starts at width plus height (19.5 by default) as the largest distance accepted. If no
        // enabled sensor scores below it, targetPos stays unchanged.
        float curDis = screenWidth + screenHeight;
        Collider2D nearestSafeZone = null;
        float curX, curY, totalDis;
        // With a boss present, the score is the horizontal offset from the boss plus the height
        // above one sensor row over the screen bottom (-5.25 by default).
        float yOrigin = -screenHeight / 2 + sensorHeight;
        foreach (var c in safeZones) {
            if (MGBossController.instance != null) {
                curX = Mathf.Abs(c.transform.position.x - MGBossController.instance.anim.transform.position.x);
                curY = Mathf.Abs(c.transform.position.y - yOrigin);
            } else {
                // Without a boss the score is |x| plus signed y, so lower rows score better.
                curX = Mathf.Abs(c.transform.position.x);
                curY = c.transform.position.y;
            }

            totalDis = curX + curY;
            if(curDis > totalDis) {
                curDis = totalDis;
                nearestSafeZone = c;
            }
        }

        if(nearestSafeZone != null) {
            targetPos = nearestSafeZone.transform.position;
        }
    }

    /// <summary>
    /// Disables a sensor for delayReactive seconds, or three times that (0.6 s by default) when x2
    /// is set, then enables it again.
    /// </summary>
    public IEnumerator ReactiveSensor(Collider2D col, bool x2 = false) {
        col.enabled = false;
        yield return new WaitForSeconds((x2 ? 3 : 1) * delayReactive);
        col.enabled = true;
    }

    void OnEnable() {
        StartCoroutine(DelayInit());
    }

    IEnumerator DelayInit() {
        yield return new WaitForEndOfFrame();

        halfScreenWidth = screenWidth / 2;

        uop = FindObjectOfType<UbhObjectPool>();
        // Integer division rounds the count down to an even number, so 21 becomes 20.
        sensorCount = sensorCount / 2 * 2;
        if (sensors != null) {
            foreach (var s in sensors) {
                Destroy(s.gameObject);
            }
        }

        // With the defaults, 20 columns of width 0.35 and floor(12.5 / 1) = 12 rows give 240
        // sensors. The root sits at the bottom-left so the first column's centre is at x = -3.325.
        sensorWidth = screenWidth / sensorCount;
        rowCount = Mathf.FloorToInt(screenHeight / sensorHeight);
        sensors = new List<BoxCollider2D>();
        transform.position = new Vector3(-screenWidth / 2 + sensorWidth / 2, -screenHeight / 2);
        for (int y = 0; y < rowCount; y++) {
            for (int x = 0; x < sensorCount; x++) {
                BoxCollider2D newSensor = CreateSensor(sensorWidth);
                sensors.Add(newSensor);
                // Dividing by the root's world X scale keeps the horizontal world spacing equal to
                // sensorWidth when this object is scaled.
                newSensor.transform.localPosition = new Vector3(x * sensorWidth / transform.lossyScale.x, y * sensorHeight, 0);
            }
        }

        targetPos = transform.position;

        // Replaces any inspector value with the Enemy and EnemyBullet layers.
        layerDanger = LayerMask.GetMask("Enemy", "EnemyBullet");
    }
}
