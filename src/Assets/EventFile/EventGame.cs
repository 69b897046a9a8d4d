/*
 * Serializable holder of five values; the five-argument constructor copies each one into its
 * field.
 */
using System;

[Serializable]
public class EventGame
{
	public int a;

	public string b;

	public string c;

	public int d;

	public int e;

	public EventGame()
	{
	}

	public EventGame(int a, string b, string c, int d, int e)
	{
		this.a = a;
		this.b = b;
		this.c = c;
		this.d = d;
		this.e = e;
	}
}
