/// <summary>
/// Callback that receives the formatted hh:mm:ss text on each new countdown second.
/// </summary>
public delegate void TimeTickEvent(string data);
