/*
 * Runs a rotating disc boss as a loop. When a main shot set finishes, its callback starts
 * GoToNextRound, which rests, picks the next round, turns rotContainer 450 degrees and fires every
 * buffer set. When the turn finishes, the rotation speed multiplier is restored, and after another
 * rest the chosen main set plays. Die breaks the loop and turns the disc back to zero before
 * deactivating it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MGBoss_Disc : MonoBehaviour {
    public MGBossController owner;
    public Transform rotContainer;
    public List<MGBossShotSet> mainShotSets = new List<MGBossShotSet>();
    public List<MGBossShotSet> bufferShotSets = new List<MGBossShotSet>();

    int curRound;
    public float rotDuration = 4f;
    public float restDuration = 1f;
    float roundRotation = 450f;

    Tween twn;
    float curRotation;
    float oldRotation;
    public bool canRev;
    private bool isRev;

    public IEnumerator GoToNextRound() {
        yield return new WaitForSeconds(restDuration);

        // Speed multiplier is held at 0 during the turn and set back to 1 0.1 seconds after the
        // turn completes.
        owner.animEvent.OnSetRotSpeedMult(0f);
        if (canRev) {
            // With canRev there is a 50% chance to step back one round, wrapping from 0 to the
            // last set. It goes forward instead if that set has no alive entry (GetFirstAlive
            // below 0).
            isRev = Random.value > 0.5f;
        } else {
            isRev = false;
        }

        if (isRev) {
            int prevRoundIndex = curRound;
            if (prevRoundIndex > 0) prevRoundIndex--;
            else prevRoundIndex = (mainShotSets.Count - 1);

            if (mainShotSets[prevRoundIndex].GetFirstAlive() >= 0) {
                curRound = prevRoundIndex;
            } else {
                isRev = false;
            }
        }
        if(!isRev) {
            // Forward stepping wraps around: with 3 sets, round 2 goes to 0.
            if (curRound < (mainShotSets.Count - 1)) {
                curRound++;
            } else curRound = 0;
        }



        // Kills the previous tween so two rotations never run at once.
        if (twn != null && twn.IsActive()) {
            twn.Kill();
        }
        // Forward subtracts 450 and reverse adds it: from z 90, forward aims at -360.
        // FastBeyond360 makes the tween turn the full amount rather than the shortest way.
        curRotation = rotContainer.transform.localRotation.eulerAngles.z - ((isRev) ? (-roundRotation) : (roundRotation));
        twn = rotContainer.DOLocalRotate(new Vector3(0f, 0f, curRotation), rotDuration, RotateMode.FastBeyond360)
            .SetEase(Ease.Linear).OnComplete(OnCompleteRotation);

        FireBuffers();
    }
    public void FireBuffers() {
        foreach (MGBossShotSet bs in bufferShotSets) {
            bs.Play();
        }
    }
    public void OnCompleteRotation() {
        StartCoroutine(DelayRecoverBeam());
        StartCoroutine(_OnCompleteRotation());
    }
    IEnumerator _OnCompleteRotation() {
        yield return new WaitForSeconds(restDuration);
        PlayShotSet();
    }

    IEnumerator DelayRecoverBeam() {
        yield return new WaitForSeconds(0.1f);
        owner.animEvent.OnSetRotSpeedMult(1f);
    }

    public void PlayShotSet() {
        owner.animEvent.OnShotSwitchTo();
        mainShotSets[curRound].Play(OnCompletePlayShotSet);
    }

    public void OnCompletePlayShotSet() {
        StartCoroutine(GoToNextRound());
    }

    public void Die() {
        StopAllCoroutines();

        owner.animEvent.OnSetRotSpeedMult(1f);
        if(twn != null && twn.IsActive()) {
            twn.Kill();
        }
        // Turns back to zero over 0.5 seconds, then OnCompleteDie deactivates the disc.
        twn = rotContainer.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f, RotateMode.Fast)
            .SetEase(Ease.Linear).OnComplete(OnCompleteDie);
    }

    public void OnCompleteDie() {
        gameObject.SetActive(false);
    }
}
