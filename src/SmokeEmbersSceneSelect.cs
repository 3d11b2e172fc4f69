/*
 * Each button handler loads one fixed demo scene by name in single mode, replacing the current
 * scene. The scene names must be in the build.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SmokeEmbersSceneSelect : MonoBehaviour {

    public void LoadSmokeDemo01 () {
		SceneManager.LoadScene( "smoke_demo01" );
	}

    public void LoadSmokeDemo02()
    {
        SceneManager.LoadScene("smoke_demo02");
    }

    public void LoadSmokeDemo03()
    {
        SceneManager.LoadScene("smoke_demo03");
    }
}
