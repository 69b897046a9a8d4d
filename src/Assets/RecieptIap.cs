/*
 * Serializable record of a store name, a transaction id and a payload string.
 */
using System;

[Serializable]
public class RecieptIap
{
	public string Store;

	public string TransactionID;

	public string Payload;
}
