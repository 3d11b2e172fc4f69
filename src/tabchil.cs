/*
 * Start-screen controller. It subscribes to Remote Settings updates to read a version code and
 * update text. xxxActive then either shows the update notice, or opens the name prompt and xxx.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class tabchil : MonoBehaviour
{
	private void Awake()
	{
		AddGearControl.Init();
	}

	private void Start()
	{
		RemoteSettings.Updated += this.HandleRemoteUpdate;
	}

	private void OnDestroy()
	{
		RemoteSettings.Updated -= this.HandleRemoteUpdate;
	}

	private void HandleRemoteUpdate()
	{
		// Missing keys fall back to the inspector defaults, and a version equal to DefaultVersion
		// keeps the notice hidden.
		this.version = RemoteSettings.GetInt("versioncode", this.DefaultVersion);
		this.contentUpdate = RemoteSettings.GetString("contentUpdate", this.DefaultContentUpdate);
	}

	private void xxxActive()
	{
		// The notice needs a version above DefaultVersion and non-empty text. Otherwise a nameNv
		// of 0 opens the name prompt, and with no network a requestMang prefab is spawned under
		// the prompt's parent.
		if (this.version <= this.DefaultVersion || this.contentUpdate == string.Empty)
		{
			if (PlayerPrefs.GetInt("nameNv") == 0)
			{
				this.CharacterName.SetActive(true);
			}
			else if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				UnityEngine.Object.Instantiate(Resources.Load("requestMang"), this.CharacterName.transform.parent);
			}
			this.xxx.SetActive(true);
		}
		else
		{
			this.ttt.text = this.contentUpdate;
			this.effObj.SetActive(true);
		}
	}

	/// <summary>
	/// Sets nameNv to 1 the first time, so this path opens the name prompt only once.
	/// </summary>
	public void CloseUpdate()
	{
		this.effObj.SetActive(false);
		if (PlayerPrefs.GetInt("nameNv") == 0)
		{
			PlayerPrefs.SetInt("nameNv", 1);
			this.CharacterName.SetActive(true);
		}
		this.xxx.SetActive(true);
	}

	public GameObject xxx;

	public GameObject CharacterName;

	public GameObject effObj;

	public Text ttt;

	public int DefaultVersion;

	public string DefaultContentUpdate;

	private int version;

	private string contentUpdate;
}
