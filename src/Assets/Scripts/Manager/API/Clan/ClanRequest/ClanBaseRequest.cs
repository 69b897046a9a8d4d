/*
 * Root of the clan requests; its type, set by each subclass constructor, is serialized with the
 * body.
 */
using GameDevWare.Serialization;
using UnityEngine;
using UnityEngine.Networking;
using Facebook.Unity;

namespace Clan
{
    public class ClanBaseRequest
    {
        public ClanBaseRequest(ClanRequestType type)
        {
            this.type = type;
        }

        public ClanRequestType type { get; set; }
    }
}
