/*
 * Links tournament data types to the request objects held by the RequestMananger singleton. Each
 * read method issues an asynchronous request and copies the returned objects field by field into
 * TopPlayerInfo, TournamentConfig or TournamentDetail. It then calls the caller's callback,
 * passing nulls when nothing comes back. AddOrUpdateTopAllTournamentUser starts its leaderboard
 * read only from the score write's completion callback. ListUtils holds list/array copies plus the
 * sorting and trimming that keep leaderboard dictionaries at a fixed size.
 */
using System;
using System.Collections.Generic;
using BraroTo;
using BraroTo.Data;
using Firebase.Unity.Editor;
using Firebase;


public class FirebaseTournament
{
    public FirebaseTournament()
    {
    }

    /// <summary>
    /// Sets the editor database URL to the argument. Then, if the app options report a database
    /// URL, it sets the editor URL again to that value.
    /// </summary>
    private void InitializeFirebase(string FIREBASE_URL)
    {
        //Set DataBase
        FirebaseApp app = FirebaseApp.DefaultInstance;
        app.SetEditorDatabaseUrl(FIREBASE_URL);
        if (app.Options.DatabaseUrl != null)
        {
            app.SetEditorDatabaseUrl(app.Options.DatabaseUrl);
        }
    }

    /// <summary>
    /// Copies the five fields into a TournamentAllScore and writes it. The leaderboard read for the
    /// same userId starts inside the write's completion callback, so the two requests always run in
    /// that order. A null callback still lets the read run, but its result is dropped.
    /// </summary>
    public void AddOrUpdateTopAllTournamentUser(
        TopPlayerInfo mAsynTopUserInfo, System.Action<int, List<TopPlayerInfo>, string> callback = null)
    {
        var aa = new TournamentAllScore();
        aa.id = mAsynTopUserInfo.id;
        aa.nickname = mAsynTopUserInfo.nickname;
        aa.score = mAsynTopUserInfo.score;
        aa.userId = mAsynTopUserInfo.userId;
        aa.countryCode = mAsynTopUserInfo.countryCode;

        Singleton<RequestMananger>.Instance.UpdateTopAllTournament.UpdateScore(aa, () =>
        {
            Singleton<RequestMananger>.Instance.ReadTopAllTournament.ReadTopAll(aa.userId, (topUsers, rank) =>
            {
                if (callback == null)
                {
                    return;
                }
                // A null list gives (0, null, null); an empty list gives minScore 0 with an empty
                // list.
                if (topUsers != null)
                {
                    var minScore = 0;
                    var rs = new List<TopPlayerInfo>();
                    for (int i = 0; i < topUsers.Count; i++)
                    {
                        var p = new TopPlayerInfo();
                        p.id = topUsers[i].id;
                        p.nickname = topUsers[i].nickname;
                        p.score = topUsers[i].score;
                        p.userId = topUsers[i].userId;
                        p.countryCode = topUsers[i].countryCode;
                        rs.Add(p);
                    }
                    if (topUsers.Count > 0)
                    {
                        // Score of the last returned entry; it is the lowest only if the request
                        // returns the list in descending order.
                        minScore = topUsers[topUsers.Count - 1].score;
                    }
                    callback(minScore, rs, rank);
                }
                else
                {
                    callback(0, null, null);
                }
            });
        });
    }

    /// <summary>
    /// Looks the player up by myInfo.id, not userId. A null list yields (null, string.Empty), where
    /// AddOrUpdateTopAllTournamentUser passes a null rank instead.
    /// </summary>
    public void ReadTopAllTournamentInfo(PlayerInfo myInfo, System.Action<List<TopPlayerInfo>, string> callback)
    {
        Singleton<RequestMananger>.Instance.ReadTopAllTournament.ReadTopAll(myInfo.id, (list, rank) =>
        {
            if (list != null)
            {
                var rs = new List<TopPlayerInfo>();
                for (int i = 0; i < list.Count; i++)
                {
                    var p = new TopPlayerInfo();
                    p.id = list[i].id;
                    p.nickname = list[i].nickname;
                    p.score = list[i].score;
                    p.countryCode = list[i].countryCode;
                    p.userId = list[i].userId;
                    rs.Add(p);
                }
                callback(rs, rank);
            }
            else
            {
                callback(null, string.Empty);
            }
        });
    }

