/*
 * Play aims each beam at the player, turns it on and sets the player's hasEBomb flag. The small
 * serializable classes wrap int, float and bool collections, so Unity can serialize arrays of
 * them, which it cannot do with nested arrays.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGBoss_Disc_Die : MonoBehaviour {
    public LineBeamAnimator[] lbas;
    public void Play() {
        foreach (LineBeamAnimator lba in lbas) {
            lba.endObj = PlayerController.Instance.transform;
            lba.gameObject.SetActive(true);
        }
        PlayerController.Instance.hasEBomb = true;
    }
}
/////// ARRAYCLASSESS
[System.Serializable]
public class MGListInt {
    public List<int> array = new List<int>();
}

//array classes
[System.Serializable]
public class MGArrayInt {
    public int[] array;
}
[System.Serializable]
public class MGArrayFloat {
    public float[] array;
}
[System.Serializable]
public class MGArrayBool {
    public bool[] array;
}
