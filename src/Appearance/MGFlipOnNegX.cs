using UnityEngine;

/// <summary>
/// Flips a game object if it resides in -x
/// </summary>
public class MGFlipOnNegX : MonoBehaviour {

    private void OnEnable() {
        // Replaces the whole local scale, so authored scale is lost; the object is mirrored only
        // if it is left of the world origin when enabled.
        transform.localScale = new Vector3(transform.position.x < 0 ? -1 : 1, 1, 1);
    }
}
