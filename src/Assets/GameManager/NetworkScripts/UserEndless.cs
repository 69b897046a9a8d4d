/*
 * Serializable endless player entry; Endless.ReturnTime formats its Second field as hours, minutes
 * and seconds.
 */
using System;

[Serializable]
public class UserEndless
{
	public string id;

	public string name;

	public int score;

	public int hightWave;

	public int Second;

	public string idCountry;
}
