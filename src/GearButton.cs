/*
 * Shows img on start only if the saved newgear preference equals 1, hides it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class GearButton : MonoBehaviour {

	public GameObject img;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("newgear") == 1) {
			img.SetActive (true);
		} else {
			img.SetActive (false);
		}
	}
	
}
