/*
 * When Space is released, writes one JSON object per child Enemy (health, drop, fire, shield and
 * frozen settings) as an array to Resources/DataEnemy/<object name>.txt under
 * Application.dataPath, replacing any existing file. Every child must carry an Enemy component.
 */
using UnityEngine;
using System.IO;
using System.Text;


public class CreateDataChicken : MonoBehaviour
{
    private Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    void GoWrite()
    {
        GroupStone groupStone = new GroupStone();
        LitJson.JsonData parsed = LitJson.JsonMapper.ToObject("[]");
        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        for (int i = 0; i < mTransform.childCount; i++)
        {
            Enemy enemy = mTransform.GetChild(i).GetComponent<Enemy>();
            LitJson.JsonData pair = new LitJson.JsonData();
            pair["Hp"] = enemy.health;
            pair["isDrop"] = enemy.dropBonus;
            pair["percentDrop"] = enemy.percentBonus;
            pair["point"] = enemy.pointForDie;
            pair["isFire"] = enemy.isFire;
            pair["isLoop"] = enemy.isLoop;
            pair["timeLoop"] = enemy.timeLoop;
            pair["delayStartFire"] = enemy.delayStartFire;
            pair["speedBullet"] = enemy.speedBullet;
            pair["typeEnemy"] = enemy.typeEnemy;
            pair["isShield"] = enemy.isShield;
            pair["timeDelayShield"] = enemy.delayTimeShield;
            pair["isFrozenAttack"] = enemy.isFrozenAttack;
            parsed.Add(pair);
        }

        WriteJson(gameObject.name, parsed);
    }
    void Update()
    {
    	if(Input.GetKeyUp(KeyCode.Space))
    	{
    	    GoWrite();
    	}
    }
    /// <summary>
    /// Deletes and recreates the file so the new JSON replaces the old content completely; ".txt"
    /// is appended to the given name.
    /// </summary>
    public void WriteJson(string to_fileName_dot_json, LitJson.JsonData content)
    {
        string filePath = Application.dataPath + "/Resources/DataEnemy/" + to_fileName_dot_json + ".txt";

        if (File.Exists(filePath))
        { File.Delete(filePath); }

        StreamWriter streamWriter = File.CreateText(filePath);
        streamWriter.Write(content.ToJson());
        streamWriter.Close();
    }

   

}
