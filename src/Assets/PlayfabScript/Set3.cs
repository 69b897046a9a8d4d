/// <summary>
/// Plain class that carries a single public int named Data.
/// </summary>
public class Set3
{
	public int Data;
}
