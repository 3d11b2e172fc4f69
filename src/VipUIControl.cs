/*
 * Opens the VIP panel, clearing its red dot and setting up each item with its sprite. checkVip
 * decides whether the daily VIP reward can be claimed, using a date string kept in PlayerPrefs.
 */
using System;
using UnityEngine;

public class VipUIControl : MonoBehaviour
{
    public imgVipControl img;
    public ItemVipUi[] vip;
    public Sprite[] sprVip;
    public GameObject reddot;
    public void Init()
    {
        gameObject.SetActive(true);
        reddot.SetActive(false);
        img.Out();
        for (int i = 0; i < vip.Length; i++)
        {
            // Pairs vip[i] with sprVip[i], so sprVip needs at least as many entries as vip.
            vip[i].Init(this.sprVip[i], this);
        }
    }
    public bool checkVip(VipInfo vipinfo)
    {
        // Only the nonzero id stored as "currentvip" qualifies. The reward is claimable when no
        // date is stored, the stored date is empty, or the stored time is earlier than now on an
        // earlier calendar day: stored yesterday 23:00 with now today 08:00 returns true, stored
        // earlier today returns false.
        if (vipinfo.idVip == PlayerPrefs.GetInt("currentvip") && vipinfo.idVip != 0)
        {
            if (!PlayerPrefs.HasKey("getvipdaily") || PlayerPrefs.GetString("getvipdaily") == string.Empty || (DateTime.Compare(Convert.ToDateTime(PlayerPrefs.GetString("getvipdaily")), System.DateTime.Now) < 0 && Convert.ToDateTime(PlayerPrefs.GetString("getvipdaily")).Date < System.DateTime.Now.Date))
            {
                return true;
            }
            return false;
        }
        return false;
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
