/*
 * Destroys both the referenced body and boss objects when OnFinish runs.
 */
using UnityEngine;

public class MGBossFlyAway : MonoBehaviour
{
    public GameObject body;
    public GameObject boss;

    public void OnFinish()
    {
        Destroy(body);
        Destroy(boss);
    }
}
