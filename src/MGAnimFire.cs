/*
 * Drives one weapon's fire-and-recoil cycle. Each play runs a "_Fire" state built from animId,
 * tweens the target (and optionally a sub-target) from one local position to another, and fires a
 * shot through the owning MGAnimEvent. Playback is skipped when the target, this component or the
 * shot object is inactive, when the game is not Playing, or when the boss is jumping. When
 * looping, the end of the recoil tween triggers the next play.
 */
using UnityEngine;
using DG.Tweening;

public class MGAnimFire : MGAnimBase {
    [Header("ANIMATOR")]
    public Animator anim;
    public MGSimpleAnimGroup animGroup;
    [Tooltip("Remember to edit this to match your anim id. Example: P0_S1")]
    public string animId;
    public string animOutPostfix = "_Out";
    public string animFirePostfix = "_Fire";
    [Header("TWEEN")]
    public Vector3 from, to;
    public Transform targetSub; // same value and same duration
    public Vector3 fromSub, toSub;
    public float duration = 1f;
    public float shotDelayMult = 1f;
    public UbhBaseShot shot; // also play recoil anim when the shot is fired. 
    public string shotPath;
    Tweener twn, twnSub;
    public bool isPlaying;

    protected override void _Play() {
        if (!target.gameObject.activeInHierarchy || !this.enabled || GameManager.state != GameManager.State.Playing || owner.owner.isJumping) {
            return;
        }

        if (shot != null) {
            if (!shot.gameObject.activeInHierarchy) {
                return;
            }
        } else if (!string.IsNullOrEmpty(shotPath)) {
            UbhBaseShot pathShot = owner.GetShot(shotPath);
            if (!pathShot.gameObject.activeInHierarchy) {
                return;
            }
        }

        base._Play();

        // Kills any tweens still running, so the new recoil starts cleanly from from.
        Stop(true);

        isPlaying = true;
        Recoil();

        if (shot != null) {
            owner.OnFireShot(shot);
        } else if (!string.IsNullOrEmpty(shotPath)) {
            owner.OnFirePath(shotPath);
        }
    }

    /// <summary>
    /// The tween runs for duration * shotDelayMult. With duration 1 and a multiplier of 0.5, both
    /// the recoil and the gap before a looped refire take 0.5 s.
    /// </summary>
    public void Recoil() {
        if (anim != null && !string.IsNullOrEmpty(animId)) {
            anim.Play(animId + animFirePostfix, 0, 0);
        }

        if (animGroup != null) {
            animGroup.Play(animId + animFirePostfix);
        }

        if (to != from) {
            target.localPosition = from;
            if (twn != null && twn.IsPlaying()) {
                twn.Kill();
            }
            twn = DOTween.To(() => target.localPosition, x => target.localPosition = x, to, duration * shotDelayMult).OnComplete(OnCompleteTween);
            if (targetSub != null) {
                targetSub.localPosition = fromSub;
                if (twnSub != null && twnSub.IsPlaying()) {
                    twnSub.Kill();
                }
                twnSub = DOTween.To(() => targetSub.localPosition, x => targetSub.localPosition = x, toSub, duration * shotDelayMult);
            }
        }
    }

    void OnCompleteTween() {
        // Refires only while a loop is configured and Stop has not cleared isPlaying.
        if (loop || _loops != 0) {
            if (isPlaying) {
                _Play();
            }
        }
    }
    /// <summary>
    /// Tweens are killed only when kill is true.
    /// </summary>
    public override void Stop(bool kill = false) {
        base.Stop(false);
        if (kill && twn != null && twn.IsPlaying()) {
            twn.Kill();
            if (twnSub != null && twnSub.IsPlaying()) {
                twnSub.Kill();
            }
        }
        isPlaying = false;
    }
}
