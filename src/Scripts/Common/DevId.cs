/// <summary>
/// Developer identifiers; the last two members alias earlier values instead of adding new ones.
/// </summary>
public enum DevId
{
    NONE,
    Melvovex,
    Quarelix,
    Dung,
    Tan,
    Syvaza,
    Thanh = Syvaza,
    Hiep = Quarelix
}
