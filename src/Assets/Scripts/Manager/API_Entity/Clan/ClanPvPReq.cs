/*
 * Clan PvP request record, delivered in FetchReceivedClanPvPResponse pages: clan-prefixed fields
 * describe the sending clan, toClan-prefixed fields the target clan.
 */
using UnityEngine;

public class ClanPvPReq
{
    public ClanPvPReq() { }
    public string reqId { get; set; }
    public int clanId { get; set; }
    public string clanName { get; set; }
    public int clanAvatar { get; set; }
    public int clanFlag { get; set; }
    public int clanAvatarVip { get; set; }
    public int clanAvatarBorder { get; set; }
    public int toClanId { get; set; }
    public string toClanName { get; set; }
    public int toClanAvatar { get; set; }
    public int toClanFlag { get; set; }
    public int toClanAvatarVip { get; set; }
    public int toClanAvatarBorder { get; set; }
    public long time { get; set; }
    /// <summary>
    /// Reuses JoinClanReqStatus, the same status enum as join requests.
    /// </summary>
    public JoinClanReqStatus status { get; set; }
}
