/*
 * Shows the pre-game item dialog with the count of each item, or "Unlimit" when the VIP level
 * passes that item's threshold, and resets the spaceship images and ItemManager.startShip to 0.
 * Unless the static check flag is set when it closes, it resets the item images, adds one to the
 * saved count for the ship picked by startShip, and returns any item whose active flag is still
 * set by clearing the flag, adding one to its count and calling its ItemManager update with false.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogItemManager : MonoBehaviour
{
    public SpriteRenderer life, powerUp, superPower, boom, shied;
    public ImageChange spaceShip;
    /// <summary>
    /// OnEnable sets it to false; if it is true by the time the dialog is disabled, OnDisable
    /// returns before any reset or refund.
    /// </summary>
    public static bool check;
    bool checkShow;

    private void OnEnable()
    {
        check = false;
        checkShow = true;
        UpdateValueItem();
    }
    void UpdateValueItem()
    {
        // VIP thresholds rise by one per item: boom above 6, shield above 7, super power above 8,
        // life above 9; power-up never shows "Unlimit".
        if (ItemManager.vip > 6)
        {
            boom.gameObject.GetComponentInChildren<TextMesh>().text = "Unlimit";
        }
        else
        {
            boom.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numBoom;
        }

        if (ItemManager.vip > 7)
        {
            shied.gameObject.GetComponentInChildren<TextMesh>().text = "Unlimit";
        }
        else
        {
            shied.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numShield;
        }

        if (ItemManager.vip > 8)
        {
            superPower.gameObject.GetComponentInChildren<TextMesh>().text = "Unlimit";
        }
        else
        {
            superPower.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numSuper;
        }

        if (ItemManager.vip > 9)
        {
            life.gameObject.GetComponentInChildren<TextMesh>().text = "Unlimit";
        }
        else
        {
            life.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numLife;
        }

        powerUp.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numPower;
        spaceShip.ChangeImage(0);
        spaceShip.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        ItemManager.startShip = 0;
    }
    private void OnDisable()
    {
        checkShow = false;
        if (check) return;
        life.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        powerUp.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        superPower.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        boom.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        shied.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        spaceShip.ChangeImage(0);
        spaceShip.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        // The key uses 1 + startShip, so ship 0 is saved under "NumSpaceship1"; a missing key
        // counts as 0 before the increment.
        PlayerPrefs.SetInt("NumSpaceship" + (1 + ItemManager.startShip), PlayerPrefs.GetInt("NumSpaceship" + (1 + ItemManager.startShip), 0) + 1);
        ItemManager.startShip = 0;
        // Each active flag is cleared before its count goes up by one, so each item is returned
        // once per closing.
        if (ItemManager.life)
        {
            ItemManager.life = false;
            ItemManager.numLife++;
            Singleton<ItemManager>.Instance.UpdateNumLife(false);
        }
        if (ItemManager.powerUp)
        {
            ItemManager.powerUp = false;
            ItemManager.numPower++;
            Singleton<ItemManager>.Instance.UpdateNumPower(false);
        }
        if (ItemManager.superPower)
        {
            ItemManager.superPower = false;
            ItemManager.numSuper++;
            Singleton<ItemManager>.Instance.UpdateNumSuper(false);
        }
        if (ItemManager.activeBoom)
        {
            ItemManager.activeBoom = false;
            ItemManager.numBoom++;
            Singleton<ItemManager>.Instance.UpdateNumBoom(false);
        }
        if (ItemManager.activeInvi)
        {
            ItemManager.activeInvi = false;
            ItemManager.numShield++;
            Singleton<ItemManager>.Instance.UpdateNumShield(false);
        }
    }

}
