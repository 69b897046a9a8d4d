/// <summary>
/// Plain class that carries a single public int named Data.
/// </summary>
public class Set2
{
	public int Data;
}
