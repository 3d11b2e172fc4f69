/*
 * Free coins in the shop, once a day: checkGet is true while today's coins are not taken, and Get
 * takes them (gold, the reward popup, the store button's red dot off) or says to come back
 * tomorrow.
 */
using System;
using UnityEngine;

public class FreeCoinPack : MonoBehaviour
{
    public float value;
    public StoreButton storeButton;

    public bool checkGet()
    {
        return PlayerPrefs.GetString("timefreecoin") != DateTime.Now.ToString("yyyy-MM-dd");
    }

    public void Get()
    {
        if (checkGet())
        {
            PlayerPrefs.SetString("timefreecoin", DateTime.Now.ToString("yyyy-MM-dd"));
            MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") + value;
            MenuControl.Instance.ShowNormalItemShop(0, value);
            storeButton.DisableRedDot();
        }
        else
        {
            MenuControl.Instance.notiEndless.Init(8);
        }
        AudioControl.Instance.OnButton(0);
    }
}
