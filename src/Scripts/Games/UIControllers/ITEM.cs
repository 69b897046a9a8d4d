/// <summary>
/// Item codes with explicit values; CHEST shares 24 with Global.ItemType.Chest_JunkBox.
/// </summary>
public enum ITEM
{
    CHEST = 24,
    CHEST_EPIC = 25,
    CARD_SLOW = 30,
    TICKET = 34,
    PIECE = 35
}
