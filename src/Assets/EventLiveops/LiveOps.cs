/*
 * Serializable record of an id, two reference strings and an integer price.
 */
using System;

[Serializable]
public class LiveOps
{
	public int id;

	public string reference;

	public string referenceShip;

	public int price;
}
