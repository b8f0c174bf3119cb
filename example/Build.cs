/*
 * What the scene builders share: objects with their components, UI screens, buttons tied to the
 * scripts' handlers, and blank placeholders for the missing art and sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	public static GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Obj (string name, Transform parent, bool active)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(active);
		return go;
	}

	public static T Add<T> (GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	public static GameObject Screen (string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<UiRoot>();
		return go;
	}

	public static Text Label (Transform parent, string name, string words = "")
	{
		Text text = Obj(name, parent).AddComponent<Text>();
		text.text = words;
		return text;
	}

	public static Image Picture (Transform parent, string name, float fill = 1)
	{
		Image image = Obj(name, parent).AddComponent<Image>();
		image.fillAmount = fill;
		return image;
	}

	public static GameObject Button (Transform parent, string name, Action onClick, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<Button>().onClick = onClick;
		return go;
	}

	/// <summary>An object with an Animation, for the clips the scripts play on it.</summary>
	public static GameObject Animated (string name, Transform parent = null, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<Animation>();
		return go;
	}

	/// <summary>An object with a Renderer, a blank placeholder for a model or an effect.</summary>
	public static GameObject Model (string name, Transform parent = null, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<Renderer>();
		return go;
	}

	public static AudioClip Sound (string name) { return new AudioClip(name); }

	public static Camera MainCamera (string name, float x, float y, float z)
	{
		GameObject go = Obj(name, null, x, y, z);
		go.tag = "MainCamera";
		go.AddComponent<AudioSource>();
		return go.AddComponent<Camera>();
	}
}
