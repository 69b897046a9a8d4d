/*
 * Plain data for one friend entry; SetData fills every field in one call and stores the highWave
 * argument in highWaveEndless.
 */
using UnityEngine;

public class Friends {

    public string id;
    public string name;
    public int score;
    public int level;
    public int bestSpaceship;
    public int limit;
    public int power;
    public int highWaveEndless;
    public int combatPower;

    public void SetData(string id, string name, int score, int level, int bestSpaceship, int limit, int power, int highWave, int combatPower)
    {
        this.id = id;
        this.name = name;
        this.score = score;
        this.level = level;
        this.bestSpaceship = bestSpaceship;
        this.limit = limit;
        this.power = power;
        this.highWaveEndless = highWave;
        this.combatPower = combatPower;
    }
}
