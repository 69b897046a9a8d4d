/// <summary>
/// Parameterless callback that CountDownClock fires when its countdown reaches zero.
/// </summary>
public delegate void TimeOutEvent();
