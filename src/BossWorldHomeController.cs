/*
 * Keeps a static reference to the most recently awakened instance. The button handler plays a
 * click, clears ItemManager.isHome and loads the BossWorldLoopy scene.
 */
using UnityEngine;

public class BossWorldHomeController : MonoBehaviour
{
    public static BossWorldHomeController instance;

    private void Awake()
    {
        instance = this;
    }

    public void AddActionBtn()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        ItemManager.isHome = false;
        Singleton<WaitScene>.Instance.LoadScene("BossWorldLoopy");
    }
}
