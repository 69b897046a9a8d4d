/// <summary>
/// Data holder pairing a JSON string with an integer type defaulting to 270.
/// </summary>
public class PostTutorial
{
    public string json; 

    public int type = 270;    
}
