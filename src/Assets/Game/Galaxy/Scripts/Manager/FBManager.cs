/*
 * Connects the game to Facebook and AppsFlyer. Start initialises the SDKs, login loads the
 * player's profile and friends from the Graph API, and the results are written into GAMESTATE,
 * analytics, chat, tournament and sync managers. A login runs OnLoginClick or login, then
 * AuthCallback, then getinfo. getinfo's GetInfoCallback does most of the work and then reports
 * through the stored actionOnClick and actionTest callbacks. EndCode packs player progress into
 * one 32-bit integer with Convert10to2 and Convert2to10, and GetScoreCallback unpacks friends'
 * scores with the same bit layout. The class also sends share intents, app requests and
 * screenshots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.MiniJSON;
using Facebook.Unity;
using Newtonsoft.Json;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Localization;

public class FBManager : SingletonGame<FBManager>
{
    private int isLogOutClickCount;
    
    public bool InitFacebook;
    public bool InitAdFlyer;
    public string googleProject;
    public RenderTexture sceneShot;
    
    [Header("AdFlyer Settings")] public string adFlyerKey;
    public int countFriend;

    /// <summary>
    /// Set once a login has gone through. OnLoginClick returns early while it is true, and
    /// GetInfoCallback clears it when the profile request fails.
    /// </summary>
    public bool isLogin;
   
    /// <summary>
    /// Holds the last 32-character bit string built by EndCode.
    /// </summary>
    public string bitData;
    /// <summary>
    /// Set the first time GetScoreCallback receives at least one score entry.
    /// </summary>
    private bool checkGet;
    /// <summary>
    /// Created in Start on a child GameObject, and queried after every successful profile load.
    /// </summary>
    private QueryLeaderBoardFriendBehaviour dataLeaderboardFriend;
    /// <summary>
    /// Caller of the latest OnLoginClick. GetInfoCallback reports true or false to it, so an
    /// earlier caller's callback is replaced.
    /// </summary>
    private Action<bool> actionOnClick;
    private Action<bool> pushlishAction;
    private Action<bool> actionTest;
    
    /// <summary>
    /// The leaderboard helper must be created here before any login, because GetInfoCallback calls
    /// it unconditionally. Both SDK branches log activation and resume a login that the SDK already
    /// holds.
    /// </summary>
    void Start()
    {
        GameObject dataLeaderboardFriendbehaviour = new GameObject();
        dataLeaderboardFriendbehaviour.transform.SetParent(gameObject.transform);
        dataLeaderboardFriend = dataLeaderboardFriendbehaviour.AddComponent<QueryLeaderBoardFriendBehaviour>();
        if (InitFacebook)
        {
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(AppEventName.ActivatedApp);
                FB.ActivateApp();
                if (FB.IsLoggedIn)
                {
                    OnLoginClick(null);
                }
            }
            else
                FB.Init(() =>
                {
                    FB.LogAppEvent(AppEventName.ActivatedApp);
                    FB.ActivateApp();
                    if (FB.IsLoggedIn)
                    {
                        OnLoginClick(null);
                    }
                });
        }

        if (InitAdFlyer)
        {
            AppsFlyer.setAppsFlyerKey(adFlyerKey);
            AppsFlyer.setAppID("YOUR_APPSFLYER_APP_ID");
            AppsFlyer.setCollectIMEI(false);
            AppsFlyer.init(adFlyerKey);
            AppsFlyer.trackAppLaunch();
        }
    }

    /// <summary>
    /// Sends a rich AppsFlyer event with a fixed "af_quantity" of "1".
    /// </summary>
    public void AppsFlyerTrackEvent(string name)
    {
        Dictionary<string,string> afDic = new Dictionary<string, string>();
        afDic.Add("af_quantity","1");
        AppsFlyer.trackRichEvent(name, afDic);
    }
    
    public void PutEventFB(string appevent, float value  = 0, Dictionary<string, object> des = null)
    {
    }

    public void PushPurchaseEventFB(float price, string currencyCode, string sku, string des)
    {
    }


    public static bool HavePublishActions
    {
        // True only when logged in and the current token's permission list contains
        // "publish_actions".
        get { return FB.IsLoggedIn && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions") ? true : false; }
        private set { }
    }

    private void addfriend(Friends fa)
    {
    }

    /// <summary>
    /// Packs progress into 32 bits in this order: ship (4), power (3), limit (2), level (7),
    /// endless wave (8), CombatPower/100 (8). Example: ship 3, power 2, limit 1, level 5, wave 0
    /// and CombatPower 1200 give "0011"+"010"+"01"+"0000101"+"00000000"+"00001100". Any field wider
    /// than its slot keeps only its low bits. A ship of 8 or more sets bit 31, so the returned int
    /// is negative.
    /// </summary>
    public int EndCode()
    {
        // Defaults to 3 when no ship flag is set. Otherwise the highest index from 1 to 10 whose
        // flag equals 1 wins.
        int spaceshipSelected = 3;
        for (int i = 1; i < 11; i++)
        {
            if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0) == 1)
            {
                spaceshipSelected = i;
            }
        }

        bitData = string.Empty;
        bitData += Convert10to2(spaceshipSelected, 4);
        bitData += Convert10to2(DecodeData.Get(GAMESTATE.POWER_UP_SHIP + spaceshipSelected, 0), 3);
        bitData += Convert10to2(DecodeData.Get(GAMESTATE.LIMIT_POWER + spaceshipSelected, 0), 2);
        bitData += Convert10to2(DecodeData.Get(GAMESTATE.LEVEL, 1), 7);
        bitData += Convert10to2(AchivermentManager.maxStagePassEndless, 8);
        bitData += Convert10to2(PlayerPrefs.GetInt("CombatPower") / 100, 8);

        return Convert2to10(bitData);
    }

    public void OnLoginClick(Action<bool> actionOnClick = null)
    {
        Debug.Log("vai ca null");
        // The callback is stored before the isLogin check, so even an ignored click replaces the
        // callback that GetInfoCallback will report to.
        this.actionOnClick = actionOnClick;
        if (isLogin)
        {
            return;
        }

        Debug.Log("OnLoginClick" + HavePublishActions);
        // If the SDK already holds a session, this skips the login dialog. It marks the player
        // logged in at once, without waiting for the profile request.
        if (FB.IsLoggedIn)
        {
            Debug.Log("IsLoginDoneWithPublishAction");
            getinfo(callback =>
            {
                if (callback)
                {
                }
            });
            int enc = EndCode();
            
            isLogin = true;
        }
        else
        {
            login();
        }
    }

    /// <summary>
    /// Does nothing without a connection. Otherwise it hands logout to the sync manager's Facebook
    /// handler and clears isLogin so OnLoginClick can run again.
    /// </summary>
    public void Logout()
    {
        if (!RoomManager.CheckConnection())
        {
            return;
        }

        isLogOutClickCount++;
        SyncGameManager.Instance.facebook.Logout(true);
        isLogin = false;
    }

    /// <summary>
    /// Requests only read permissions. The analytics login event is recorded when the dialog opens,
    /// before AuthCallback knows the outcome.
    /// </summary>
    public void login()
    {
        
        if (!RoomManager.CheckConnection())
        {
            return;
        }

        List<string> perms = new List<string>() {"public_profile", "user_friends"};
        FB.LogInWithReadPermissions(perms, AuthCallback);
        Singleton<AnalysticManager>.Instance.FacebookLogin();
    }

    /// <summary>
    /// Reads the string as big-endian binary, treating any nonzero digit as 1. Example: "0110"
    /// gives 4 + 2 = 6. An empty string gives 0, and a non-digit character makes int.Parse throw.
    /// </summary>
    public int Convert2to10(string a)
    {
        int b = 0;
        char c;
        for (int i = 0; i <= a.Length - 1; i++)
        {
            c = a[i];
            int d = int.Parse(c.ToString());
            if (d != 0)
                b += 1 << (a.Length - 1 - i);
        }

        return b;
    }

    /// <summary>
    /// Builds the binary digits least significant first by repeated division, then reverses them
    /// and fits them to exactly dodai characters. Example: 6 gives "011", reversed to "110", then
    /// left-padded to "0110" for dodai 4. When there are more digits than dodai, the index offset
    /// turns positive and only the low bits remain: 20 ("10100") with dodai 4 becomes "0100".
    /// </summary>
    public string Convert10to2(int a, int dodai)
    {
        char[] convert = new char[dodai];
        int dodaibinh = a;
        int du;
        string dauvao = string.Empty;
        do
        {
            du = dodaibinh % 2;
            dodaibinh = dodaibinh / 2;
            dauvao += du.ToString();
        } while (dodaibinh > 0);

        char[] str = dauvao.ToCharArray();


        int len = str.Length;
        Array.Reverse(str);
        for (int i = 0; i < dodai; i++)
        {
            if (i < (dodai - len))
            {
                convert[i] = '0';
            }
            else
            {
                convert[i] = str[i - (dodai - len)];
            }
        }

        string ketqua = string.Empty;
        ketqua = new string(convert);
        return ketqua;
    }
    //LogInWithPublishPermissions
    public void LoginPushlishAction(Action<bool> pushlishAction)
    {
        // FBLoginRs invokes this field without a null check, so callers must pass a callback.
        this.pushlishAction = pushlishAction;
        List<string> perms = new List<string>() {"publish_actions"};
        FB.LogInWithPublishPermissions(perms, FBLoginRs);
    }

    /// <summary>
    /// Branches on FB.IsLoggedIn rather than on the result object. On success it starts the profile
    /// request, grants the login gold reward if that manager exists, and marks the player logged
    /// in. A cancelled or failed login clears isLogin.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            var aToken = AccessToken.CurrentAccessToken;
            foreach (string s in aToken.Permissions)
            {
                Debug.Log(s);
            }

            getinfo(callback =>
            {
                if (callback)
                {
                }
            });
            int spaceshipSelected = 3;
            for (int i = 1; i < 9; i++)
            {
                if (DecodeData.Get(UpgradeWP.GetSpaceShipPrefsNew(i), 0) == 1)
                {
                    spaceshipSelected = i;
                }
            }

            int enc = EndCode();
            
            if (GoldInapp.Instance != null)
            {
                Debug.Log("++++++++==========++++++++++");
                GoldInapp.Instance.ReceiveGoldLogin();
            }
            isLogin = true;
        }
        else
        {
            Debug.Log("User cancelled login");
            isLogin = false;
        }
    }

    /// <summary>
    /// Reports whether the session now holds "publish_actions", whatever the login result itself
    /// says.
    /// </summary>
    public void FBLoginRs(ILoginResult result)
    {
        //Check for Publish Permission...
        if (HavePublishActions)
        {
            pushlishAction(true);
        }
        else
        {
            pushlishAction(false);
        }
    }

    /// <summary>
    /// Does nothing when the sync check failed, and the callback is then never invoked. Otherwise
    /// it shows the saved-game popup. Restoring reloads item and achievement data and asks for a
    /// restart. Declining reports false.
    /// </summary>
    public void OnCheckSyncCallback(SyncData data, bool success, Action<bool> callback)
    {
        if (success)
        {
            ABIPlugins.SingletonPopup<SavedGamePopup>.Instance.Show();
            ABIPlugins.SingletonPopup<SavedGamePopup>.Instance.SetData(data, (restore) =>
            {
                if (restore)
                {
                    if (callback != null) callback(true);
                    ItemManager.Instance.UpdateData();
                    AchivermentManager.Instance.LoadData();
                    ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(
                        TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey
                            .msg_restart_game_update),
                        null, () =>
                        {
                            // Confirming the dialog swaps the ship preferences before quitting.
                            SwipPrefShip spre = new SwipPrefShip();
                            spre.CheckSwipShip();
                            Application.Quit();
                        }, string.Empty);
                    // The app quits after five seconds even if the dialog is never confirmed.
                    StartCoroutine(Util.IDelayForSecond(5.0f, () => { Application.Quit(); }));
                }
                else
                {
                    if (callback != null) callback(false);
                }
            });
        }
    }

    /// <summary>
    /// Asks the Graph API for id, name, email and up to 100 friends. The callback is kept in a
    /// field, so only the latest caller is notified, and only on success.
    /// </summary>
    public void getinfo(Action<bool> actionTest)
    {
        string query = "me?fields=id,name,email,friends.limit(100)";
        FB.API(query, HttpMethod.GET, this.GetInfoCallback);
        this.actionTest = actionTest;
    }

    public void GetInfoCallback(IGraphResult result)
    {
        // On an error or empty body, only actionOnClick hears about the failure. actionTest is not
        // invoked.
        if (result.Error != null || string.IsNullOrEmpty(result.RawResult))
        {
            Debug.LogError(result.Error);
            isLogin = false;
            if (actionOnClick != null) actionOnClick(false);
            return;
        }

        Debug.Log(result.RawResult);
        // SimpleJSON reads the profile fields here, and DeserializeJSONFriends parses the same raw
        // text again with MiniJSON.
        JSONNode data = JSON.Parse(result.RawResult);
        GAMESTATE.user_id = data["id"];
        Singleton<AnalysticManager>.Instance.SetFacebookIdProperties(GAMESTATE.user_id);
        ChatHandler.Instance.facebookId = GAMESTATE.user_id;
        GAMESTATE.name = data["name"];
        // The server profile lookup is asynchronous. The user, global rank and country rank are
        // filled in later, and only when the response carries a user.
        DungRequestBehaviour
            .mProfileBehaviour.RequestData(GAMESTATE.user_id, (callBack) =>
            {
                if (callBack.user != null)
                {
                    GAMESTATE.Us = Singleton<DungRequestBehaviour>.Instance.ConvertToUser(callBack.user);
                    GAMESTATE.rankGlobal = callBack.rankGlobal;
                    GAMESTATE.rankCountry = callBack.rankCountry;
                }
            }, (callback) => { });
        GAMESTATE.user_email =
            data["email"];
        Texture2D tex = getimagebyurl.Instance.getimageid(data["id"]);
        GAMESTATE.avatar = tex;
        List<object> friends = DeserializeJSONFriends(result.RawResult);
        countFriend = friends.Count;
        // Each friend ID is appended to GAMESTATE.ListIdFriend, and the list is not cleared here.
        foreach (object friend in friends)
        {
            var entry = (Dictionary<string, object>) friend;
            GAMESTATE.ListIdFriend.Add(entry["id"].ToString());
        }

        dataLeaderboardFriend.QueryLeaderBoardFriendFacebook();
        string newname = GAMESTATE.name;
        // If a different Facebook ID was stored earlier, a transfer request is sent from the old
        // ID to the new one before currentID is overwritten.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("currentID", string.Empty)) &&
            !string.Equals(PlayerPrefs.GetString("currentID", string.Empty), GAMESTATE.user_id))
        {
            DungRequestBehaviour.mTranferAcount.Request(PlayerPrefs.GetString("currentID", string.Empty),
                GAMESTATE.user_id, newname);
        }

        // The name and ID are saved only when the profile returned a non-empty ID.
        if (!string.IsNullOrEmpty(GAMESTATE.user_id))
        {
            PlayerPrefs.SetString("NameUser", newname);
            PlayerPrefs.SetString("currentID", GAMESTATE.user_id);
        }

        TournamentHandler.Instance.UpdateMyInfo(newname);
        actionTest(true);
        if (ItemManager.isLoginFBInvite)
            ABIPlugins.SingletonPopup<UILoginFBReward>.Instance.CheckFriendReward();
        AccessToken tk = AccessToken.CurrentAccessToken;
        string currentsceneName = SceneManager.GetActiveScene().name;
        SyncGameManager.Instance.facebook.OnLoggedInSuccess(GAMESTATE.user_id, GAMESTATE.name);
        if (actionOnClick != null) actionOnClick(true);
    }

    /// <summary>
    /// Merges the "data" arrays of "invitable_friends" and "friends". Either key may be absent, and
    /// with both absent the list is empty. The response must be a JSON object, because dict is used
    /// without a null check.
    /// </summary>
    public static List<object> DeserializeJSONFriends(string response)
    {
        var dict = Json.Deserialize(response) as Dictionary<string, object>;
        object resultsObj;
        List<object> friends = new List<object>();
        if (dict.TryGetValue("invitable_friends", out resultsObj))
        {
            friends = (List<object>) ((Dictionary<string, object>) resultsObj)["data"];
        }

        if (dict.TryGetValue("friends", out resultsObj))
        {
            friends.AddRange((List<object>) ((Dictionary<string, object>) resultsObj)["data"]);
        }

        return friends;
    }

    /// <summary>
    /// Posts the score to the player's Facebook scores. The response is only logged, and the
    /// Firebase branch only writes a log line.
    /// </summary>
    public void Postscore(int score, Action callback = null)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["score"] = score.ToString();
        FB.API("/me/scores", HttpMethod.POST, delegate (IGraphResult result)
        {
            Debug.Log("PostScore Result: " + result.RawResult);

        }, dict);
        Debug.Log("Postscore FB ===============");
        if (TSingleton<FirebaseManager>.Instance.success)
        {
            Debug.Log("Postscore FireBase ===============");
        }
    }
    /// <summary>
    /// Reads the "score" entry through Convert.ToInt32, which accepts the boxed numeric types
    /// MiniJSON produces.
    /// </summary>
    public int convertObj(Dictionary<string, object> obj)
    {
        var entry = (Dictionary<string, object>) obj;

        return Convert.ToInt32(entry["score"]);
    }

    /// <summary>
    /// Makes Request to delete the player's score from the Database
    /// </summary>
    public void DELscore()
    {
        FB.API("/app/scores?fields=score,user.limit(100)", HttpMethod.DELETE,
            delegate(IGraphResult result) { Debug.Log(result.RawResult); Debug.Log(result.Error); });
    }

    /// <summary>
    /// Returns whatever GetInfoCallback last stored, which may be empty before any login.
    /// </summary>
    public string getmyid()
    {
        return GAMESTATE.user_id;
    }


    //share Message
    public void shareMessage(int ids, int coin)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),
            "Invitation received");
        string ms = string.Empty;
        // A coin value of 11 is treated as an invite worth 5 crystals. Any other value is shown as
        // coin × 1000 gold, for example 2 becomes "Gold 2000".
        if (coin == 11)
        {
            ms = "Room info: Code " + ids + ", Crystal x" + 5 +
                 ". \nUrl: https://galaxy.example/invite\nSending PvP invitation in Galaxy Attack: Alien Shooter.";
        }
        else
        {
            ms = "Room info: Code " + ids + ", Gold " + coin * 1000 +
                 ". \nUrl: https://galaxy.example/invite\nSending PvP invitation in Galaxy Attack: Alien Shooter.";
        }

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),
            ms);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    /// <summary>
    /// Opens the Facebook app-request dialog with no suggested friends, no filters and empty data.
    /// </summary>
    public void Invitefriend()
    {
        List<string> suggestedFriends = null;
        string message, title;
        const string data = "";
        title = "Galaxy Attack: Alien Shooter";
        message = "This game is awesome, join me. now.";
        FB.AppRequest(message, suggestedFriends, null, null, null, data,
            title,
            AppRequestCallback);
    }

    /// <summary>
    /// "cancelled" is checked before "request". Only a sent request advances the invite daily quest
    /// and the friend-invite achievement counter.
    /// </summary>
    private static void AppRequestCallback(IAppRequestResult result)
    {
        Debug.Log("AppRequestCallback");
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }

        Debug.Log(result.RawResult);
        object obj = 0;

        if (result.ResultDictionary.TryGetValue("cancelled", out obj))
        {
            Debug.Log("Request cancelled");
        }
        else if (result.ResultDictionary.TryGetValue("request", out obj))
        {
            DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, (int) TypeEventDaily.INVITE_FRIEND);
            Debug.Log("Request sent");
            AchivermentManager.getFBFriend++;
            Singleton<AchivermentManager>.Instance.UpdateData();
        }
    }

    /// <summary>
    /// Fetches up to 100 scores for the app, and GetScoreCallback decodes them.
    /// </summary>
    public void getscore()
    {
        FB.API("/app/scores?fields=score,user.limit(100)", HttpMethod.GET, this.GetScoreCallback);
    }

    /// <summary>
    /// An entry without "data" leaves the list empty. Each entry must carry "user" with "id" and
    /// "name", and a numeric "score".
    /// </summary>
    public void GetScoreCallback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }

        List<object> scoreList = new List<object>();
        object obj;
        if (result.ResultDictionary.TryGetValue("data", out obj))
        {
            scoreList = (List<object>) obj;
        }

        foreach (object score in scoreList)
        {
            var entry = (Dictionary<string, object>) score;
            var user = (Dictionary<string, object>) entry["user"];

            string userId = user["id"].ToString();
            GAMESTATE.ListIdFriend.Add(userId);
            int scoreValue = Convert.ToInt32(entry["score"]);
            string userName = user["name"].ToString();

            Friends f = new Friends();
            f.name = userName;
            f.id = userId;
            if (scoreValue != 0)
            {
                // Convert.ToString(value, 2) gives the full 32-bit two's-complement form for
                // negative values, so EndCode's sign-bit case round-trips. The substrings follow
                // the same offsets as EndCode: 0, 4, 7, 9, 16 and 24.
                string dode10 = Convert.ToString(scoreValue, 2).PadLeft(32, '0');
                f.bestSpaceship = Convert2to10(dode10.Substring(0, 4));
                f.power = Convert2to10(dode10.Substring(4, 3));
                f.limit = Convert2to10(dode10.Substring(7, 2));
                f.level = Convert2to10(dode10.Substring(9, 7));
                f.highWaveEndless = Convert2to10(dode10.Substring(16, 8));

                // This is CombatPower divided by 100, as packed by EndCode.
                f.combatPower = Convert2to10(dode10.Substring(24, 8));
            }
            else
            {
                // A zero score means no progress was encoded. Only the level is set explicitly,
                // and the other fields keep their defaults.
                f.level = 0;
            }

            f.score = scoreValue;
        }

        if (scoreList.Count > 0 && !checkGet) checkGet = true;
    }

    /// <summary>
    /// Makes rTex the active render texture, leaving it active afterwards, and copies its full size
    /// into a fixed 720×1280 RGB texture.
    /// </summary>
    Texture2D toTexture2D(RenderTexture rTex)
    {
        Texture2D tex = new Texture2D(720, 1280, TextureFormat.RGB24, false);
        RenderTexture.active = rTex;
        tex.ReadPixels(new Rect(0, 0, rTex.width, rTex.height), 0, 0);
        tex.Apply();
        return tex;
    }

    /// <summary>
    /// Waiting for the end of the frame makes ReadPixels capture the finished frame. The PNG is
    /// uploaded to the player's photos, and the share quest is counted as soon as the post is sent,
    /// before any response.
    /// </summary>
    public IEnumerator ShareScreenShot(string description)
    {
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();
        var wwwForm
            = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "ScreenShot.png");
        FB.API("me/photos", HttpMethod.POST, this.ShareScreenShotCallback, wwwForm);
        DailyQuestManager.UpdateData(1, TypeDailyQuest.SOCIAL, (int) TypeEventDaily.SHARE);
    }

    /// <summary>
    /// Shows the success dialog for every result, including errors.
    /// </summary>
    private void ShareScreenShotCallback(Facebook.Unity.IResult result)
    {
        ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show("Share your profile successful!", null, null, string.Empty);
    }
}
