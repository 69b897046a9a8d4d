/*
 * Shows ticket, piece and power counts for one mini ship and a lock overlay when that ship is not
 * owned. indexMini is zero-based while ItemManager is queried with indexMini + 1. The static
 * instance is cleared on destroy only if it still points here.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMiniShip : MonoBehaviour
{
    public static UIMiniShip instance;

    public Text txtTicket;
    public Text txtPiece;
    public Text txtPower;
    public GameObject objLock;
    public int indexMini;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void SetInfo()
    {
        txtTicket.text = Singleton<ItemManager>.Instance.GetTicketMiniship().ToString();
        txtPiece.text = Singleton<ItemManager>.Instance.GetPiece().ToString();
        txtPower.text = Singleton<ItemManager>.Instance.GetPowerMiniShip(indexMini + 1).ToString();
        // The lock is shown exactly when GetMiniShip returns 0 for this ship.
        objLock.SetActive(Singleton<ItemManager>.Instance.GetMiniShip(indexMini + 1) == 0);
    }
}
