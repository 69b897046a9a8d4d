/*
 * Finds every particle system under the object, including inactive ones, caches the array on the
 * first Clear, then stops and replays each one currently playing. Stopping uses withChildren false
 * because every child system is already in the array itself.
 */
using UnityEngine;

public class MGAutoClearEffect : MonoBehaviour
{
    ParticleSystem[] particles;

    public void Clear()
    {
        if (particles == null)
        {
            particles = GetComponentsInChildren<ParticleSystem>(true);
        }
        foreach (ParticleSystem ps in particles)
        {
            if (ps != null && ps.isPlaying)
            {
                ps.Stop(false);
                ps.Play(false);
            }
        }
    }
}
