using UnityEngine;
using UnityEngine.UI;
using Localization;

/// <summary>
/// Has no fields, and its Start and Update bodies are empty, so it adds no behaviour.
/// </summary>
public class UiLeaderBoardClanBoss : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
