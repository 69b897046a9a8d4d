/*
 * Locks or unlocks a mode button once, at Start, by checking in order a first-1v1-played flag,
 * total combat power and the saved level. The first failed check shows the lock object and stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVPModeVisible : MonoBehaviour
{
    public bool pvp1vs1Condition;
    public int cPCondition;
    public int levelCondition;
    public GameObject lockState;
    Button mButton;

    void Awake()
    {
        mButton = GetComponent<Button>();
    }

    void Start()
    {
        // Only this check also disables the button; the CP and level checks show the lock but
        // leave interactable as set in the scene.
        if(pvp1vs1Condition && PlayerPrefs.GetInt("PvP1Played", 0) == 0)
        {
            mButton.interactable = false;
            ActiveLock();
            return;
        }
        CombatPowerManager combatPowerManager = new CombatPowerManager();
        if(combatPowerManager.CalculateTotalCP() < cPCondition)
        {
            ActiveLock();
            return;
        }
        if(DecodeData.Get(GAMESTATE.LEVEL, 0) < levelCondition)
        {
            ActiveLock();
            return;
        }
        mButton.interactable = true;
        DectiveLock();
    }

    /// <summary>
    /// lockState is optional, so both helpers do nothing when it is unassigned.
    /// </summary>
    void DectiveLock()
    {
        if (lockState != null)
        {
            lockState.SetActive(false);
        }
    }

    void ActiveLock()
    {
        if (lockState != null)
        {
            lockState.SetActive(true);
        }
    }
}
