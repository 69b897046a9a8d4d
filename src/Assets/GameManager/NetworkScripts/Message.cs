/*
 * Serializable message whose Content and Url start empty rather than null, plus a type.
 */
using System;

[Serializable]
public class Message
{
	public string Content = string.Empty;

	public string Url = string.Empty;

	public int type;
}
