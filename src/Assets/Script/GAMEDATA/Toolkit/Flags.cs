/*
 * Holds the flag sprite array that FlagManager reads from the instantiated flags prefab.
 */
using UnityEngine;

public class Flags : MonoBehaviour {
   
    public Sprite[] sprites;
}
