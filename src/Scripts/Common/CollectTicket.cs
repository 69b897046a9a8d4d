/// <summary>
/// Sources a ticket can be collected from, with Quest as zero.
/// </summary>
public enum CollectTicket
{
    Quest,
    Inapp,
    BestSale
}
