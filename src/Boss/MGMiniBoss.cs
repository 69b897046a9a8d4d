/*
 * Runs a mini boss. On a cooldown, while the player is inside a view cone and the animator shows
 * the clip "P0_S0", it plays a random skill clip from "P0_S1" to "P0_S{skills}". Animation events
 * call OnFire and OnStopFire to fire named shots or shot controllers, and OnEnableObject and
 * OnDisableObject to toggle child objects found by path.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGMiniBoss : MonoBehaviour
{
    public Animator anim;
    public int skills;
    public UbhBaseShot[] shots;
    public UbhShotCtrl[] ctrls;
    public float viewAngle = 45, actionGap = 5;
    float curActionGap;
    private Dictionary<string, GameObject> objectCache = new Dictionary<string, GameObject>();

    #region Main Methods
    void Awake() {
        if(this.anim == null) {
            this.anim = this.GetComponentInChildren<Animator>();
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable() {
        // The cooldown resets on every enable, so the boss waits actionGap seconds before its
        // first skill.
        this.curActionGap = this.actionGap;
    }

    public bool IsTargetInRange() {
        bool res = false;
        // Measures the angle between the boss's up axis and the direction to the player; a
        // viewAngle of 45 gives a 90° cone.
        Vector2 v = PlayerController.Instance.transform.position - this.transform.position;
        if (Mathf.Abs(Vector2.Angle(v, this.transform.up)) <= this.viewAngle) {
            res = true;
        }
        return res;
    }

    public string currentClipName {
        get {
            // Returns an empty string while the animator object is inactive, which blocks skills
            // in Update.
            if (!anim.gameObject.activeSelf) {
                return string.Empty;
            }
            AnimatorClipInfo[] clipInfo = anim.GetCurrentAnimatorClipInfo(0);
            if (clipInfo.Length > 0) {
                return clipInfo[0].clip.name;
            }
            return string.Empty;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(this.curActionGap > 0) {
            this.curActionGap -= Time.deltaTime;
        }

        
        string k = this.currentClipName;
        if (this.IsTargetInRange() && k == "P0_S0" && this.curActionGap <= 0 && this.skills > 0) { // animator not running
            // The integer Random.Range excludes its maximum, so skills = 3 picks 1, 2 or 3.
            this.UseSkill(UnityEngine.Random.Range(1, skills + 1));
        }
    }

    public void UseSkill(int id) {
        curActionGap = actionGap;
        anim.Play("P0_S" + id);
    }

    public void OnFire(string id) {
        // Go through shots
        foreach(UbhBaseShot s in this.shots) {
            // The first object whose name matches wins, and shots are searched before controllers;
            // if nothing matches, nothing happens.
            if(s.name == id) {
                s.Shot();
                return;
            }
        }

        // Go through shot controllers
        foreach (UbhShotCtrl sc in this.ctrls) {
            if (sc.name == id) {
                sc.StartShotRoutine();
                return;
            }
        }
        return;
    }
    public void OnStopFire(string id) {
        // Go through shot controllers
        foreach (UbhShotCtrl sc in this.ctrls) {
            if (sc.name == id) {
                sc.StopShotRoutine();
                return;
            }
        }
        return;
    }

    public void OnEnableObject(string objPath) {
        this.GetObject(objPath).SetActive(true);
    }
    public void OnDisableObject(string objPath) {
        this.GetObject(objPath).SetActive(false);
    }

    GameObject GetObject(string path) {
        if (!this.objectCache.ContainsKey(path)) {
            // Looks up the path relative to the boss the first time and caches the result; a
            // missing path fails here.
            this.objectCache.Add(path, this.transform.Find(path).gameObject);
        }
        return this.objectCache[path];
    }
    #endregion
}
