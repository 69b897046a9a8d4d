/// <summary>
/// A plain data class of eight public fields with no logic and no initial values.
/// </summary>
public class StoneObject
{
    public float x;
    public bool isDrop;
    public int point;
    public int type;
    public int percentDrop;
    public float hp;
    public float speed;
    public float delayTime;
}
