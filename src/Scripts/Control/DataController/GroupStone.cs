/*
 * Serializable container that collects StoneObject entries in an untyped ArrayList.
 */
using System;
using System.Collections;

[Serializable]
public class GroupStone
{
	public GroupStone()
	{
		this.arraySo = new ArrayList();
	}

	public void AddStone(StoneObject stone)
	{
		this.arraySo.Add(stone);
	}

	public ArrayList arraySo;
}
