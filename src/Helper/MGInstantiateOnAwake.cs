/*
 * In Awake, instantiates the prefab as a child and resets its local transform with ZeroToParent.
 * If psSimSpace is not World, it applies that simulation space to every particle system under the
 * instance, including inactive ones.
 */
using UnityEngine;

public class MGInstantiateOnAwake : MonoBehaviour {

    /// <summary>
    /// Instantiates a prefab and puts it inside the gameobject contains this script.
    /// </summary>
    [Tooltip("Instantiates a prefab and puts it inside the gameobject contains this script.")]
    public GameObject prefab;
    [Header("PARTICLE")]
    public ParticleSystemSimulationSpace psSimSpace = ParticleSystemSimulationSpace.World;

    private void Awake() {
        if(prefab != null) {
            GameObject go = Instantiate(prefab, transform) as GameObject;
            go.transform.ZeroToParent();
            // World is the default, so particle systems keep their own setting unless another
            // space is chosen.
            if(psSimSpace != ParticleSystemSimulationSpace.World) {
                ParticleSystem[] pss = go.GetComponentsInChildren<ParticleSystem>(true);
                foreach(ParticleSystem ps in pss) {
                    ParticleSystem.MainModule main = ps.main;
                    main.simulationSpace = psSimSpace;
                }
            }
        }
    }
}
