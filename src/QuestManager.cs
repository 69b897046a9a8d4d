/*
 * Defines empty Start and Update hooks, so it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    void Start () {

    }

    void Update () {

    }
}