    /// <summary>
    /// Keys are ignored. Every value must be a Dictionary&lt;string, object&gt; or the cast throws
    /// InvalidCastException. The result follows dictionary enumeration order and is not sorted.
    /// </summary>
    public static List<TopPlayerInfo> ParseTopPlayer(Dictionary<string, object> userList)
    {
        var topPlayers = new List<TopPlayerInfo>();
        foreach (var pair in userList)
        {
            var playerInfo = new TopPlayerInfo();
            playerInfo.Parse((Dictionary<string, object>)pair.Value);
            topPlayers.Add(playerInfo);
        }
        return topPlayers;
    }

    /// <summary>
    /// Both config and rewards must be non-null, otherwise the callback gets (null, null). The
    /// level field is not set, so the TournamentConfig passed on has level null.
    /// </summary>
    public void ReadTournamentConfig(System.Action<TournamentConfig, List<TournamentReward>> callback)
    {
        Singleton<RequestMananger>.Instance.ReadTournamentConfig.ReadConfig((config, rankRewards) =>
        {
            if (config != null && rankRewards != null)
            {
            var tc = new TournamentConfig();
            tc.bonusType = config.bonusType;
            tc.date = config.date;
            tc.numTour = config.numTour;
            tc.playDur = config.playDur;
            tc.req = config.req;
            tc.rewardDur = config.rewardDur;
            tc.startTime = config.startTime;
            tc.waitDur = config.waitDur;
            callback(tc, rankRewards);
            }
            else
            {
                callback(null, null);
            }
        });
    }

    /// <summary>
    /// detail and detail.records are dereferenced without a null check, so a null there throws
    /// inside the callback. Each record becomes a PlayerInfo with id, maTime, nickname and wave
    /// only; userId and countryCode stay null.
    /// </summary>
    public void ReadTournamentDetail(string date, string start, System.Action<TournamentDetail> callback)
    {
        Singleton<RequestMananger>.Instance.ReadTournamentDetail.ReadConfig(date, start, (detail) =>
        {
            var tc = new TournamentDetail();
            tc.playerInfos = new PlayerInfo[detail.records.Count];
            for (int i = 0; i < detail.records.Count; i++)
            {
                var d = detail.records[i];
                tc.playerInfos[i] = new PlayerInfo();
                tc.playerInfos[i].id = d.id;
                tc.playerInfos[i].maTime = d.maTime;
                tc.playerInfos[i].nickname = d.nickname;
                tc.playerInfos[i].wave = d.wave;
            }
            tc.players = detail.players;
            tc.rewards = detail.rewards;
            callback(tc);
        });
    }

    /// <summary>
    /// Parses the entries and sorts them by descending score; SortAndCut then sorts again and drops
    /// entries past max. The dictionary is refilled keyed by each player's id. ToDictionary omits
    /// totalMatchs, which Parse had read, so that value is lost. Two players with the same id make
    /// Add throw ArgumentException.
    /// </summary>
    public void SortAndCutTopAllUser(ref Dictionary<string, object> userList, int max)
    {
        var sortList = ParseTopPlayer(userList);
        sortList.Sort();
        ListUtils.SortAndCut(sortList, max);
        
        userList.Clear();
        for (int i = 0; i < sortList.Count; i++)
        {
            userList.Add(sortList[i].id, sortList[i].ToDictionary());
        }
    }
}




/// <summary>
/// List utils
/// </summary>
public static class ListUtils
{
    /// <summary>
    /// Extension method that swaps two elements in place; out-of-range indices throw from the list
    /// indexer.
    /// </summary>
    public static void Swap<T>(this IList<T> list, int indexA, int indexB)
    {
        var tmp = list[indexB];
        list[indexB] = list[indexA];
        list[indexA] = tmp;
    }

