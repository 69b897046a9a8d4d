/*
 * Applies the configured debuff for duration seconds to the player singleton whenever a collider
 * tagged Player enters this trigger.
 */
using UnityEngine;

public class MGSetPlayerDebuff : MonoBehaviour
{
    public PlayerDebuff debuffType;
    public float duration = 9f;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            PlayerController.Instance.ApplyDebuff(debuffType, duration);
        }
    }
}
