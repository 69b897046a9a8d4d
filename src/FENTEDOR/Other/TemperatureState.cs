/// <summary>
/// Four states: normal, burned, chilled and frozen.
/// </summary>
public enum TemperatureState
{
    normal,
    burned,
    chilled,
    frozen
}
