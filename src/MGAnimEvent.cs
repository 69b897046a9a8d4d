/*
 * Receives animation events from a boss's Animator and turns each into an action on the boss
 * controller, its movement, shots, particles, audio, animators or modules. Targets are named by
 * string paths that are resolved through GetObject and cached per component type, and several
 * handlers take a combined "path|value" string split on '|'. Start indexes the shot arrays by
 * GameObject name so OnFire and OnFireGroup can look them up by id. An event with a parentEvent
 * takes that parent's root, shots, tracking target and disabled-state list in Awake, before its
 * own Start builds the dictionaries. Update moves the tracking target sideways while an
 * OnBossTrackX window is open, and most firing and animation handlers do nothing unless the game
 * is Playing and the boss is not jumping.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class MGAnimEvent : MGBaseAnimEvent {
    [Tooltip("If true, this will be treated as a dumb animevent, only used for preview. Skipping Intro and play right into previewAnim.")]
    public bool isPreview;
    public MGAnimEvent parentEvent;
    public Animator[] childAnims;
    /// <summary>
    /// Per child Animator, the state names that OnPlayChildrenAnim skips; filled by
    /// ExcludeChildAnimState.
    /// </summary>
    public Dictionary<Animator, List<string>> childAnimDisabledStates = new Dictionary<Animator, List<string>>();
    public MGBossController owner;
    /// <summary>
    /// State that OnEnable plays at once when isPreview is set.
    /// </summary>
    public string previewAnim = "P0_S0";
    public UbhBaseShot[] baseShots;
    /// <summary>
    /// Built in Start from baseShots, keyed by each shot's GameObject name; OnFire and OnStopShot
    /// look ids up here.
    /// </summary>
    private Dictionary<string, UbhBaseShot> dicBaseShots;
    public UbhShotCtrl[] shotCtrls;
    private Dictionary<string, UbhShotCtrl> dicShotCtrls;
    /// <summary>
    /// Seconds elapsed in the current track-X window; reset to 0 when the window ends or is
    /// released.
    /// </summary>
    private float currentTime;

    /// <summary>
    /// Shot ids that OnFire still allows while owner.isJumping; if this is null or empty, no shot
    /// fires during a jump.
    /// </summary>
    public List<string> jumpingShotIds;

    private AudioSource gotASrc;

    public Transform bossTrackXTarget;
    /// <summary>
    /// When set, the tracking target heads to world X 0 instead of the player's X, and tracking is
    /// released once the window ends.
    /// </summary>
    private bool isTrackXReturning;

    [Tooltip("Idle (S0) anim times range, if the anim play times is greater than max value, it will change phase")]
    public int[] idleRange = new int[] { 1, 2 };

    private MGAnimBase[] anims;
    /// <summary>
    /// Scratch buffer reused by every handler that splits a "path|value" argument.
    /// </summary>
    private string[] splits;
    private Animator gotAnimator;

    [Tooltip("Set manually.")]
    public MGModuleAim[] allModuleAims;

    #region CACHE

    protected Dictionary<string, MGAutoClearEffect> clearEffectCache = new Dictionary<string, MGAutoClearEffect>();
    /// <summary>
    /// Each Get* helper below resolves the path with GetObject once, stores the component it finds
    /// and returns the stored value on later calls. A path therefore keeps pointing at the first
    /// component found, and a missing component is stored as null as well.
    /// </summary>
    protected MGAutoClearEffect GetEffectClear(string path) {
        if (!clearEffectCache.ContainsKey(path)) {
            clearEffectCache.Add(path, GetObject(path).GetComponent<MGAutoClearEffect>());
        }
        return clearEffectCache[path];
    }

    private Dictionary<string, Animator> animatorCache = new Dictionary<string, Animator>();
    protected Animator GetAnimator(string path) {
        if (!animatorCache.ContainsKey(path)) {
            animatorCache.Add(path, GetObject(path).GetComponent<Animator>());
        }
        return animatorCache[path];
    }

    Dictionary<string, MGSimpleAnimGroup> simpleAnimGroupCache = new Dictionary<string, MGSimpleAnimGroup>();
    protected MGSimpleAnimGroup GetSimpleAnimGroup(string path) {
        if (!simpleAnimGroupCache.ContainsKey(path)) {
            simpleAnimGroupCache.Add(path, GetObject(path).GetComponent<MGSimpleAnimGroup>());
        }
        return simpleAnimGroupCache[path];
    }

    private Dictionary<string, UbhBaseShot> shotCache = new Dictionary<string, UbhBaseShot>();
    public UbhBaseShot GetShot(string path) {
        if (!shotCache.ContainsKey(path)) {
            shotCache.Add(path, GetObject(path).GetComponent<UbhBaseShot>());
        }
        return shotCache[path];
    }

    private Dictionary<string, SpriteRenderer> srCache = new Dictionary<string, SpriteRenderer>();
    public SpriteRenderer GetSR(string path) {
        if (!srCache.ContainsKey(path)) {
            srCache.Add(path, GetObject(path).GetComponent<SpriteRenderer>());
        }
        return srCache[path];
    }

    Dictionary<string, MGAnimGroup> animGroupCache = new Dictionary<string, MGAnimGroup>();
    MGAnimGroup GetAnimGroup(string path) {
        if (!animGroupCache.ContainsKey(path)) {
            animGroupCache.Add(path, GetObject(path).GetComponent<MGAnimGroup>());
        }
        return animGroupCache[path];
    }

    Dictionary<string, MGAnimBase> animCache = new Dictionary<string, MGAnimBase>();
    MGAnimBase GetAnim(string path) {
        if (!animCache.ContainsKey(path)) {
            animCache.Add(path, GetObject(path).GetComponent<MGAnimBase>());
        }
        return animCache[path];
    }

    Dictionary<string, ParticleSystem> psCache = new Dictionary<string, ParticleSystem>();
    ParticleSystem GetParticleSystem(string path) {
        if (!psCache.ContainsKey(path)) {
            psCache.Add(path, GetObject(path).GetComponent<ParticleSystem>());
        }
        return psCache[path];
    }

    Dictionary<string, AudioSource> audioCache = new Dictionary<string, AudioSource>();
    AudioSource GetAudio(string path) {
        if (!audioCache.ContainsKey(path)) {
            audioCache.Add(path, GetObject(path).GetComponent<AudioSource>());
        }
        return audioCache[path];
    }

    Dictionary<string, MonoBehaviour> scriptCache = new Dictionary<string, MonoBehaviour>();
    MonoBehaviour GetScript(string path) {
        if (!scriptCache.ContainsKey(path)) {
            scriptCache.Add(path, GetObject(path).GetComponent<MonoBehaviour>());
        }
        return scriptCache[path];
    }

    Dictionary<string, MGModuleAim> moduleAimCache = new Dictionary<string, MGModuleAim>();
    MGModuleAim GetModuleAim(string path) {
        if (!moduleAimCache.ContainsKey(path)) {
            moduleAimCache.Add(path, GetObject(path).GetComponent<MGModuleAim>());
        }
        return moduleAimCache[path];
    }

    Dictionary<string, MGBaseModule> baseModuleCache = new Dictionary<string, MGBaseModule>();
    MGBaseModule GetBaseModule(string path) {
        if (!baseModuleCache.ContainsKey(path)) {
            baseModuleCache.Add(path, GetObject(path).GetComponent<MGBaseModule>());
        }
        return baseModuleCache[path];
    }

    #endregion

    /// <summary>
    /// Indexes baseShots and shotCtrls by GameObject name; null entries in baseShots are skipped.
    /// </summary>
    void Start() {
        dicBaseShots = new Dictionary<string, UbhBaseShot>();
        for (int i = 0; i < baseShots.Length; i++) {
            if (baseShots[i] == null) {
                continue;
            }
            if (dicBaseShots.ContainsKey(baseShots[i].name)) {
                Debug.LogError("ERROR: Duplicated UbhBaseShot name: " + baseShots[i].name);
            }
            dicBaseShots.Add(baseShots[i].name, baseShots[i]);
        }

        dicShotCtrls = new Dictionary<string, UbhShotCtrl>();
        for (int i = 0; i < shotCtrls.Length; i++) {
            if (dicShotCtrls.ContainsKey(shotCtrls[i].name)) {
                Debug.LogError("ERROR: Duplicated UbhShotCtrl name: " + shotCtrls[i].name);
            }
            dicShotCtrls.Add(shotCtrls[i].name, shotCtrls[i]);
        }
    }

    /// <summary>
    /// Last computed tracking position. Vector3.zero doubles as the not-tracking marker, so Update
    /// writes this value to bossTrackXTarget only while it is non-zero.
    /// </summary>
    private Vector3 trackXPos = Vector3.zero;
    public float trackXSpeed = 2f;
    public List<UbhBaseShot> shakingShots = new List<UbhBaseShot>();
    /// <summary>
    /// While trackXDur is positive, steps trackXPos toward the player's X (or toward 0 when
    /// returning) at trackXSpeed units per second, keeping the target's own Y and Z. Example: with
    /// trackXSpeed 2 and a 0.02 s frame, the target moves at most 0.04 units. Once currentTime
    /// passes trackXDur the window closes. A plain track leaves trackXPos set, so the target holds
    /// its last tracked X, while a returning track is released.
    /// </summary>
    void Update() {
        if (trackXDur > 0) {
            Vector3 trackTargetPos = new Vector3(isTrackXReturning ? 0 : PlayerController.Instance.transform.position.x, bossTrackXTarget.position.y, bossTrackXTarget.position.z);
            if (currentTime <= trackXDur) {
                currentTime += Time.deltaTime;
                // On the first frame of a track, the motion starts from where the target already
                // is rather than from the origin.
                if (trackXPos == Vector3.zero) {
                    trackXPos = bossTrackXTarget.position;
                }
                trackXPos = Vector3.MoveTowards(trackXPos, trackTargetPos, Time.deltaTime * trackXSpeed);
            } else {
                currentTime = 0;
                trackXDur = 0;
                if (isTrackXReturning) {
                    ReleaseTrackX();
                }
            }
        }

        // Applied on every frame while trackXPos is non-zero, which includes the frames after a
        // non-returning window has closed.
        if (trackXPos != Vector3.zero) {
            bossTrackXTarget.position = trackXPos;
        }
    }
    #region LOGIC
    /// <summary>
    /// Fires the baseShot registered under id if its object is active; during a jump, only ids
    /// listed in jumpingShotIds fire. A shot listed in shakingShots also calls
    /// owner.ShakeOnce(0.2f).
    /// </summary>
    public void OnFire(string id) {
        if (GameManager.state != GameManager.State.Playing || !dicBaseShots.ContainsKey(id) || (owner.isJumping && (jumpingShotIds == null || !jumpingShotIds.Contains(id)))) {
            return;
        }
        if (dicBaseShots[id].gameObject.activeInHierarchy) {
            dicBaseShots[id].Shot();
            if (shakingShots.Contains(dicBaseShots[id])) {
                owner.ShakeOnce(0.2f);
            }
        }
    }
    /// <summary>
    /// Starts the named shot-controller routine. Unlike OnFire, this is blocked by any jump.
    /// </summary>
    public void OnFireGroup(string id) {
        if (GameManager.state != GameManager.State.Playing || owner.isJumping || !dicShotCtrls.ContainsKey(id)) {
            return;
        }
        if (dicShotCtrls[id].gameObject.activeInHierarchy) {
            dicShotCtrls[id].StartShotRoutine();
        }
    }
    public void OnStopFireGroup(string id) {
        dicShotCtrls[id].StopShotRoutine();
    }
    #endregion
    /// <summary>
    /// Counts finished main-shot cycles and decides when to switch shot type. The second character
    /// of owner.currentClipName is read as a phase digit, so "P1_S2" gives 1, and events from a
    /// clip of an earlier phase than owner.currentPhase are ignored. The count rises even during a
    /// jump, but switching waits until the boss is no longer jumping.
    /// </summary>
    public void OnShotTypeEnd(string id) {
        if (owner == null || !owner.actionsEnabled || int.Parse(owner.currentClipName.Substring(1, 1)) < owner.currentPhase) {
            return;
        }
        owner.mainShotCount++;
        if (owner.isJumping) {
            return;
        }
        // With idleRange {1, 2}: after one cycle a switch happens if switchShotChance exceeds
        // Random.value, after two cycles it always happens, and a phase with no main shots
        // switches at once. Only phases with more than one entry in listPhaseShots can switch, and
        // the count resets on each switch.
        if (GameManager.state == GameManager.State.Playing && owner.listPhaseShots[owner.currentPhase].Count > 1) {
            if (owner.mainShotCount >= idleRange[1] ||
                (owner.mainShotCount >= idleRange[0] && owner.switchShotChance > Random.value) || owner.phaseMainShots[owner.currentPhase].Count == 0) {
                owner.mainShotCount = 0;
                owner.SwitchShotType(-1, string.Empty);
                return;
            }
        }
        // Reached only when no switch happened above.
        if (owner.manualMainShot) {
            owner.SwitchShotType(0, "_Pre");
        }
    }

    /// <summary>
    /// Clears the beam flag at the start of each main shot. For a phase with no main shots, this
    /// calls OnShotTypeEnd right away, so the switch logic runs without waiting for a shot to end.
    /// </summary>
    public void OnMainShotStart() {
        if (owner == null) {
            return;
        }
        owner.isUsingBeam = false;
        if (owner.phaseMainShots[owner.currentPhase].Count == 0) {
            OnShotTypeEnd(null);
        }
    }

    public void OnUseBeam(int isOn) {
        // Animation events pass ints here, so any positive value means on.
        owner.isUsingBeam = isOn > 0;
    }

    public void OnSetMoveOffsetY(float offsetY) {
        if (owner.bossMove != null) {
            owner.bossMove.moveOffset = new Vector3(0, offsetY, 0);
        }
    }

    public void OnPlayParticle(string objPath) {
        GetParticleSystem(objPath).Play();
    }

    public void OnStopParticle(string objPath) {
        GetParticleSystem(objPath).Stop();
    }

    public void OnEnableObject(string objPath) {
        GetObject(objPath).SetActive(true);
    }

    public void OnDisableObject(string objPath) {
        GetObject(objPath).SetActive(false);
    }

    public void OnEnableScript(string objPath) {
        GetScript(objPath).enabled = true;
    }

    public void OnDisableScript(string objPath) {
        GetScript(objPath).enabled = false;
    }

    public void OnPlayAudio(string path) {
        GetAudio(path).Play();
    }
    public void OnStopAudio(string path) {
        GetAudio(path).Stop();
    }
    public void OnPlayAudioMaxVol(string path) {
        // Resets the volume to 1 before playing, which undoes an earlier OnFadeOutAudio that left
        // the source at 0.
        gotASrc = GetAudio(path);
        gotASrc.volume = 1f;
        gotASrc.Play();
    }
    public float audioFadeOutTime = 0.4f;
    public void OnFadeOutAudio(string path) {
        // Tweens the source volume linearly to 0 over audioFadeOutTime; playback is not stopped,
        // and the volume stays at 0 afterwards.
        GetAudio(path).DOFade(0f, audioFadeOutTime).SetEase(Ease.Linear);
    }

    public void OnJump(int isOn) {
        owner.isJumping = isOn > 0;
    }

    public void OnReturnToStart() {
        owner.mgBossMove.ReturnToStart();
    }

    public void OnKeepStraight(int isOn) {
        owner.mgBossMove.KeepStraight(isOn > 0);
    }

    /// <summary>
    /// Length in seconds of the current track-X window. Both -1 and 0 mean there is no window,
    /// because Update checks for a positive value.
    /// </summary>
    float trackXDur = -1;
    public void OnBossTrackX(float duration) {
        trackXDur = duration;
    }
    /// <summary>
    /// A positive duration glides the target back to world X 0 over that window. Zero or less snaps
    /// the target's local X to 0 and releases tracking at once.
    /// </summary>
    public void OnBossTrackXReturn(float duration) {
        if (duration > 0) {
            trackXDur = duration;
            isTrackXReturning = true;
        } else {
            bossTrackXTarget.localPosition = new Vector3(0, bossTrackXTarget.localPosition.y, bossTrackXTarget.localPosition.z);
            currentTime = 0;
            trackXDur = 0;
            ReleaseTrackX();
        }
    }

    /// <summary>
    /// Clearing trackXPos to zero is what stops Update from overriding the target's position.
    /// </summary>
    void ReleaseTrackX() {
        trackXPos = Vector3.zero;
        isTrackXReturning = false;
    }

    public void OnFinishJumpPre() {
        owner.mgBossMove.ActualJump();
    }

    public void OnSetBoolFalse(string vName) {
        owner.anim.SetBool(vName, false);
    }

    public void OnSetBoolTrue(string vName) {
        owner.anim.SetBool(vName, true);
    }

    /// <summary>
    /// Whole "path|state" strings that OnPlayAnimator refuses to play. Filled by OnDisableAnimator,
    /// and shared with the parent event when one is set.
    /// </summary>
    public List<string> disabledPathStates = new List<string>();
    public void OnSetRotSpeedMult(float mult) {
        owner.mgBossMove.miniMove.speedMult = mult;
    }

    #region ANIMBASE

    public void OnShotSwitchBack() {
        if (owner.asShotSwitchBack != null) {
            owner.asShotSwitchBack.Play();
        }
    }

    public void OnShotSwitchTo() {
        if (owner.asShotSwitch != null) {
            owner.asShotSwitch.Play();
        }
    }

    public void OnAnimPlay(string path) {
        GetAnim(path).Play();
    }

    public void OnAnimStop(string path) {
        GetAnim(path).Stop(false);
    }

    #region SIMPLE ANIMGROUP
    /// <summary>
    /// Expects "path|clip" and plays the named clip on the MGSimpleAnimGroup at that path.
    /// </summary>
    public void OnSimpleAnimGroupPlay(string path_clip) {
        if (GameManager.state != GameManager.State.Playing || owner.isJumping) {
            return;
        }
        splits = path_clip.Split('|');
        GetSimpleAnimGroup(splits[0]).Play(splits[1]);
    }
    #endregion

    #region ANIMGROUP
    public void OnAnimGroupPlay(string path) {
        if (GameManager.state != GameManager.State.Playing || owner.isJumping) {
            return;
        }
        GetAnimGroup(path).Play();
    }

    public void OnAnimGroupStop(string path) {
        GetAnimGroup(path).Stop();
    }
    #endregion

    #region FIRE
    public void OnFirePath(string path) {
        if (GameManager.state != GameManager.State.Playing || owner.isJumping) {
            return;
        }
        UbhBaseShot shot = GetShot(path);
        if (shot.gameObject.activeInHierarchy) {
            shot.Shot();
        }
    }

    /// <summary>
    /// Called by MGAnimFire with a direct shot reference; it applies the same state and jump checks
    /// as OnFirePath.
    /// </summary>
    public void OnFireShot(UbhBaseShot shot) {
        if (GameManager.state != GameManager.State.Playing || owner.isJumping) {
            return;
        }
        if (shot.gameObject.activeInHierarchy) {
            shot.Shot();
        }
    }
    #endregion
    #endregion
    /// <summary>
    /// Gives every child MGAnimBase and MGAnimGroup this event as owner. For a child event, it then
    /// takes the parent's root and shot setup. The lists are assigned by reference, so disabled
    /// states or shaking shots added on one event are seen by the other.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        if (anims == null || anims.Length == 0) {
            anims = GetComponentsInChildren<MGAnimBase>();
        }

        for (int i = anims.Length - 1; i >= 0; i--) {
            anims[i].owner = this;
        }

        MGAnimGroup[] animGroups = GetComponentsInChildren<MGAnimGroup>();
        for (int i = animGroups.Length - 1; i >= 0; i--) {
            animGroups[i].owner = this;
        }

        if (parentEvent != null) {
            root = parentEvent.root;
            baseShots = parentEvent.baseShots;
            shotCtrls = parentEvent.shotCtrls;
            shakingShots = parentEvent.shakingShots;
            bossTrackXTarget = parentEvent.bossTrackXTarget;
            disabledPathStates = parentEvent.disabledPathStates;
        }
    }

    public void OnPlayAnimatorAttack(string path) {
        if (GameManager.state != GameManager.State.Playing || owner.isJumping) {
            return;
        }
        GetAnimator(path).Play("Attack");
    }


    /// <summary>
    /// Expects "path|state" and restarts that state from normalized time 0, with layer -1 letting
    /// Unity find the state on any layer. The whole string is first checked against
    /// disabledPathStates, and disabled Animators are left untouched.
    /// </summary>
    public void OnPlayAnimator(string path_state) {
        if (GameManager.state != GameManager.State.Playing || owner.isJumping || disabledPathStates.Contains(path_state)) {
            return;
        }

        splits = path_state.Split('|');
        Animator anim = GetAnimator(splits[0]);
        if (anim.enabled) {
            anim.Play(splits[1], -1, 0f);
        }
    }

    /// <summary>
    /// Expects "path|true" or "path|false"; only the exact lowercase "true" enables the Animator.
    /// </summary>
    public void OnSetEnableAnimator(string path_enable) {
        splits = path_enable.Split('|');
        GetAnimator(splits[0]).enabled = splits[1] == "true";
    }

    /// <summary>
    /// Takes the same "path|state" string that OnPlayAnimator does. Entries are never removed by
    /// this class.
    /// </summary>
    public void OnDisableAnimator(string path_state) {
        if (!disabledPathStates.Contains(path_state)) {
            disabledPathStates.Add(path_state);
        }
    }

    public void OnModuleStartAim(string path) {
        GetModuleAim(path).StartAim();
    }
    public void OnModuleStopAim(string path) {
        GetModuleAim(path).StopAim();
    }
    public void OnClearEffect(string path) {
        GetEffectClear(path).Clear();
    }
    #region CHILDREN

    /// <summary>
    /// Restarts state id on layer 0 for each active child Animator, skipping children that excluded
    /// id through ExcludeChildAnimState.
    /// </summary>
    public void OnPlayChildrenAnim(string id) {
        for (int i = 0; i < childAnims.Length; i++) {
            if (childAnims[i].gameObject.activeInHierarchy) {
                if (!childAnimDisabledStates.ContainsKey(childAnims[i]) || !childAnimDisabledStates[childAnims[i]].Contains(id)) {
                    childAnims[i].Play(id, 0, 0f);
                }
            }
        }
    }

    public void ExcludeChildAnimState(Animator anim, string id) {
        if (!childAnimDisabledStates.ContainsKey(anim)) {
            childAnimDisabledStates[anim] = new List<string>();
        }
        if (!childAnimDisabledStates[anim].Contains(id)) {
            childAnimDisabledStates[anim].Add(id);
        }
    }

    #endregion

    public float[] expTorque = new float[] { 2f, 3f };
    public float expForce = 4f;
    public float expGrav = 0.1f;
    public float expShrinkDur = 2f;
    /// <summary>
    /// Detaches the object at path, gives it a Rigidbody2D with light gravity, and throws it with a
    /// random impulse and spin before shrinking it away. Example: a piece with X scale 2 shrinks
    /// toward a uniform 0.002 over expShrinkDur seconds, and InQuint puts most of the shrink near
    /// the end.
    /// </summary>
    public void OnBlowAway(string path) {
        GameObject piece = GetObject(path);
        piece.transform.parent = null;
        Rigidbody2D rb = piece.GetOrAddComponent<Rigidbody2D>();
        rb.gravityScale = expGrav;
        Vector3 force = new Vector3(MGUtils.GetRandomPosOrNeg(.5f, 1f), Random.Range(0.5f, 1f));
        force.z += Random.Range(-20,20);
        rb.AddForce(force * expForce * Random.Range(.7f, 1f), ForceMode2D.Impulse);
        // The spin has a random sign and a magnitude between expTorque[0] and expTorque[1].
        rb.AddTorque(Random.value > 0.5f ? Random.Range(expTorque[0], expTorque[1]) : Random.Range(-expTorque[0], -expTorque[1]), ForceMode2D.Impulse);
        DOTween.To(() => piece.transform.localScale, x => piece.transform.localScale = x, Vector3.one * piece.transform.localScale.x * .001f, expShrinkDur).SetEase(Ease.InQuint);
    }

    public void OnUnhideModule(string path) {
        GetBaseModule(path).Unhide();
    }

    public void OnHideModule(string path) {
        GetBaseModule(path).Hide();
    }


    public void OnSwitchWaypointList(int index) {
        owner.mgBossMove.SwitchWaypointList(index);
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, hence max + 1: a max of 2 gives 0, 1 or 2.
    /// </summary>
    public void OnRandomizeVar(int max) {
        owner.anim.SetInteger("rndVar", Random.Range(0, max + 1));
    }

    public void OnSetAllTrackMult(float mult) {
        for (int i = 0; i < allModuleAims.Length; i++) {
            if (allModuleAims[i] != null) {
                allModuleAims[i].trackSpeedMult = mult;
            }
        }
    }

    public void OnStartAllAim() {
        for (int i = 0; i < allModuleAims.Length; i++) {
            if (allModuleAims[i] != null) {
                allModuleAims[i].StartAim();
            }
        }
    }

    public void OnStopAllAim() {
        for (int i = 0; i < allModuleAims.Length; i++) {
            if (allModuleAims[i] != null) {
                allModuleAims[i].StopAim();
            }
        }
    }

    /// <summary>
    /// Expects "path|order", where the order part must parse as an int.
    /// </summary>
    public void OnSetLayer(string path_layer) {
        splits = path_layer.Split('|');
        GetSR(splits[0]).sortingOrder = int.Parse(splits[1]);
    }

    public void OnStopMoving() {
        owner.mgBossMove.StopMoving(true);
    }

    public void OnChasePlayer(int isOn) {
        if (isOn > 0) {
            owner.mgBossMove.StartChasing();
        } else {
            owner.mgBossMove.StopChasing();
        }
    }

    public void OnDisableMiniMove() {
        owner.mgBossMove.miniMove.enabled = false;
    }

    public void OnShakeScreen() {
        UIGameplay.instance.mCamera.ShakeCamera();
    }

    /// <summary>
    /// Clears the die-animation flags and zeroes hp before calling CheckDie.
    /// </summary>
    public void OnForceKill() {
        owner.hasDieAnim = false;
        owner.isPlayingDieAnim = false;
        owner.hp = 0;
        owner.CheckDie();
    }

    /// <summary>
    /// A preview event skips the intro and plays previewAnim directly each time it is enabled.
    /// </summary>
    void OnEnable() {
        if (isPreview) {
            GetComponent<Animator>().Play(previewAnim);
        }
    }

    public void OnEngageShield(int engaged) {
        owner.EngageShield(engaged > 0);
    }

    public void OnHideModuleHitBox(string path) {
        GetBaseModule(path).ShowHitBox(false);
    }

    public void OnShowModuleHitBox(string path) {
        GetBaseModule(path).ShowHitBox(true);
    }

    /// <summary>
    /// Stops every coroutine running on that shot component; unknown ids are ignored.
    /// </summary>
    public void OnStopShot(string shotId) {
        if (!dicBaseShots.ContainsKey(shotId)) {
            return;
        }
        dicBaseShots[shotId].StopAllCoroutines();
    }
}

/// <summary>
/// Serializable pairing of an Animator with a state name, for Inspector lists.
/// </summary>
[System.Serializable]
public class MGAnimStatePair {
    public Animator anim;
    public string state;
}
