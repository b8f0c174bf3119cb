/*
 * Shows the flares while timer (seconds, set by CarSelection) runs down, and hides them when it
 * ends.
 */
using UnityEngine;

public class flares : MonoBehaviour {

	public static float timer;
	public GameObject[] flare;

	void Update () {
		bool burning = timer > 0;
		if (burning)
			timer -= Time.deltaTime;
		foreach (GameObject f in flare)
			f.SetActive(burning);
	}
}
