/*
 * Spawns mineCount mines from the pool at the origin, then has the placer scatter them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGMineThrower : MonoBehaviour
{
    public MGRandomPlacer placer;
    public GameObject prefabMine;
    public int mineCount = 4;

    List<MGAttractMine> mines = new List<MGAttractMine>();

    public void ThrowMines() {
        if(this.placer == null) {
            this.placer = new MGRandomPlacer();
            this.placer.objects = new List<Transform>();
        }
        // Both lists are cleared on each throw, so only the newest mines are tracked; earlier
        // mines are not despawned here.
        mines.Clear();
        placer.objects.Clear();
        for (int i = 0; i < mineCount; ++i) {
            MGAttractMine m = PoolUtils.Spawn(prefabMine.transform, Vector3.zero, new Quaternion()).GetComponent<MGAttractMine>();
            mines.Add(m);
            placer.objects.Add(m.transform);
        }
        placer.Place(false);
    }
}
