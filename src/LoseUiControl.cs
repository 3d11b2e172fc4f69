/*
 * Drives the level-lose panel. Init shows the panel with formatted exp, gold and elapsed time,
 * fills the gear slots, picks a reward multiplier and its button sprite, and opens the level-up
 * panel if the stored level rose. The ad buttons request a rewarded ad and pass EndAdsGold or
 * EndAdsExp as the callback, which add the extra reward and update the labels. Start relabels
 * fixed English objective texts in the panel's hierarchy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoseUiControl : MonoBehaviour {

    /// <summary>
    /// t[0] shows exp, t[1] gold and may be unassigned (it is null-checked), t[2] the elapsed time.
    /// </summary>
    public Text[] t;
    private int _gold;
    private int _exp;
    public GameObject rewardGold;
    public GameObject rewardExp;
    public UIGearEndGame[] doG;
    public Image btx2gold;
    public Image btx2exp;
    public Sprite[] spr;
    private int scaleGold;
    private int scaleExp;

    public void Init(int exp, int gold, int time)
    {       
        
        this.gameObject.SetActive(true);
        t[0].text = GetString(exp);

        if (t[1] != null)
        {
            t[1].text = GetString(gold);
        }
        _exp = exp;
        _gold = gold;
        // Time is in seconds: 125 gives "2:05".
        t[2].text = (time / 60).ToString() + ":" + (time % 60).ToString("00");
        // Slots with an index below gbase.Count get an entry; the first slot past them is
        // initialized with the true flag, the rest empty. With Count 2 and four slots: 0 and 1
        // filled, 2 flagged, 3 empty.
        for (int i = 0; i < doG.Length; i++)
        {
            if (i < GameManager.Instance.gbase.Count)
            {
                doG[i].Init(GameManager.Instance.gbase[i]);
            }
            else if (i == GameManager.Instance.gbase.Count)
            {
                doG[i].Init(null,true);
            }
            else
            {
                doG[i].Init(null);
            }            
        }

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The int overload excludes 5, so the multiplier is 2, 3 or 4, shared by gold and exp.
            scaleExp = UnityEngine.Random.Range(2, 5);
            scaleGold = scaleExp;
        }
        else
        {
            scaleExp = 4;
            scaleGold = 4;
        }
        // Multipliers 2 to 4 map to spr[0] to spr[2], so spr needs at least three sprites.
        btx2exp.GetComponent<Image>().sprite = spr[scaleExp - 2];

        if (btx2gold != null)
        {
            btx2gold.GetComponent<Image>().sprite = spr[scaleGold - 2];
        }
        if (PlayerPrefs.GetInt("levelnv") > PlayerControl.Instance.oldLevel)
        {
            InitUIPlayerControl.Instance.lvUp.ActiveThis();
        }

    }
   
    public void showAdGold()
    {
        PlatformAction.DoAction("herofight.reward.gold");
        AdsControl.Instance.ShowReward(EndAdsGold);
    }
    private void EndAdsGold()
    {
        // Only the extra part is added to the saved gold: 100 gold at scale 3 adds 200, and the
        // label then shows 300.
        PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") + _gold * (scaleGold - 1));
        _gold = _gold * scaleGold;
        if (t[1] != null)
        {
            t[1].text = string.Empty + GetString(_gold);
        }
        if (rewardGold != null)
        rewardGold.SetActive(false);
        FireBaseControl.Instance.LogEventAds("gold_lose");
    }
    public void showAdExp()
    {
        PlatformAction.DoAction("herofight.reward.exp");
        AdsControl.Instance.ShowReward(EndAdsExp);
    }
    private void EndAdsExp()
    {
        // Grants the extra exp the same way as gold; this label shows the raw number rather than
        // the GetString short form.
        GameManager.Instance.ChangeExp(_exp * (scaleExp - 1), true);
        _exp = _exp * scaleExp;
        t[0].text = string.Empty + _exp;
        rewardExp.SetActive(false);
        FireBaseControl.Instance.LogEventAds("exp_lose");
    }
    /// <summary>
    /// Values under 10000 are shown whole; larger ones are divided down to one decimal with a
    /// suffix: 15300 gives "15.3K", 2500000 gives "2.5M".
    /// </summary>
    string GetString(float value)
    {

        if (value < 10000)
        {
            return String.Format("{0}", (int)value);
        }
        else if (value < 1000000)
        {
            value = value / 1000;
            return value.ToString("F1") + "K";
        }
        else if (value < 1000000000)
        {
            value = value / 1000000;
            return value.ToString("F1") + "M";
        }
        else if (value < 1000000000000)
        {
            value = value / 1000000000;
            return value.ToString("F1") + "B";
        }
        else
        {
            value = value / 1000000000000;
            return value.ToString("F1") + "T";
        }
    }
    void Start()
    {
        Recursive(this.gameObject);
    }

    /// <summary>
    /// Same walk as the loading screen's, logging every link and Text value, but it replaces four
    /// objective labels with fixed localized strings on an exact match.
    /// </summary>
    void Recursive(GameObject parentGameObject)
    {
        if (parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }
        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            string txt = parentGameObject.GetComponent<Text>().text;
            if (txt.Equals("Complete level."))
            {
                parentGameObject.GetComponent<Text>().text =("通关");
            }
            else if (txt.Equals("Damage taken less than 15% max HP."))
            {
                parentGameObject.GetComponent<Text>().text =("受到伤害少于15%HP.");
            }
            else if (txt.Equals("Clear level within 120s."))
            {

                parentGameObject.GetComponent<Text>().text =("120秒内通关.");
            }
            else if (txt.Equals("Damage taken less than 5% max HP."))
            {
                parentGameObject.GetComponent<Text>().text =("受到伤害少于5%HP.");
            }
        }
        foreach (Transform child in parentGameObject.transform)
        {
            
            Recursive(child.gameObject);
        }

    }
}
