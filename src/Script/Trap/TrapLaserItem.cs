/*
 * Drives one laser attack. On enable it picks a target row and two end points according to
 * typeLaser, slides two warning markers there, then slides two lasers there, and finally disables
 * itself. OnDisable returns lasers and markers to the lasers' starting spots, so every enable
 * starts from the same place.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
public class TrapLaserItem : MonoBehaviour
{
    public Transform noti1;

    public Transform noti2;

    public Transform laser1;

    public Transform laser2;

    public int typeLaser;

    private Vector3 target;

    private Vector3 target1;

    private Vector3 target2;

    private WaitForSeconds waitNoti;

    /// <summary>
    /// Captured in Awake from the laser positions. The markers are reset to these same spots as
    /// well.
    /// </summary>
    private Vector3 savePos1;

    private Vector3 savePos2;

    private void Awake()
    {
        waitNoti = new WaitForSeconds(1.5f);
        savePos1 = laser1.position;
        savePos2 = laser2.position;
    }

    private void OnEnable()
    {
        // Types 1 to 3 split horizontally by 1.5, 2 or 6 units around a random centre, and type 4
        // splits vertically by 2 around x = 0. Any other value keeps the targets as they were last
        // set.
        switch (typeLaser)
        {
            case 1:
                // For example, type 1 with a centre of (1, -3) sends the ends to (-0.5, -3) and
                // (2.5, -3).
                target.Set(Random.Range(-2f, 2f), Random.Range(-5f, -1f), 0f);
                target1.Set(target.x - 1.5f, target.y, 0f);
                target2.Set(target.x + 1.5f, target.y, 0f);
                break;
            case 2:
                target.Set(Random.Range(-2f, 2f), Random.Range(-5f, -1f), 0f);
                target1.Set(target.x - 2f, target.y, 0f);
                target2.Set(target.x + 2f, target.y, 0f);
                break;
            case 3:
                target.Set(Random.Range(-2f, 2f), Random.Range(-5f, -1f), 0f);
                target1.Set(target.x - 6f, target.y, 0f);
                target2.Set(target.x + 6f, target.y, 0f);
                break;
            case 4:
                target.Set(0f, Random.Range(-5f, -1f), 0f);
                target1.Set(target.x, target.y - 2f, 0f);
                target2.Set(target.x, target.y + 2f, 0f);
                break;
        }
        StartCoroutine(WaitMove());
    }

    private void OnDisable()
    {
        Vector3 pos = savePos1;
        laser1.position = pos;
        noti1.position = pos;
        pos = savePos2;
        laser2.position = pos;
        noti2.position = pos;
    }

    private IEnumerator WaitMove()
    {
        noti1.gameObject.SetActive(value: true);
        noti2.gameObject.SetActive(value: true);
        noti1.DOMove(target1, 1f);
        noti2.DOMove(target2, 1f);
        // The 1 second moves finish within the 1.5 second wait, so the markers reach their targets
        // before the lasers appear.
        yield return waitNoti;
        noti1.gameObject.SetActive(value: false);
        noti2.gameObject.SetActive(value: false);
        laser1.gameObject.SetActive(value: true);
        laser2.gameObject.SetActive(value: true);
        laser1.DOMove(target1, 1f);
        laser2.DOMove(target2, 1f);
        yield return waitNoti;
        laser1.gameObject.SetActive(value: false);
        laser2.gameObject.SetActive(value: false);
        base.gameObject.SetActive(value: false);
    }
}
