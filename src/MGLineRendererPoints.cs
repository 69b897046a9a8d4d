/*
 * Copies each point's localPosition into the line renderer every frame.
 */
using UnityEngine;

public class MGLineRendererPoints : MonoBehaviour {

    public Transform[] points;
    public LineRenderer lr;
    Vector3[] poses;

    void Awake() {
        // The array is sized once in Awake, so the points array must keep its length afterwards.
        poses = new Vector3[this.points.Length];
    }

    // Update is called once per frame
    private void Update() {
        UpdatePoints();
    }

    public void UpdatePoints() {
        for (int i = 0; i < points.Length; ++i) {
            poses[i] = points[i].localPosition;
        }
        lr.SetPositions(poses);
    }
}
