/*
 * Join request record: the applicant's userId, name and cp, the target clan's id, name and
 * appearance fields, a fee, a time and a JoinClanReqStatus.
 */
using UnityEngine;

namespace Clan
{
    public class JoinClanReq
    {
        public JoinClanReq() { }
        public string reqId { get; set; }
        public string userId { get; set; }
        public string name { get; set; }
        public int cp { get; set; }
        public int clanId { get; set; }
        public string clanName { get; set; }
        public int clanAvatar { get; set; }
        public int clanFlag { get; set; }
        public int clanAvatarVip { get; set; }
        public int clanAvatarBorder { get; set; }
        public long time { get; set; }
        public int fee { get; set; }
        /// <summary>
        /// global:: reaches the JoinClanReqStatus declared outside the Clan namespace.
        /// </summary>
        public global::JoinClanReqStatus status { get; set; }
    }
}
