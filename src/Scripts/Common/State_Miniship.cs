/// <summary>
/// Five ordered stages, numbered zero through four.
/// </summary>
public enum State_Miniship
{
    STATE1,
    STATE2,
    STATE3,
    STATE4,
    STATE5
}
