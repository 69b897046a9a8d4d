/*
 * Copies target's color onto this object's SpriteRenderer on each frame where the two differ.
 */
using UnityEngine;

public class MGAttachColor : MonoBehaviour {
    public SpriteRenderer target;
    SpriteRenderer mine;

    void Awake() {
        mine = GetComponent<SpriteRenderer>();
    }
	
	void Update () {
        if (target.color != mine.color) {
            mine.color = target.color;
        }
	}
}
