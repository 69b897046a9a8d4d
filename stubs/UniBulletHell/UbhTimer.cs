// Stand-in for Uni Bullet Hell's UbhTimer: the bullets' clock, which stops while paused.
using System.Collections;
using UnityEngine;

public class UbhTimer : UbhSingletonMonoBehavior<UbhTimer>
{
    bool paused;

    public float deltaTime { get { return paused ? 0f : Time.deltaTime; } }

    public void Pause() { paused = true; }

    public void Resume() { paused = false; }

    internal IEnumerator Wait(float seconds)
    {
        float elapsed = 0f;
        while (elapsed < seconds)
        {
            yield return null;
            elapsed += deltaTime;
        }
    }
}
