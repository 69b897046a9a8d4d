/*
 * Holds a sale SKU string alongside an unassigned TextMesh reference.
 */
using UnityEngine;

public class TxtDiscount : MonoBehaviour {
    TextMesh mesh;

    public string skuSale;
}
