/*
 * Keeps the pong ball's fragments list matching which fragments are enabled, so the ball instance
 * must exist first.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGPongFragment : MonoBehaviour {
    private void OnEnable() {
        MGPongBall.instance.fragments.Add(this);
    }

    private void OnDisable() {
        MGPongBall.instance.fragments.Remove(this);
    }
}
