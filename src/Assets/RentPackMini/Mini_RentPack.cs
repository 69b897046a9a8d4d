/*
 * Serializable entry with an id, an index, a reference string and two prices.
 */
using System;

[Serializable]
public class Mini_RentPack
{
	public int _id;

	public int index;

	public string _reference;

	public int _price1;

	public int _price2;
}
