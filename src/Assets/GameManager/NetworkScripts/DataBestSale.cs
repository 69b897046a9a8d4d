/*
 * Serializable sale settings; totalDaySale and typeCrystalBestSale default to 1 and the other
 * fields to zero or null.
 */
using System;

[Serializable]
public class DataBestSale
{
	public string outOfDate;

	public int type;

	public int typeDevice;

	public int totalDaySale = 1;

	public int typeCrystalBestSale = 1;
}
