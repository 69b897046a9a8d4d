/*
 * Loads daily quest definitions from a JSON text asset in Resources into a list on a static
 * instance that persists across scene loads. Awake sets the instance before Start loads, so
 * listDailyQuest stays null until Start runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LoadDataJson : MonoBehaviour
{
    public static LoadDataJson instance;

    public List<DailyQuest> listDailyQuest;

    void Awake ()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        LoadDataDailyQuest();
    }

    public static LitJson.JsonData loadData(string fileName)
    {
        // Returns null when no TextAsset exists at that Resources path.
        TextAsset txtContent = Resources.Load(fileName) as TextAsset;
        if (txtContent != null)
        {
            return LitJson.JsonMapper.ToObject(txtContent.text);
        }
        return null;
    }

    void LoadDataDailyQuest ()
    {
        listDailyQuest = new List<DailyQuest>();
        // A missing file makes Count throw on null, which is logged and leaves the list empty; a
        // field that fails to parse stops the loop, keeping earlier entries.
        try
        {
            LitJson.JsonData _dataInfo = LoadDataJson.loadData("01 QuarelixJson/DailyQuest");
            for (int i = 0; i < _dataInfo.Count; i++)
            {
                DailyQuest temp = new DailyQuest();
                temp.id = int.Parse(_dataInfo[i]["id"].ToString());
                temp.name = _dataInfo[i]["name"].ToString();
                temp.reward = int.Parse(_dataInfo[i]["reward"].ToString());
                temp.require = int.Parse(_dataInfo[i]["require"].ToString());
                temp.go = int.Parse(_dataInfo[i]["go"].ToString());
                listDailyQuest.Add(temp);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }
}

#region //thong tin cua cac nhiem vu
public class DailyQuest
{
    public int id { get; set; }

    public string name { get; set; }

    public int reward { get; set; }

    public int require { get; set; }

    public int go { get; set; }
}
#endregion
