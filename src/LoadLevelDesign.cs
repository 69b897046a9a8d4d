/*
 * Loads level designs from a JSON resource through LoadDataJson.loadData when the component
 * starts, turning each entry into a LevelDesign with its waves, and exposes them through the
 * static instance. Every field is read by converting the JSON value to text and parsing it. Any
 * exception is logged, ending the load with only the levels completed so far.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class LoadLevelDesign : MonoBehaviour
{
	public static LoadLevelDesign instance;

	public List<LevelDesign> listLevel = new List<LevelDesign>();

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		LoadData();
	}

	void LoadData()
	{
		// A fresh list replaces any previous one, so the list is never left with duplicates from
		// an earlier load.
		listLevel = new List<LevelDesign>();
		try
		{
			JsonData data = LoadDataJson.loadData("01 QuarelixJson/LevelDesign");
			for (int i = 0; i < data.Count; i++)
			{
				LevelDesign level = new LevelDesign();
				level.level = int.Parse(data[i]["level"].ToString());
				// Invariant culture makes "1.5" parse the same regardless of the device locale.
				level.timeFly = float.Parse(data[i]["timeFly"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
				level.speedFlyBullet = float.Parse(data[i]["speedFlyBullet"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
				level.delayFlyBullet = float.Parse(data[i]["delayFlyBullet"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
				JsonData waves = data[i]["listWave"];
				for (int j = 0; j < waves.Count; j++)
				{
					WaveDesign wave = new WaveDesign();
					wave.wave = int.Parse(waves[j]["wave"].ToString());
					wave.typeFlyPath = int.Parse(waves[j]["typeFlyPath"].ToString());
					wave.maxEnemyFly = int.Parse(waves[j]["maxEnemyFly"].ToString());
					wave.maxFlyAttack = int.Parse(waves[j]["maxFlyAttack"].ToString());
					wave.goGroup = int.Parse(waves[j]["goGroup"].ToString());
					level.listWave.Add(wave);
				}
				// A level is added only after all its waves parse, so a failure inside one level
				// drops that level entirely.
				listLevel.Add(level);
			}
		}
		catch (System.Exception ex)
		{
			Debug.Log(ex.ToString());
		}
	}
}
