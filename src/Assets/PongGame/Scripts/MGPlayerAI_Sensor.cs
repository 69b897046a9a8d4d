/*
 * Grid cell for MGPlayerAI. Whenever a collider on one of the owner's danger layers enters or
 * stays in this trigger, the cell is switched off for three times delayReactive.
 */
using UnityEngine;

public class MGPlayerAI_Sensor : MonoBehaviour {
    public MGPlayerAI owner;
    public Collider2D col;
    void OnTriggerEnter2D(Collider2D collision) {
        Deactivate(collision);
    }

    void OnTriggerStay2D(Collider2D collision) {
        Deactivate(collision);
    }

    void Deactivate(Collider2D collision) {
        if ((owner.layerDanger & (1 << collision.gameObject.layer)) == (1 << collision.gameObject.layer)) {
            owner.StartCoroutine(owner.ReactiveSensor(col, true));
        }
    }
}
