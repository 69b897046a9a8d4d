/*
 * Plays a set number of randomly chosen Animator states, each named prefix plus a variant index,
 * and restarts the listed particle systems each time. StartPlaying sets the loop count and builds
 * the variant pool. Each later PlayNext call plays one variant, and after the last loop it stops
 * and plays the optional finish state. With pseudo on, picked variants leave the pool until it
 * empties and is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGRandomAnim : MonoBehaviour
{
    public ParticleSystem[] pss;
    public Animator anim;
    public bool pseudo = true;

    public int loops = 1;

    private int curLoops;

    public int variants;

    public int[] varMults;
    private int curVar;

    public string prefix;

    public string finishState;

    private List<int> availVars;

    public void StartPlaying()
    {
        curLoops = loops;
        InitAvailVars();
        PlayNext();
    }

    private void InitAvailVars()
    {
        availVars = new List<int>();
        for (int i = 0; i < variants; i++)
        {
            // varMults weights variants only when it has exactly one entry per variant. For
            // example, 2 variants with varMults {3,1} give the pool {0,0,0,1}; otherwise each
            // variant appears once.
            if (varMults.Length == variants)
            {
                for (int m = 0; m < varMults[i]; m++)
                {
                    availVars.Add(i);
                }
            }
            else
            {
                availVars.Add(i);
            }
        }
    }

    public void PlayNext()
    {
        if (curLoops > 0)
        {
            curLoops--;

            // Get a new random clip name to play.
            if (availVars.Count == 0)
            {
                InitAvailVars();
            }
            curVar = availVars.GetRandomElement();
            // Remove drops only one copy, so a weighted variant can still come up again before the
            // pool empties.
            if (pseudo) availVars.Remove(curVar);
            string curClip = prefix + curVar;

            // Animate...
            anim.Play(curClip);
            foreach (ParticleSystem ps in pss)
            {
                ps.Stop(true);
                ps.Play(true);
            }
        }
        else
        {
            StopPlaying();
            Finish();
        }
    }

    public void StopPlaying()
    {
        StopAllCoroutines();
        curLoops = 0;
    }

    public void Finish()
    {
        if (!string.IsNullOrEmpty(finishState))
        {
            anim.Play(finishState);
        }
    }
}
