/*
 * Drives the win panel. Init fills the time, resets the counters, fills the equipment slots and
 * picks a 2 to 4 ad multiplier. ActiveStar lights stars for completed missions, grants one-time
 * tower rewards and schedules ChangeIsChange, which starts Update's gold and exp count-ups.
 * Rewarded ads persist the extra amount and raise the shown values. Start walks the panel
 * hierarchy, logging each object and replacing four known mission texts.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class winUiControl : MonoBehaviour
{
    /// <summary>
    /// One flag per mission, indexed in step with Star, mission and rewaredEndGame.
    /// </summary>
    bool[] complMiss;

    public GameObject[] Star;
    public Animator[] mission;

    public Text[] t;

    int _gold = 0;
    int _exp = 0;

    float curGold = 0;
    float curExp = 0;

    public Animator expAnim;
    public Animator goldAnim;

    bool isChangeGold = false;
    bool isChangeExp = false;

    public GameObject rewardGold;
    public GameObject rewardExp;

    public UIGearEndGame[] doG;

    public Image btx2gold;
    public Image btx2exp;

    public Sprite []spr;

    public Image[] rewaredEndGame;
    public Text[] rewardText;

    public Sprite[] rewardSpr;

    int scaleGold;
    int scaleExp;

    /// <summary>
    /// time is in seconds and shows as m:ss, e.g. 125 gives "2:05"; t[1] may be null when the panel
    /// has no gold text.
    /// </summary>
    public void Init(bool[] completemission, int exp, int gold, int time){
		this.gameObject.SetActive (true);
		complMiss = completemission;
        t[0].text = "0000";
        if(t[1] != null)
            t[1].text = "0000";
        t[2].text = (time / 60) + ":" + (time % 60).ToString("00");
        _gold = gold;
		_exp = exp;
		curExp = 0;
		curGold = 0;
		isChangeGold = false;
		isChangeExp = false;
        if (PlayerPrefs.GetInt("levelnv")> PlayerControl.Instance.oldLevel) //kiểm tra levelup
        {
            InitUIPlayerControl.Instance.lvUp.ActiveThis(); //mở đồ họa level up
        }
        PlayerPrefs.SetInt("countlose" ,0);

        // The first gbase.Count slots show gear, the next one gets Init(null, true) and the rest
        // get Init(null, false). With 2 gears and 4 slots, slot 2 is the true one.
        for (int i = 0; i < doG.Length; i++)
        {
            if(i < GameManager.Instance.gbase.Count)
                doG[i].Init(GameManager.Instance.gbase[i], false);
            else if (i == GameManager.Instance.gbase.Count )
                doG[i].Init(null, true);
            else doG[i].Init(null, false);
        }
        // Offline always uses 4, while online picks 2, 3 or 4, since the integer max is exclusive.
        // Gold and exp share the same value, and spr needs three sprites indexed by scale-2.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            scaleExp = 4;
            scaleGold = 4;
        }
        else
        {
            scaleExp = Random.Range(2, 5);
            scaleGold = scaleExp;
        }
        btx2exp.sprite = spr[scaleExp - 2];
        if(btx2gold != null)
            btx2gold.sprite = spr[scaleGold - 2];
    }

	/// <summary>
	/// Each frame closes half the remaining gap, showing the truncated value. Once the value equals
	/// the target, the bonus is shown: gold 100+10*indexMap and exp 100+5*indexMap², e.g. +130 and
	/// +145 for indexMap 3.
	/// </summary>
	void Update(){
		if (isChangeGold && t[1]!=null) {	
			curGold = Mathf.Lerp (curGold, _gold, 0.5f);
			t [1].text = "" + GetString ((int)curGold);
			if (curGold == _gold) {
				isChangeGold = false;
				t [1].text = "" + GetString (_gold)+ "  (+" + GetString(100 + (10*WaveInfo.Instace.indexMap)) + ")" ;
            }
		}
		if (isChangeExp) {			
			curExp = Mathf.Lerp (curExp, _exp, 0.5f);
			t [0].text = "" + GetString ((int)curExp);
            if (curExp == _exp){
                isChangeExp = false;
                t[0].text = "" + GetString(_exp) + "  (+" + GetString(100 + (5 * WaveInfo.Instace.indexMap * WaveInfo.Instace.indexMap)) + ")";
            }
        }
	}

	/// <summary>
	/// Restarts both count-ups and their "run" animations from the first frame; goldAnim may be
	/// null.
	/// </summary>
	public void ChangeIsChange(){
		isChangeGold = true;
		isChangeExp = true;
		expAnim.Play ("run", 0, 0f);

        if(goldAnim != null)
            goldAnim.Play ("run", 0, 0f);
	}

	/// <summary>
	/// Schedules the count-up 0.3 s later. In tower mode, a completed mission grants its reward
	/// only while that tower's star flag is 0, then sets the flag to 1 so later wins skip it.
	/// </summary>
	void ActiveStar(){
		Invoke ("ChangeIsChange", 0.3f);
		int count = 0;
		for (int i = 0; i < complMiss.Length; i++) {
			if (complMiss [i]) {
                count++;
                Star [i].SetActive (true);
				mission [i].Play ("MissionComplete", 0, 0f);
                if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.tower)
                {
                    if (TowerBase.Instance.listItemTower.itemTowers[PlayerPrefs.GetInt("selecttower")].star[i] == 0)
                    {
                        rewaredEndGame[i].gameObject.SetActive(true);
                        rewardText[i].text = WaveManager.Instance.rewaredTowers.rewaredTowers[i].count.ToString();
                        // Reward id 10 gives a created gear, and any other id adds count to the
                        // saved gem total.
                        if (WaveManager.Instance.rewaredTowers.rewaredTowers[i].id == 10)
                        {
                            rewaredEndGame[i].sprite = rewardSpr[1];
                            AddGearControl.AddGear(CreateGearControl.Instance.CreateGear(0, 4, 70, 0));
                        }
                        else
                        {
                            rewaredEndGame[i].sprite = rewardSpr[0];
                            PlayerPrefs.SetFloat("gem", PlayerPrefs.GetFloat("gem") + WaveManager.Instance.rewaredTowers.rewaredTowers[i].count);
                        }

                        TowerBase.Instance.listItemTower.itemTowers[PlayerPrefs.GetInt("selecttower")].star[i] = 1;
                    }
                    else
                    {
                        rewaredEndGame[i].gameObject.SetActive(false);
                    }
                }
			}else
                if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.tower)
                {
                    rewaredEndGame[i].gameObject.SetActive(false);
                }
		}
        if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.tower)
        {
            // Winning the latest unlocked tower advances indexTower, and the tower data is saved
            // either way.
            if (PlayerPrefs.GetInt("selecttower") == TowerBase.Instance.listItemTower.indexTower)
            {
                TowerBase.Instance.listItemTower.indexTower++;
            }
            TowerBase.Instance.SaveDatatower();
        }
    }

    /// <summary>
    /// EndAdsGold runs only when the rewarded ad reports completion to AdsControl.
    /// </summary>
    public void showAdGold()
    {
        PlatformAction.DoAction("herofight.reward.gold");
        AdsControl.Instance.ShowReward(EndAdsGold, null);
    }

    /// <summary>
    /// Adds (scaleGold-1) more multiples to saved gold and raises the shown total to scaleGold
    /// times; e.g. 50 at ×3 adds 100 and counts up to 150. Hiding rewardGold prevents a second
    /// claim.
    /// </summary>
    void EndAdsGold()
    {
        PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") + _gold * (scaleGold - 1));
        _gold = _gold *scaleGold;
        isChangeGold = true;
        if (goldAnim != null)
            goldAnim.Play("run", 0, 0f);
        if (rewardGold != null)
            rewardGold.SetActive(false);
        FireBaseControl.Instance.LogEventAds("gold_win");
    }


    public void showAdExp()
    {
        PlatformAction.DoAction("herofight.reward.exp");
        AdsControl.Instance.ShowReward(EndAdsExp, null);
    }

    /// <summary>
    /// Same as gold, but exp goes through GameManager.ChangeExp, and rewardExp is assumed present.
    /// </summary>
    void EndAdsExp()
    {
        GameManager.Instance.ChangeExp(_exp * (scaleExp - 1), true);
        _exp = _exp * scaleExp;
        isChangeExp = true;
        expAnim.Play("run", 0, 0f);
        rewardExp.SetActive(false);
        FireBaseControl.Instance.LogEventAds("exp_win");
    }

    /// <summary>
    /// Values below 10000 show as whole numbers, and larger ones use one decimal with K, M, B or T,
    /// e.g. 15300 gives "15.3K" and 2500000 gives "2.5M"; 10000 shows "10.0K".
    /// </summary>
    string GetString(float value){
        if (value < 10000)
            return ((int)value).ToString();
        else if(value < 1000000){
            value = value / 1000;
            return value.ToString ("F1") + "K";
        }else if(value < 1000000000){
            value = value / 1000000;
            return value.ToString ("F1") + "M";
        }else if(value < 1000000000000){
            value =  value / 1000000000;
            return value.ToString ("F1") + "B";
        }else{
            value = value / 1000000000000;
            return value.ToString ("F1") + "T";
        }
    }

    void Start(){
        Recursive(gameObject);
    }

    /// <summary>
    /// Visits the hierarchy depth-first, logging each parent-to-child name pair and each Text's
    /// content. It replaces only texts that exactly equal one of the four English mission strings.
    /// </summary>
    void Recursive(GameObject parentGameObject)
    {
        if(parentGameObject.transform.parent != null)
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        if(parentGameObject.GetComponent<Text>() != null){
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            string text = parentGameObject.GetComponent<Text>().text;
            if(text.Equals("Complete level.")){
                parentGameObject.GetComponent<Text>().text = "通关";
            }else if(text.Equals("Damage taken less than 15% max HP.")){
                parentGameObject.GetComponent<Text>().text = "受到伤害少于15%HP.";
            }else if(text.Equals("Clear level within 120s.")){
                parentGameObject.GetComponent<Text>().text = "120秒内通关.";
            }else if(text.Equals("Damage taken less than 5% max HP.")){
                parentGameObject.GetComponent<Text>().text = "受到伤害少于5%HP.";
            }
        }

        foreach (Transform child in parentGameObject.transform)
        {
            Recursive(child.gameObject);
        }
    }
}
