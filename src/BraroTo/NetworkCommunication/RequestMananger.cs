/*
 * Persistent host for the network request components. Each property finds the component of that
 * type on this GameObject or adds it, so repeated access reuses one instance. The tournament
 * behaviours keep a single callback field, so a second call before the first reply replaces the
 * earlier callback. Awake destroys this object when another manager exists, and otherwise keeps it
 * across scene loads. ValidateBeforePlay checks PvP privilege for the current user, shows the
 * server's message when access is denied, and passes the result on.
 */
using System;
using ABIPlugins;
using UnityEngine;

namespace BraroTo
{
    public class RequestMananger : Singleton<RequestMananger>
    {
        public StorePvPHistoryBehaviour StorePvPHistoryBehaviour { get { return Get<StorePvPHistoryBehaviour>(); } }
        public ReadPvPRandomInfoBehaviour ReadPvPRandomInfoBehaviour { get { return Get<ReadPvPRandomInfoBehaviour>(); } }
        public ValidatePvPPrivilegeBehaviour ValidatePvPPrivilegeBehaviour { get { return Get<ValidatePvPPrivilegeBehaviour>(); } }
        public SyncLoadGameBehaviour SyncLoadGame { get { return Get<SyncLoadGameBehaviour>(); } }
        public SyncSaveGameBehaviour SyncSaveGame { get { return Get<SyncSaveGameBehaviour>(); } }
        public ReadTournamentConfigBehaviour ReadTournamentConfig { get { return Get<ReadTournamentConfigBehaviour>(); } }
        public ReadTournamentDetailBehaviour ReadTournamentDetail { get { return Get<ReadTournamentDetailBehaviour>(); } }
        public ReadTopAllTournamentBehaviour ReadTopAllTournament { get { return Get<ReadTopAllTournamentBehaviour>(); } }
        public UpdateTopAllTournamentBehaviour UpdateTopAllTournament { get { return Get<UpdateTopAllTournamentBehaviour>(); } }
        public PlayTournamentBehaviour PlayTournament { get { return Get<PlayTournamentBehaviour>(); } }
        public UpdateTopTournamentBehaviour UpdateTopTournament { get { return Get<UpdateTopTournamentBehaviour>(); } }

        private void Awake()
        {
            RequestMananger[] managers = FindObjectsOfType<RequestMananger>();
            for (int i = 0; i < managers.Length; i++)
            {
                // If any other manager is found, this object is destroyed and never made
                // persistent.
                if (managers[i] != this)
                {
                    Destroy(gameObject);
                    return;
                }
            }
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Lazily adds the component, so the first access also creates it on this GameObject.
        /// </summary>
        private T Get<T>() where T : Component
        {
            T behaviour = gameObject.GetComponent<T>();
            if (behaviour == null)
            {
                behaviour = gameObject.AddComponent<T>();
            }
            return behaviour;
        }

        public static void ValidateBeforePlay(Action<bool> callback)
        {
            Instance.ValidatePvPPrivilegeBehaviour.Request(GAMESTATE.user_id, (ok, message) =>
            {
                // A dialog appears only for a denial that carries a message; a silent denial just
                // passes false.
                if (!ok && !string.IsNullOrEmpty(message))
                {
                    SingletonPopup<DialogConfirm>.Instance.Show(message);
                }
                if (callback != null)
                {
                    callback(ok);
                }
            });
        }
    }
}