    /// <summary>
    /// Copies into a new list, but the elements are shared references, not copies.
    /// </summary>
    public static List<T> ParserListPlayer<T>(T[] _topUserList)
    {
        var rs = new List<T>();
        for (int i = 0; i < _topUserList.Length; i++)
        {
            rs.Add(_topUserList[i]);
        }
        return rs;
    }

    public static T[] ParserPlayerArrays<T>(List<T> _topUserList)
    {
        var rs = new T[_topUserList.Count];
        for (int i = 0; i < _topUserList.Count; i++)
        {
            rs[i] = _topUserList[i];
        }
        return rs;
    }

    /// <summary>
    /// List.Sort uses PlayerInfo.CompareTo, which orders by wave from highest to lowest. The sort
    /// is unstable, so equal waves may reorder.
    /// </summary>
    public static PlayerInfo[] SortTopUser(PlayerInfo[] players)
    {
        var rs = ParserListPlayer(players);
        rs.Sort();
        return ParserPlayerArrays(rs);
    }

    /// <summary>
    /// Sorts the scores ascending, then walks them from the largest. For each score it moves the
    /// first remaining player with that score to the result. Example: scores [5, 9, 5] sort to [5,
    /// 5, 9]; it picks 9, then the first 5, then the other, giving a descending list where ties
    /// keep input order. Cost grows with the square of the count.
    /// </summary>
    public static List<TopPlayerInfo> SortTopAllUser(TopPlayerInfo[] players)
    {
        var top = ParserListPlayer(players);
        var scores = new int[top.Count];
        for (int i = 0; i < top.Count; i++)
        {
            scores[i] = top[i].score;
        }
        Array.Sort(scores);

        var rs = new List<TopPlayerInfo>();
        for (int j = 0; j < scores.Length; j++)
        {
            for (int i = 0; i < top.Count; i++)
            {
                if (scores[scores.Length - j - 1] == top[i].score)
                {
                    rs.Add(top[i]);
                    top.RemoveAt(i);
                    break;
                }
            }
        }

        return rs;
    }

    /// <summary>
    /// Same selection as SortTopAllUser, keyed on wave instead of score.
    /// </summary>
    public static List<PlayerInfo> SortTopCurrentUser(PlayerInfo[] players)
    {
        var top = ParserListPlayer(players);
        var scores = new int[top.Count];
        for (int i = 0; i < top.Count; i++)
        {
            scores[i] = top[i].wave;
        }
        Array.Sort(scores);

        var rs = new List<PlayerInfo>();
        for (int j = 0; j < scores.Length; j++)
        {
            for (int i = 0; i < top.Count; i++)
            {
                if (scores[scores.Length - j - 1] == top[i].wave)
                {
                    rs.Add(top[i]);
                    top.RemoveAt(i);
                    break;
                }
            }
        }

        return rs;
    }

    /// <summary>
    /// Sorts with each element's CompareTo, then keeps the first max items: 15 items with max 10
    /// drops indices 10 to 14. A negative max with a non-empty list makes RemoveRange throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static void SortAndCut<T>(List<T> list, int max)
    {
        list.Sort();
        if (list.Count > 0 && list.Count > max)
        {
            list.RemoveRange(max, list.Count - max);
        }
    }

    /// <summary>
    /// Orders the per-tournament players by wave, highest first. Only entries before index
    /// MAX_TOUR_TOP_USER are written back, keyed by id. Later iterations remove from sortList and
    /// add nothing.
    /// </summary>
    public static void SortAndCutTopUser(ref Dictionary<string, object> userList)
    {
        var top = TournamentDetail.ParsePlayerInfoList(userList);
        var sortList = SortTopCurrentUser(top);
        userList.Clear();
        for (int i = 0; i < sortList.Count; i++)
        {
            if (i >= TourConst.MAX_TOUR_TOP_USER)
            {
                sortList.RemoveAt(i);
            }
            else
            {
                userList.Add(sortList[i].id, sortList[i].ToDictionary());
            }
      
        }
    }
}
