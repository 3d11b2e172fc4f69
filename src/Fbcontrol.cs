/*
 * Facebook for the whole run: login state, login and logout (the settings button shows which),
 * and sharing.
 */
using UnityEngine;
using Facebook;

public class Fbcontrol : MonoBehaviour
{
    public static Fbcontrol Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public bool CheckLogin()
    {
        return FB.IsLoggedIn;
    }

    public void FbLogin()
    {
        FB.LogIn(ok =>
        {
            if (MenuControl.Instance != null)
            {
                MenuControl.Instance.settingMenu.changeImg();
            }
        });
    }

    public void FbLogout()
    {
        FB.LogOut();
        if (MenuControl.Instance != null)
        {
            MenuControl.Instance.settingMenu.ChangetoLogin();
        }
    }

    public void ShareFb()
    {
        FB.Share();
    }
}
