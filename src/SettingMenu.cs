/*
 * Settings panel that copies the stored audio volumes, the effect and vibration switches and the
 * Fbcontrol login state into its controls, and writes changes back. The effect and vibration flags
 * are inverted: a stored 0 means on, so with no key saved both toggles show on. At Start it walks
 * its whole hierarchy once, logging each object through AndroidAgent and replacing four English
 * labels with Chinese text.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingMenu : MonoBehaviour {
	public Slider Music, Fx;
	public Toggle Efff, Vibra;
	public Image bt;
	public Sprite[] imgBt;
	void OnEnable()
	{
		Music.value = PlayerPrefs.GetFloat("volumnMusic");
		Fx.value = PlayerPrefs.GetFloat("volumnFX");
		Efff.isOn = PlayerPrefs.GetInt("enableEff") == 0 ? true : false;
		Vibra.isOn = PlayerPrefs.GetInt("enableVibra") == 0 ? true : false;
		// imgBt[1] is the logged-in button image and imgBt[0] the logged-out one.
		if (Fbcontrol.Instance.CheckLogin())
		{
			bt.sprite = imgBt[1];
		}
		else
		{
			bt.sprite = imgBt[0];
		}
	}
	public void changeImg()
	{
		if(Fbcontrol.Instance.CheckLogin())
		{
			bt.sprite = imgBt[1];
		}
		else
		{
			bt.sprite = imgBt[0];
		}
	}
    public void ChangetoLogin()
	{
		bt.sprite = imgBt[0];
	}

	public void OnChangeMusic()
	{
		AudioControl.Instance.ChangeVolumnMusic(Music.value);
	}

	public void OnChangeFX()
	{
		AudioControl.Instance.ChangeVolumnFX(Fx.value);
	}

	public void ChangeEnableEff()
	{
		PlayerPrefs.SetInt("enableEff", Efff.isOn ? 0 : 1);
	}

	public void ChangeEnableVibra()
	{
		PlayerPrefs.SetInt("enableVibra", Vibra.isOn ? 0 : 1);
        Debug.Log("x");
	}

	public void commingsoon()
	{
		MenuControl.Instance.notiEndless.Init(9);
	}

	/// <summary>
	/// The same button logs in or out depending on the current state; this method leaves the button
	/// image unchanged.
	/// </summary>
	public void Login()
	{
        if (!Fbcontrol.Instance.CheckLogin()) {
            Fbcontrol.Instance.FbLogin();
        } else {
            Fbcontrol.Instance.FbLogout();
        }
	}

	public void OpenPolicy()
	{
	}
	public void saveGame()
	{
	}
	/// <summary>
	/// Depth-first walk: logs the parent and child names, rewrites matching Text labels, then
	/// recurses into every child.
	/// </summary>
	void Recursive(GameObject parentGameObject)
	{
		if (parentGameObject.transform.parent != null) {
			AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>"+parentGameObject.name);
		}
		if (parentGameObject.GetComponent<Text>() != null)
		{
			AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
			string text = parentGameObject.GetComponent<Text>().text;
			if (text.Equals("MUSIC"))
			{
				parentGameObject.GetComponent<Text>().text = "音乐";
			}
			else if (text.Equals("SOUND FX"))
			{
				parentGameObject.GetComponent<Text>().text = "音效";
			}
			else if (text.Equals("EFFECT"))
			{
				parentGameObject.GetComponent<Text>().text = "特效";
			}
			else if (text.Equals("VIBRATION"))
			{
				parentGameObject.GetComponent<Text>().text = "震动";
			}
		}
		foreach (Transform child in parentGameObject.transform)
		{
			Recursive(child.gameObject);
		}
	}
	void Start()
	{
		Recursive(gameObject);
	}
}
