/*
 * Swaps a boss's weapon sets at half health. Start records the boss's starting health as maxhp;
 * then each frame Gun50 objects are active and Gun100 inactive once health is at most half, and
 * the reverse otherwise.
 */
using UnityEngine;

public class ctrl_gun : MonoBehaviour
{
    public Enemy currentBoss;
    public GameObject[] Gun50;
    public GameObject[] Gun100;
    float hp;
    float maxhp;
    // Start is called before the first frame update
    void Start()
    {
        maxhp = currentBoss.health;
    }

    // Update is called once per frame
    void Update()
    {
        hp = currentBoss.health;
        // Compares 2 * hp with maxhp instead of dividing; with maxhp 1000, an hp of 500 switches
        // to Gun50.
        if (2 * hp <= maxhp)
        {
            for (int i = 0; i < Gun100.Length; i++)
            {
                Gun100[i].SetActive(false);
            }
            for (int i = 0; i < Gun50.Length; i++)
            {
                Gun50[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < Gun100.Length; i++)
            {
                Gun100[i].SetActive(true);
            }
            for (int i = 0; i < Gun50.Length; i++)
            {
                Gun50[i].SetActive(false);
            }
        }
    }
}
