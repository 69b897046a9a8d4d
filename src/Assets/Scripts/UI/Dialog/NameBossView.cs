/*
 * Shows the current boss's name on a sprite for a few seconds. Show records the boss, writes
 * listName[index-1] (or a fixed tutorial name) followed by a roman numeral for the difficulty, and
 * tweens the text to x 0 over two seconds. Four seconds later, EndShow hides the sprite and
 * restores the text's saved position.
 */
using DG.Tweening;
using UnityEngine;

public class NameBossView : Singleton<NameBossView>
{

    public TextMesh nameBoss;

    public string[] listName;

    Vector3 savePos;
    public int typeBossNow;
    public int levelBossNow;
    SpriteRenderer mSpriteRenderer;
    void Start()
    {
        savePos = nameBoss.transform.localPosition;
        mSpriteRenderer = GetComponent<SpriteRenderer>();
        mSpriteRenderer.enabled = false;
    }
    public void Show(int index, int type)
    {
        // Special mode shows no name at all.
        if (ItemManager.isSpecialMode)
            return;
        typeBossNow = type;
        levelBossNow = index;
        mSpriteRenderer.enabled = true;
        string Type = string.Empty;
        // Easy gives "I", Medium gives "II", and any other type gives "III".
        if (type == (int)BossType.Easy)
        {
            Type = "I";
        }else if(type == (int)BossType.Medium)
        {
            Type = "II";
        }else
        {
            Type = "III";
        }
        // Indices below 1 are raised to 1, so listName[0] is used.
        if (index - 1 < 0)
        {
            index = 1;
        }
        if(TSingleton<GameContext>.Instance.isTutorial)
        {
			nameBoss.text = "Soklo Guardian";
		} else
		{
            nameBoss.text = listName[index - 1] + " - " + Type;
        }

        nameBoss.transform.DOLocalMoveX(0, 2.0f);
        Invoke("EndShow", 4);
    }

    void EndShow()
    {
        mSpriteRenderer.enabled = false;
        nameBoss.transform.localPosition = savePos;
    }
}
