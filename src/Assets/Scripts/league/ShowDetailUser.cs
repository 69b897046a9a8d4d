/*
 * Clicking a leaderboard row copies that row's leaderboad data, including its avatar sprite, into
 * the shared detail panel. It then slides the panel to world y 0 over 0.3 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class ShowDetailUser : MonoBehaviour
{
    private GameObject show;
    public ButonClose detail;
    public leaderboad infor;

    void Start()
    {
        // Both are looked up by name, so the panel script must sit on the first child of the
        // object named Show.
        show = GameObject.Find("Show");
        detail = show.transform.GetChild(0).GetComponent<ButonClose>();
    }

    /// <summary>
    /// Unity calls this only if the object has a collider. The panel is filled before the slide
    /// starts.
    /// </summary>
    private void OnMouseDown()
    {
        load();
        show.transform.DOMoveY(0, 0.3f).SetEase(Ease.OutQuad);
        if (GameObject.Find("SoundClick") != null)
        {
            GameObject.Find("SoundClick").GetComponent<SoundFollow>().PlaySound();
        }
    }

    void load()
    {
        detail.name.text = infor.username;
        detail.star.text = infor.sumstart.ToString();
        detail.Endlesss.text = infor.highwave.ToString();
        detail.Level.text = infor.level.ToString();
        detail.avatar.sprite = infor.ava;
        detail.limit.text = infor.limit;
        detail.power.text = infor.power;
        detail.Combat.text = infor.powercombat;
        detail.space= infor.spaceship;
    }
}
