/*
 * Announces a super-wing use to other PvP players as a short pulse. The shared player data's
 * isSuperWingPVP flag is set and synced with a GameDataChange event, then half a second later it
 * is cleared and synced again. Access goes through a lazily created singleton.
 */
using UnityEngine;

public class SuperWingPVPHandler : MonoBehaviour {
    //===================================
	//    üíüüíüüíü SINGLETON üíüüíüüíü
	public static SuperWingPVPHandler _instance;


    void Awake()
    {
        _instance = this;
    }

	public static SuperWingPVPHandler Instance
	{
		get{
			if(_instance==null) {
				// The getter falls back to a scene search and then to a new GameObject, so
				// Instance never returns null.
				_instance = FindObjectOfType<SuperWingPVPHandler>();
				if(_instance==null) {
					var go = new GameObject{
						name = $"[{typeof(SuperWingPVPHandler).Name}]"
					};
					_instance = go.AddComponent<SuperWingPVPHandler>();
				}
			}
			return _instance;
		}
	}
	//    üíüüíüüíü SINGLETON üíüüíüüíü
    //===================================

    public void SendPVPSuperWingEvent()
    {
        if(Singleton<ItemManager>.Instance.GetSuperWingUsing() == 6)
		{   
			if(GameManager.Instance.fourPvP || GameManager.Instance.multiPlayer)
			{
				PvPGameManager.playerData.isSuperWingPVP = true;
				TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
				// Invoke finds the method by its name string, so renaming ResetPVPSuperWingEvent
				// would silently stop the reset.
				Invoke("ResetPVPSuperWingEvent", 0.5f);
			}
		}
    }

    public void ResetPVPSuperWingEvent()
    {
        PvPGameManager.playerData.isSuperWingPVP = false;
        TSingleton<PvPGameFlowHandler>.Instance.FireGameEvent(PvPSyncDataCode.GameDataChange, PvPGameManager.playerData);
    }
}
