using UnityEngine;

/// <summary>
/// Prevents rotation even if parent is rotated
/// </summary>
public class MGKeepRotation : MonoBehaviour {

    Quaternion _oriRot = Quaternion.Euler(Vector3.zero);

    // Start is called before the first frame update
    void Start() {
        KeepOri();
    }

    /// <summary>
    /// Runs after parents move each frame, keeping world rotation at identity.
    /// </summary>
    void LateUpdate() {
        KeepOri();
    }

    public void KeepOri() {
        transform.rotation = _oriRot;
    }
}
