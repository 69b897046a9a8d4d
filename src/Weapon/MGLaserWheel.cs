/*
 * Switches a laser wheel between three visual groups: the charge object, the pointer objects and
 * the laser objects. Awake treats every BoxCollider2D under root, including inactive ones, as a
 * laser and takes the sibling named "LaserPainter" as its pointer. ShowCharges shows the charge
 * and the pointers. ShowPointers and ShowLasers each show only their own group. StartAnim hides
 * the pointers and lasers but leaves the charge as it is.
 */
using UnityEngine;

/// <summary>
/// Deadly circular laser weapon. It animates from 3D: scales lasers, rotates root
/// </summary>
public class MGLaserWheel : MonoBehaviour {

    public GameObject charge;
    GameObject[] lasers, pointers;
    DG.Tweening.Tween twn;
    public Transform root;

    void Awake() {
        if (this.root == null) {
            // root defaults to this transform when it is not assigned.
            this.root = this.transform;
        }
        BoxCollider2D[] cols = this.root.GetComponentsInChildren<BoxCollider2D>(true);
        this.lasers = new GameObject[cols.Length];
        this.pointers = new GameObject[cols.Length];
        for (int i = 0; i < cols.Length; ++i) {
            lasers[i] = cols[i].gameObject;
            // Each laser's parent must have a child named "LaserPainter"; otherwise Find returns
            // null and this line throws.
            pointers[i] = lasers[i].transform.parent.Find("LaserPainter").gameObject;
        }
        // Everything starts hidden until a Show method is called.
        HideAll();
    }

    public void StartAnim() {
        HidePointers();
        HideLasers();
    }

    public void HideAll() {
        HideLasers();
        HidePointers();
        HideCharges();
    }

    public void ShowCharges() {
        SwitchCharges(true);
        SwitchLasers(false);
        SwitchPointers(true);
    }
    public void HideCharges() {
        SwitchCharges(false);
    }
    public void SwitchCharges(bool isOn) {
        charge.SetActive(isOn);
    }

    public void ShowPointers() {
        SwitchPointers(true);
        SwitchLasers(false);
        SwitchCharges(false);
    }
    public void HidePointers() {
        SwitchPointers(false);
    }
    public void ShowLasers() {
        SwitchLasers(true);
        SwitchPointers(false);
        SwitchCharges(false);
    }
    public void HideLasers() {
        SwitchLasers(false);
    }

    public void SwitchPointers(bool isOn) {
        foreach (GameObject g in pointers) {
            g.SetActive(isOn);
        }
    }
    public void SwitchLasers(bool isOn) {
        foreach (GameObject g in lasers) {
            g.SetActive(isOn);
        }
    }
}
