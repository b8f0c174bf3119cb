/*
 * The host's part of a UI button: the scene ties its onClick to a handler of the game's scripts,
 * and the click command taps it while it is on the screen.
 */
using System;
using UnityEngine;

public class Button : MonoBehaviour
{
	public Action onClick;
}

/// <summary>Marks the root of a screen of UI objects, which show prints.</summary>
public class UiRoot : MonoBehaviour
{
}
