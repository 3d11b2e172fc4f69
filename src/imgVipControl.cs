/*
 * Badge showing when a membership purchase expired. init parents it at the given transform's
 * origin, shows it and prints the saved end date as day/month/year.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class imgVipControl : MonoBehaviour {

	public Text t;
	public void init(Transform trs){
		transform.parent = trs;
		transform.localPosition = Vector3.zero;
		gameObject.SetActive (true);
		DateTime timeUV;
		timeUV = Convert.ToDateTime (PlayerPrefs.GetString("timeendvip"));
		t.text = "Purchase\nExpired " + timeUV.Day + "/" + timeUV.Month + "/" + timeUV.Year;
	}
	public void Out(){
		gameObject.SetActive (false);
	}
}
