/*
 * Loads the weekly quest table from a JSON text resource into a list reached through a static
 * instance. Awake publishes the instance, and Start then builds listWeekyQuest with one WeekyQuest
 * per JSON array entry.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WeekyQuestManager : MonoBehaviour {
	public static WeekyQuestManager instance;
	public List<WeekyQuest> listWeekyQuest;
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	void Start () {
		LoadDataWeekyQuest ();
	}

	public static JsonData loadData(string fileName)
	{
		// Returns null when no TextAsset exists at that Resources path.
		var def = (TextAsset)Resources.Load(fileName);
		if (def!=null)
		{
			return JsonMapper.ToObject(def.text);
		}
		return null;
	}
	void LoadDataWeekyQuest(){
		listWeekyQuest=new List<WeekyQuest>();
		// Any exception, such as data being null or a field failing int.Parse, is logged and ends
		// loading, keeping entries already added.
		try
		{
			var data = loadData("01 QuarelixJson/WeekyQuest");
			for (int i = 0; i < data.Count; i++) {
				WeekyQuest quest = new WeekyQuest ();
				quest.questID = int.Parse(data [i] ["questID"].ToString ());
				quest.questName = data [i] ["questName"].ToString ();
				quest.target = int.Parse(data [i] ["target"].ToString ());
				quest.reward1 = int.Parse(data [i] ["reward1"].ToString ());
				quest.reward2 = int.Parse(data [i] ["reward2"].ToString ());
				listWeekyQuest.Add (quest);
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
}
