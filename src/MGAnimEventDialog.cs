/*
 * Plays a dialog's start animation showDelay seconds after each enable, optionally detaching its
 * container from the boss first. OnFinish then hides or destroys that container.
 */
using UnityEngine;
using System.Collections;

public class MGAnimEventDialog : MonoBehaviour {
    public bool separateFromBoss;
    public float showDelay;
    public string startAnim = "UI_Show";
    public Animator anim;
    public GameObject container;
    public bool disableOnly;

    public void OnFinish() {
        if (container != null) {
            if (disableOnly) {
                container.SetActive(false);
            } else {
                Destroy(container);
            }
        }
    }

    void OnEnable() {
        if (separateFromBoss && container != null) {
            // Unparenting keeps the dialog in place when the boss moves or is destroyed.
            container.transform.parent = null;
        }
        StartCoroutine(DelayShow());
    }

    public IEnumerator DelayShow() {
        yield return new WaitForSeconds(showDelay);
        anim.Play(startAnim);
    }
}
