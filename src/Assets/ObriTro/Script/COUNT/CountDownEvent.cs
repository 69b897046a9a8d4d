/// <summary>
/// Callback signature that receives an integer count of seconds.
/// </summary>
public delegate void CountDownEvent(int seconds);
