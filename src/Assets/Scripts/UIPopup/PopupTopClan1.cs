using UnityEngine;

/// <summary>
/// Declares a PopupClan subclass that adds no members of its own.
/// </summary>
public class PopupTopClan1 : PopupClan
{
}
