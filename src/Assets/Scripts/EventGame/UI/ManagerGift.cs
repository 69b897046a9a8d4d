/*
 * Fills the gift screen from HandleAward's static results when it starts: up to three first-set
 * items with their sprites and amounts, one second-set frame and badge, and one third-set image.
 * The second and third sets arrive as 1-based indices into _set2 and _set3, where 0 means nothing
 * to show. Both record their result in DecodeData before HandleSet1Final runs and IsGift is reset
 * to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerGift : MonoBehaviour {


    public Text Tit;
    public Text[] data1;
    public Image[] sprite1;
    public Image khung;
    public Image nhan;
    public Text Ten;
    public Image anh;
    public Text Ten_set3;
    indexset1[] indexset1 = new indexset1[3];
    public InforSet1[] _set1 = new InforSet1[15];
    public InforSet2[] _set2 = new InforSet2[25];
    public InforSet3[] _set3 = new InforSet3[40];
    int indexset2;
    int indexset3;
    // Use this for initialization
    void Start () {
        Tit.text = HandleAward.Tit;
        var count1 = HandleAward.ID_Set1.Count;
        var count2 = HandleAward.ID_Set2;
        var count3 = HandleAward.ID_Set3;
        Debug.Log("count1:" + count1);
        Debug.Log("count2:" + count2);
        Debug.Log("count3:" + count3);
        if (count1 > 0)
        {
            for (int i=0;i<count1;i++)
            {
                // Only the first three entries are shown; ids are 1-based, so id 4 picks _set1[3].
                if (i <= 2)
                {
                    sprite1[i].sprite = _set1[HandleAward.ID_Set1[i].id - 1]._sprite;
                    sprite1[i].SetNativeSize();
                    data1[i].text = HandleAward.ID_Set1[i].data.ToString();
                    indexset1[i].index = HandleAward.ID_Set1[i].id;
                    indexset1[i].data = HandleAward.ID_Set1[i].data;
                }
                else
                {
                    continue;
                }
            }
        }
        if (count2>0)
        {
            // An ID_Set2 of 4 selects _set2[3], whose index is saved under its nameindex key.
            khung.sprite = _set2[count2 - 1]._sprite_boder;
            nhan.sprite = _set2[count2 - 1]._sprite_Ìnor;
            khung.SetNativeSize();
            nhan.SetNativeSize();
            Ten.text = _set2[count2 - 1].name;
            DecodeData.Set(_set2[count2 - 1].nameindex, _set2[count2 - 1].index);
   
        }
        if (count3>0)
        {
            anh.sprite = _set3[count3 - 1]._sprite;
            anh.SetNativeSize();
            Ten_set3.text = _set3[count3 - 1].name;
            // The third-set item is marked by storing 1 under its nameindex key.
            DecodeData.Set(_set3[count3 - 1].nameindex, 1);
        }
        HandleAward.Instance.HandleSet1Final();
        GAMESTATE.IsGift = 0;
	}
}
