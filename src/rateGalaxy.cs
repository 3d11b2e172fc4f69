/*
 * Runs a popup that promotes two other apps one page at a time, based on the rategalaxy and
 * rateidletap flags in PlayerPrefs. Start shows the first page whose flag is still 0, and Next and
 * Previous switch pages. Rate and OpenIdle open store pages. Close asks MenuControl.CheckApp which
 * reward panel to show next.
 */
using UnityEngine;
using UnityEngine.UI;

public class rategalaxy : MonoBehaviour
{
    public Image bg;
    public Sprite[] spr;
    public GameObject[] bt;
    public GameObject[] video;
    bool firstClose;
    int indexw;
    // Use this for initialization
    void Start()
    {
        firstClose = true;
        // Page 1 takes precedence. If both flags are set, Init is not called and the layout stays
        // as placed in the scene.
        if (PlayerPrefs.GetInt("rateidletap") == 0)
        {
            indexw = 1;
            Init(indexw);
        }
        else if (PlayerPrefs.GetInt("rategalaxy") == 0)
        {
            indexw = 0;
            Init(indexw);
        }
    }

    public void Next()
    {
        // Next moves to the other page only while that page's flag is still 0. Otherwise indexw
        // stays where it is.
        if (indexw == 0)
        {
            if (PlayerPrefs.GetInt("rateidletap") == 0)
            {
                indexw = 1;
                Init(indexw);
            }
        }
        else if (indexw == 1)
        {
            if (PlayerPrefs.GetInt("rategalaxy") == 0)
            {
                indexw = 0;
                Init(indexw);
            }
        }
    }

    public void Previous()
    {
        if (indexw == 0)
        {
            if (PlayerPrefs.GetInt("rateidletap") == 0)
            {
                indexw = 1;
                Init(indexw);
            }
            else if (PlayerPrefs.GetInt("reateninjago") == 0)
            {
                indexw = 1;
                Init(indexw);
            }
        }
        else if (indexw == 1)
        {
            if (PlayerPrefs.GetInt("rategalaxy") == 0)
            {
                indexw = 0;
                Init(indexw);
            }
            else if (PlayerPrefs.GetInt("rateidletap") == 0)
            {
                indexw = 2;
                Init(indexw);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("reateninjago") == 0)
            {
                indexw = 1;
                Init(indexw);
            }
            else if (PlayerPrefs.GetInt("rategalaxy") == 0)
            {
                indexw = 0;
                Init(indexw);
            }
        }
    }

    void Init(int index)
    {
        indexw = index;
        // Page 0 uses spr[0], bt[0] and video[0]. Page 1 uses spr[2] and bt[1] and hides video[0].
        // Other values leave the layout unchanged.
        switch (index)
        {
            case 0:
                bg.sprite = spr[0];
                bt[0].SetActive(true);
                bt[1].SetActive(false);
                video[0].SetActive(true);
                break;
            case 1:
                bg.sprite = spr[2];
                bt[0].SetActive(false);
                bt[1].SetActive(true);
                video[0].SetActive(false);
                break;
            default:
                break;
        }
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=com.example.gameone&referrer=utm_source%3Dfrom_game");
    }

    public void OpenIdle()
    {
        Application.OpenURL("market://details?id=com.example.gametwo&referrer=utm_source%3Dfrom_game");
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // A CheckApp result of 0 or 1 opens the reward panel for that page. 1000 calls the daily
        // bonus on the first close only, and any other result just hides the popup.
        switch (MenuControl.Instance.CheckApp())
        {
            case 1:
                MenuControl.Instance.rewaredGalaxy.Init(1);
                break;
            case 0:
                MenuControl.Instance.rewaredGalaxy.Init(0);
                break;
            case 1000:
                if (firstClose)
                    MenuControl.Instance.callDailyBonus();
                break;
        }
        // Start sets firstClose only once, so later closes during this object's life skip the
        // daily bonus.
        firstClose = false;
    }
}
