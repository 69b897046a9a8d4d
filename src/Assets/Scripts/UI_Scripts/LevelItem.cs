/*
 * One button on the level-select map. On Start it shows the level as locked or unlocked, attaches
 * the shared selection effect to the current or recommended level, and adds a star display fed
 * from the stored PASS_CAMPAIGN value for that level. Update adds Facebook friend avatars once.
 * ClickLevel first waits for any asset bundle download for the level, then sets the campaign
 * difficulty and opens the item popup before play.
 */
using System.Collections.Generic;
using ABIPlugins;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    private Color color;
    public int level;
    public Image img;
    private bool active = true;
    private int x = 1;
    public GameObject obMove;
    public GameObject star;
    private AsyncOperation checkLoad;
    public Sprite deActive;
    public Sprite activeSprite;
    public Text mesh;
    private bool checkAvata;
    private List<User> friend;
    private GameObject avataFriend;
    private Sprite avatar;
    private Transform mTransform;
    public Button btnLevel;
    private int passlevel;

    private void Awake()
    {
        // Read once in Awake; ScrollItem compares level against it to decide whether the level is
        // locked.
        passlevel = DecodeData.Get(GAMESTATE.LEVEL, 1);
        mTransform = this.gameObject.transform;
        btnLevel.onClick.AddListener(() => ClickLevel());
    }
    private void ScrollItem()
    {
        color = img.color;
        color.a = 0.3f;
        // A locked level also has its stored star value forced to 0, so its star display later
        // shows 0.
        if (passlevel < level)
        {
            img.sprite = deActive;
            mesh.text = string.Empty;
            active = false;
            DecodeData.Set(GAMESTATE.PASS_CAMPAIGN + level, 0);
        }
        else
        {
            img.sprite = activeSprite;
            mesh.text = level + string.Empty;
            mesh.color = Color.white;
        }
        // When coming back to level select, the effect goes to the recommended level and the
        // current-level step below is skipped.
        if (ItemManager.isBackSelectLV)
        {
            if (level == ItemManager.levelShowRecommend)
            {
                color.a = 1;
                SetFxSelect();
            }
            return;
        }
        if (DecodeData.Get(GAMESTATE.LEVEL, 1) == level)
        {
            // The newest unlocked level has its star value reset to 0 in both PlayerPrefs and
            // DecodeData, unless it is the last level.
            if (level != SyncDataUtil.MAX_LEVEL)
            {
                PlayerPrefs.SetInt("PassCampaign" + level, 0);
                DecodeData.Set(GAMESTATE.PASS_CAMPAIGN + level, 0);
            }
            color.a = 1;
            SetFxSelect();
        }
    }

    /// <summary>
    /// A single effect transform is shared by every item, so the last item to call this keeps it.
    /// </summary>
    private void SetFxSelect()
    {
        UIChooseLevel.instance.fxSelectLV.SetParent(mTransform);
        UIChooseLevel.instance.fxSelectLV.localScale = Vector3.one;
        UIChooseLevel.instance.fxSelectLV.localPosition = UIChooseLevel.instance.posFxSelect;
    }

    private void Start()
    {
        // Runs before the star display is built, so the display reads any value ScrollItem just
        // reset; a level with no stored value shows 1.
        ScrollItem();   
        GameObject starController = Instantiate(star, mTransform.position, Quaternion.identity);
        starController.transform.SetParent(mTransform, false);
        starController.transform.localPosition = new Vector3(0, -15, 0);
        starController.GetComponent<StarOfLevel>().Show(DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + level, 1));
    }

    private void ShowFriend()
    {
        // Opens nothing while any popup is on the stack.
        if (PopupManager.Instance.popupStacks.Count == 0)
        {
            SingletonPopup<UIFriendLeaderboard>.Instance.Show(friend[0], avatar, false, "--", "--");
        }
    }

    private void ShowListFriend()
    {
        if (PopupManager.Instance.popupStacks.Count == 0)
        {
            Singleton<GroupFriendsView>.Instance.Show(friend);
        }

    }

    private void Update()
    {
        // The body runs only once, because checkAvata is set even when no friend is at this level,
        // so it never retries later.
        if (FB.IsLoggedIn && !checkAvata && GAMESTATE.friend.Count > 0 && obMove != null)
        {
            friend = Singleton<GAMESTATE>.Instance.GetFriendByLevel(level);
            if (friend != null)
            {
                avataFriend = Instantiate(obMove, mTransform.position, Quaternion.identity);
                Setimagewithid(friend[0].k);
                var tran = avataFriend.transform;
                tran.SetParent(mTransform, false);
                tran.localPosition = new Vector3(0, 200, 0);
                // With several friends, a second avatar copy (offset by 8, sorted above, collider
                // off) gives a stacked look, and a click opens the whole list. With one friend, a
                // click opens that friend's card.
                if (friend.Count > 1)
                {
                    avataFriend.GetComponent<EventClickButton>().OnClickButton += ShowListFriend;
                    GameObject aGameObject = Instantiate(obMove, mTransform.position, Quaternion.identity);
                    aGameObject.GetComponent<Collider2D>().enabled = false;
                    var trans = aGameObject.transform;
                    trans.SetParent(mTransform, false);
                    trans.localPosition = new Vector3(8, 208, 0);
                    aGameObject.GetComponent<Canvas>().sortingOrder = 1;
                }
                else
                {
                    avataFriend.GetComponent<EventClickButton>().OnClickButton += ShowFriend;
                }
            }
            checkAvata = true;
        }
    }

    public void ClickLevel()
    {
        
        // When DownloadByLevel returns true the click stops here, and a successful download
        // callback runs ClickLevel again from the start.
        if (MGLoadBundle.DownloadByLevel(level, (bool success) => 
        {
            if (success)
            {
                ClickLevel();
            }
        }))
            return;
        
        int a = DecodeData.Get(GAMESTATE.PASS_CAMPAIGN + level, 1);

        // The stored value becomes the difficulty, capped at 2, so 3 becomes 2. The difficulty and
        // the click sound are set even for a locked level, which then stops.
        GameManager.difficultLevelCampaign = a;

        if (GameManager.difficultLevelCampaign > 2)
        {
            GameManager.difficultLevelCampaign = 2;
        }
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        if (!active)
        {
            return;
        }
        GoPlayScene();
    }

    private void GoPlayScene()
    {
        GameManager.levelScene = level;
        if (GameManager.levelScene == 1)
        {
            // Choosing level 1 from this map turns the tutorial flag off.
            TSingleton<GameContext>.Instance.isTutorial = false;
        }
        SingletonPopup<UICustomItem>.Instance.Show(false);
    }

    public void Setimagewithid(string id)
    {
        // Asynchronous: the sprite is set in the callback and cached in avatar for ShowFriend's
        // card. Until the callback runs, ShowFriend passes a null avatar.
        FB.API(Getpicture(id,128,128), HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Debug.LogError(result.Error + ": for friend " + id);
                return;
            }
            if (result.Texture == null)
            {
                Debug.Log("LoadFriendImg: No Texture returned");
                return;
            }
            if (result.Texture != null)
            {
                Sprite newSprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2(.5f, .5f));
                avataFriend.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = newSprite;
                avatar = newSprite;
            }

        });
    }

    /// <summary>
    /// Builds a Graph API picture path. Getpicture("42", 128, 128) gives
    /// "/42/picture?g&amp;width=128&amp;height=128"; with no options it is just "/42/picture".
    /// </summary>
    public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {
        string url = string.Format("/{0}/picture", facebookID);
        string query = width != null ? "&width=" + width.ToString() : string.Empty;
        query += height != null ? "&height=" + height.ToString() : string.Empty;
        query += type != null ? "&type=" + type : string.Empty;
        query += onlyURL ? "&redirect=false" : string.Empty;
        if (query != string.Empty)
        {
            url = string.Format("{0}?g{1}", url, query);
        }
        return url;
    }
}
