/*
 * Start-screen buttons: DownNow loads the spl scene and plays the button sound, while UpdateNow
 * only plays the sound.
 */
using UnityEngine;

public class tabtostartControl : MonoBehaviour
{
	public void DownNow()
	{
		Application.LoadLevel("spl");
		AudioControl.Instance.OnButton(0);
	}

	public void UpdateNow()
	{
		AudioControl.Instance.OnButton(0);
	}
}
