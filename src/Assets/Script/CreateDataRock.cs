/*
 * Runs once on Start. Each child Stone and its local position become a JSON record (x, drop,
 * point, type, hp, speed, delay), and the array is written to DataRockWave/<object name> under
 * Application.dataPath with no extension added.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class CreateDataRock : MonoBehaviour
{

    private Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    void Start()
    {
        GoWrite();
    }

    void GoWrite()
    {
        GroupStone groupStone = new GroupStone();
        LitJson.JsonData parsed = LitJson.JsonMapper.ToObject("[]");
        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        for (int i = 0; i < mTransform.childCount; i++)
        {
            StoneObject stoneObject = new StoneObject();
            Stone stone = mTransform.GetChild(i).GetComponent<Stone>();
            stoneObject.x = mTransform.GetChild(i).localPosition.x;
            stoneObject.percentDrop = stone.percentBonus;
            stoneObject.isDrop = stone.dropBonus;
            stoneObject.point = stone.pointForDie;
            stoneObject.type = stone.percentBonus / 5;
            stoneObject.hp = stone.hp;
            stoneObject.speed = stone.speed;
            // The delay is the child's height above y = 8 divided by its speed; a child at y = 18
            // with speed 2 gets 5.
            stoneObject.delayTime = (mTransform.GetChild(i).localPosition.y - 8) / stoneObject.speed;
            LitJson.JsonData pair = new LitJson.JsonData();
            pair["x"] = stoneObject.x;
            pair["percentDrop"] = stoneObject.percentDrop;
            pair["isDrop"] = stoneObject.isDrop;
            pair["point"] = stoneObject.point;
            pair["type"] = stoneObject.type;
            pair["hp"] = stoneObject.hp;
            pair["speed"] = stoneObject.speed;
            pair["delayTime"] = stoneObject.delayTime;
            parsed.Add(pair);
        }

        WriteJson(gameObject.name, parsed);
    }
    /// <summary>
    /// Any existing file is deleted first, so the new array replaces it entirely.
    /// </summary>
    public void WriteJson(string to_fileName_dot_json, LitJson.JsonData content)
    {
        string filePath = Application.dataPath + "/DataRockWave/" + to_fileName_dot_json;

        if (File.Exists(filePath))
        { File.Delete(filePath); }

        StreamWriter streamWriter = File.CreateText(filePath);
        streamWriter.Write(content.ToJson());
        streamWriter.Close();
    }


   

}
