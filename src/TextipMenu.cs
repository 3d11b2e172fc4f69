/*
 * Loading-tip panel. Enabling hides t, acticeT shows it again, and ChangeText reloads
 * LoadingControl's tip list, shows a random tip and logs it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextipMenu : MonoBehaviour
{
	private void OnEnable()
	{
		if (this.t != null && this.t.activeSelf)
		{
			this.t.SetActive(false);
		}
	}

	public void acticeT()
	{
		if (this.t != null && !this.t.activeInHierarchy)
		{
			this.t.SetActive(true);
		}
	}

	public void ChangeText()
	{
		LoadingControl.Instance.ListTip = LoadingControl.Instance.getListTip();
		// For a non-empty list, the integer Random.Range excludes its upper bound, so the index
		// always falls between 0 and Length minus 1.
		this.txt.text = LoadingControl.Instance.ListTip[UnityEngine.Random.Range(0, LoadingControl.Instance.ListTip.Length)];
		AndroidAgent.log("unity:tip:change:" + this.txt.text + " leng:" + LoadingControl.Instance.ListTip.Length);
	}

	public GameObject t;

	public Text txt;
}
