/*
 * A boss part built on Enemy. Incoming damage is scaled, copied onto the parent module's hp,
 * flashed red and reported to the boss controller, and it can push the boss into its next phase.
 * When BossDes runs, a module with a parent is disabled in place: its hit box turns off, an
 * explosion and burning effect play, and listed objects and components are toggled. A root module
 * instead falls through to Enemy's BossDes, and in both cases living children are forced to die.
 * Start links each child to this module, and every enable replays the awake tweens and registers a
 * shot to disable in the boss's current phase.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class MGBaseModule : Enemy {
    /// <summary>
    /// White with zero alpha, so flash sprites are invisible at rest; FlashOnHit also fades back to
    /// zero alpha.
    /// </summary>
    public static Color COLOR_FLASH_OFF = new Color(1f, 1f, 1f, 0f);

    [Header("[ BASE MODULE ]")]
    public string moduleId;
    public UnityEvent invokeOnDes;
    public float hpBarEnableDelay = 0f;
    /// <summary>
    /// Running total of damage as a positive number: AddHealth(-30) adds 30.
    /// </summary>
    public float damageTaken = 0f;
    /// <summary>
    /// Fraction of maxHp, for example 0.5; zero turns off the phase check in OnHpChanged.
    /// </summary>
    public float percToChangePhase = 0f;
    public string[] disablePathStateOnDes;
    public MGBaseModule[] pairedModules;
    public float parentHealthShare;

    public bool isDead = false;//Is already dead?
    public bool isCritical = false;//Invoke boss death when dead?
    [HideInInspector]
    public bool isDestroyed = false;
    [HideInInspector]
    public MGBaseModule parentModule;//Determines when to invoke boss death
    public MGBaseModule[] childModules;

    public SpriteRenderer hitFlash;
    public SpriteRenderer hitFlash2;
    public Collider2D hitBox;
    public GameObject objDisabled;

    /// <summary>
    /// Cap written into the burning effect each time DisableModule plays it.
    /// </summary>
    private static int maxBurnParticles = 50;
    public GameObject prefabBurning;
    public ParticleSystem effectBurning;
    public Transform placeholderBurning;

    public GameObject weapon;

    public MGAttachTransform[] phaseDisableAnimOverride;
    
    public MGBossController parentBossController;
    public MGTweener[] awakeTweens;

    Tweener twnFlash;
    Tweener twnFlash2;

    MGAttachTransform currentAnimOverride;
    /// <summary>
    /// Phase index used by the phase check in OnHpChanged; -1 turns that check off.
    /// </summary>
    public int myPhase = -1;
    /// <summary>
    /// When false, DisableModule also deactivates this GameObject.
    /// </summary>
    public bool onlyDisableOnDead = true;
    public bool isJumper;
    public bool isShieldGen;

    public MonoBehaviour[] disableOnDes;
    public GameObject[] deactivateOnDes;
    public GameObject[] activateOnDes;

    public int[] disableShotsOnDes;
    public Animator directAnim;
    public int[] disableAnimStateOnDes;

    public bool useDirectDesAnim;
    public string playAnimOnDes;
    public bool burnOnDes = true;
    public bool autoDesAnim = false;
    /// <summary>
    /// Scales only damage (negative deltas): with 0.5, a delta of -20 becomes -10, and healing is
    /// left unchanged.
    /// </summary>
    public float dmgRecvMult = 1f;
    /// <summary>
    /// Shot index that InitModule adds to the boss's disabled shots for the current phase; -1 adds
    /// none.
    /// </summary>
    public int disableShotOnEnable = -1;
    public int enableShotOnDes = -1;
    [Tooltip("If this is greater than -1, "
        +"it will be included as a main shot of such phase, "
        +"the less main shots remain, the less chance boss is gonna switch back to main shots")]
    public int phaseMainShot = -1;
    [Tooltip("If true, maxHP won't be affected by DistributeHealth from MGBossController. Used for world boss.")]
    public bool isMaxHPFixed = false;
    /// <summary>
    /// Takes hp from the data and raises maxHp only when the new hp exceeds it, so maxHp never
    /// drops here: maxHp 100 and hp 150 gives maxHp 150.
    /// </summary>
    public void Multi_SetModuleData(MGModuleData mData) {
        hp = mData.hp;
        if(maxHp < hp) {
            maxHp = hp;
        }
    }

    /// <summary>
    /// Hides the bar, then shows it again after hpBarEnableDelay seconds.
    /// </summary>
    IEnumerator DelayEnableHpBar() {
        healthBar.gameObject.SetActive(false);
        yield return new WaitForSeconds(hpBarEnableDelay);
        healthBar.gameObject.SetActive(true);
    }

    protected override void Start() {
        base.Start();

        if (healthBar != null && healthBar.gameObject.activeSelf && hpBarEnableDelay > 0f) {
            StartCoroutine(DelayEnableHpBar());
        }

        Init();
    }
    /// <summary>
    /// Children get their parentModule link only when this runs, from Start or a direct call, so
    /// parent damage mirroring and child death notices depend on it.
    /// </summary>
    public void Init() {
        foreach (MGBaseModule cm in childModules) {
            cm.parentModule = this;
        }
        if(hitBox == null) {
            hitBox = gameObject.GetComponent<Collider2D>();
        }
        // Falls back to this object's own SpriteRenderer only when the object's name contains
        // "Flash".
        if (hitFlash == null && name.Contains("Flash")) {
            hitFlash = GetComponent<SpriteRenderer>();
        }
        if(hitFlash != null) hitFlash.color = COLOR_FLASH_OFF;
        if (hitFlash2 != null) hitFlash2.color = COLOR_FLASH_OFF;
    }
    /// <summary>
    /// Runs on every enable, so awake tweens replay and the shot disable is registered again each
    /// time.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        foreach (MGTweener mt in awakeTweens) {
            mt.PlayForward(true);
        }
        InitModule();
    }
    /// <summary>
    /// The Contains check keeps the same shot index from being listed twice after repeated enables.
    /// </summary>
    public void InitModule() {
        if(parentBossController != null) {
            parentBossController.InitTmpDisabledShots();
        }
        if(disableShotOnEnable >= 0) {
            if (!parentBossController.tmpDisabledShots[parentBossController.currentPhase].array.Contains(disableShotOnEnable)) {
                parentBossController.tmpDisabledShots[parentBossController.currentPhase].array.Add(disableShotOnEnable);
            }
        }
    }
    /// <summary>
    /// Damage is scaled before base handling, and that scaled delta also goes to parentModule.hp:
    /// with delta -20 and multiplier 0.5, both this module and its parent lose 10.
    /// </summary>
    protected override float OnHpChanged(float delta) {
        if (delta < 0) {
            delta *= dmgRecvMult;
        }
        float result = base.OnHpChanged(delta);

        if (parentModule != null) {
            parentModule.hp += delta;
        }

        if (delta < 0) {
            FlashOnHit();
            if(parentBossController != null) {
                parentBossController.OnModuleGetHit(this);
            }
        }

        //Check phase switch... explicitly
        if (percToChangePhase != 0f && myPhase >= 0) {
            //Check other phase's percent to change
            if (parentBossController.currentPhase != myPhase) {
                // Only while the boss is in a phase other than myPhase: a result of 40 with maxHp
                // 100 gives 0.4, which is below 0.5, so the boss moves to currentPhase + 1.
                if ((result / maxHp) < percToChangePhase) {
                    parentBossController.ChangePhase(parentBossController.currentPhase + 1);
                }
            }
        }

        return result;
    }

    protected override void AddHealth(float delta) {
        base.AddHealth(delta);
        if (delta < 0f) {
            damageTaken -= delta;
        }
    }
    /// <summary>
    /// Does nothing unless canDie is set; child modules are taken down whichever branch runs.
    /// </summary>
    protected override void BossDes() {
        if(!canDie) return;

        if (parentModule != null) {
            DisableModule();
        } else {
            base.BossDes();
        }
        DesChildren();
    }

    /// <summary>
    /// Any running fade is killed first, so each hit restarts from full red instead of stacking
    /// tweens; the color fades to zero alpha over 0.2 seconds. No flash plays while the boss's
    /// cloak is active.
    /// </summary>
    public void FlashOnHit() {
        if (hitFlash == null) return;
        if (parentBossController != null && parentBossController.cloak != null && parentBossController.cloak.isCloaked) return;

        if (twnFlash != null) {
            twnFlash.Kill();
        }
        hitFlash.color = Color.red;
        twnFlash = DOTween.ToAlpha(() => {
            return hitFlash.color;
        }, x => {
            hitFlash.color = x;
        }, 0f, 0.2f);

        // The second flash plays only if its object is active in the hierarchy.
        if(hitFlash2 != null && hitFlash2.gameObject.activeInHierarchy) {
            if(twnFlash2 != null) {
                twnFlash2.Kill();
            }
            hitFlash2.color = Color.red;
            twnFlash2 = DOTween.ToAlpha(() => {
                return hitFlash2.color;
            }, x => {
                hitFlash2.color = x;
            }, 0f, 0.2f);
        }
    }

    /// <summary>
    /// Turns off the override that DisableModule switched on for the phase.
    /// </summary>
    public void ReleaseAnimOverride() {
        if (currentAnimOverride != null) {
            currentAnimOverride.enabled = false;
            currentAnimOverride = null;
        }
    }

    /// <summary>
    /// Skips children that are already dead or at zero hp. For the others it forces canDie and hp
    /// to 0, so CheckDie takes them down even if they were set not to die.
    /// </summary>
    public void DesChildren() {
        foreach (MGBaseModule mc in childModules) {
            if (mc.isDead || mc.hp <= 0) continue;
            mc.canDie = true;
            mc.hp = 0;
            mc.CheckDie();
        }
    }
    /// <summary>
    /// The isDead guard makes this run once. With nonRemote false, the explosion, burning and
    /// parent notice are skipped. Any exception is logged and written to the debug error text
    /// instead of thrown, and the steps after the failing one do not run.
    /// </summary>
    public void DisableModule(bool nonRemote = true) {
        try {
            if (isDead) return;

            isDead = true;
            if (hitBox != null) hitBox.enabled = false;
            if(parentBossController != null) {
                // The override is chosen by the boss's current phase index, and only when the
                // array reaches that index and the entry is set.
                if(phaseDisableAnimOverride.Length > parentBossController.currentPhase && phaseDisableAnimOverride[parentBossController.currentPhase] != null) {
                    currentAnimOverride = phaseDisableAnimOverride[parentBossController.currentPhase];
                    currentAnimOverride.enabled = true;
                }
            }
            if (nonRemote) {
                Transform impact = BulletController.SpawnImpact("Explosion", transform.position, Quaternion.identity, ImpactType.DeadExplosion);
                impact.localScale = new Vector3(4f, 4f, 4f);

                if (burnOnDes) {
                    // The burning effect is created once, parented to this module, and placed at
                    // the placeholder or else at the module's local origin.
                    if(prefabBurning != null && effectBurning == null) {
                        effectBurning = Instantiate(prefabBurning).GetComponent<ParticleSystem>();
                        effectBurning.transform.SetParent(transform);
                        if(placeholderBurning != null) {
                            effectBurning.transform.position = placeholderBurning.position;
                        } else {
                            effectBurning.transform.localPosition = Vector3.zero;
                        }
                    }
                    if(effectBurning != null) {
                        effectBurning.maxParticles = maxBurnParticles;
                        effectBurning.Play(true);
                    }
                }
            }
            if(objDisabled != null) {
                objDisabled.SetActive(true);
            }

            if (!onlyDisableOnDead) {
                gameObject.SetActive(false);
            }

            if(nonRemote) {//Finally, notify also the parent module
                parentModule.OnChildDie(this);
            }
            if(hpBoss != null) {
                // Hides the object two levels above the boss HP bar, not just the bar itself.
                hpBoss.transform.parent.parent.gameObject.SetActive(false);
            }
            if(weapon != null) {
                weapon.SetActive(false);
            }
            foreach(MonoBehaviour mb in disableOnDes) {
                if(mb != null) mb.enabled = false;
            }
            foreach (GameObject go in deactivateOnDes) {
                if (go != null) go.SetActive(false);
            }
            foreach (GameObject ato in activateOnDes) {
                if (ato != null) ato.SetActive(true);
            }

            // A critical module hands the death on to its parent's BossDes.
            if (isCritical) {
                parentModule.BossDes();
            }
        } catch(System.Exception e) {
            Debug.LogError("> EXCEPTION: DisableModule: " + name + " :: " + e);
            if(MGDebugHotkey.instance != null) MGDebugHotkey.instance.txtError.text = "ERROR: DisableModule: " + name + " :: " + e;
        }

    }

    public virtual void OnChildDie(MGBaseModule child) {

    }
    /// <summary>
    /// Sets health to 1 or 0 and lets CheckDie decide the outcome.
    /// </summary>
    public virtual void Kill(bool to1HP) {
        health = (to1HP) ? 1 : 0;
        CheckDie();
    }
    public void Unhide() {
        gameObject.SetActive(true);
    }
    public void Hide() {
        // A dead module is left as it is.
        if(!isDead && gameObject.activeSelf) {
            gameObject.SetActive(false);
        }  
    }
    /// <summary>
    /// A dead module cannot be shown again, but hiding always applies, to the health bar as well.
    /// </summary>
    public void ShowHitBox(bool isShown) {
        if(isShown && isDead) {
            return;
        }
        hitBox.enabled = isShown;
        healthBar.gameObject.SetActive(isShown);
    }

    /// <summary>
    /// With a boss controller, the stun goes to the whole boss instead of this module.
    /// </summary>
    public override void ApplyStun(float duration) {
        if (parentBossController != null) {
            parentBossController.ApplyStun(duration);
        } else {
            base.ApplyStun(duration);
        }
    }
}
