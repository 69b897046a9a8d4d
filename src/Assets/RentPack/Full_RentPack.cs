/*
 * Serializable entry pairing a name and a reference string with a Unity Sprite avatar.
 */
using System;
using UnityEngine;

[Serializable]
public class Full_RentPack
{
	public string _name;

	public string _reference;

	public Sprite _avatar;
}
