/*
 * Fills the level-select popup for one stage and handles the four power-up toggles on it.
 * activeObj takes a 1-based stage index and a mode string. It reads that stage's reward entry from
 * TowerBase.Instance to fill the rewardedMap slots, then writes the level label, the gold and
 * experience numbers, the mission stars and the fight sprite, and finally resets all four power-up
 * items. Each power-up button toggles its slot by whether its ImgEff entry is shown, and copies
 * the choice into a static flag on PowerUpControl. CanClePopUp and Close clear those flags again.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class PopUpSlLevelControl : MonoBehaviour {
    public Text     txtLevel;
    public Text     goldreward;
    public Text     expreward;
    /// <summary>
    /// Three star icons, one per mission; entry i belongs to textMission[i].
    /// </summary>
    public GameObject[] starMission;
    /// <summary>
    /// Three mission lines; activeObj rewrites their text and colour on every call, yellow for an
    /// earned star and white otherwise.
    /// </summary>
    public Text[] textMission;
    /// <summary>
    /// Labels shown while a power-up is selected; slots 0 to 3 are attack, defense, healths and
    /// autoplay, the same order as textCountItem and ImgEff.
    /// </summary>
    public GameObject[] textItemPowerUp;
    public Text[] textCountItem;
    /// <summary>
    /// Selection highlight per power-up; whether an entry is active in the hierarchy is the only
    /// selected state the toggle methods read.
    /// </summary>
    public GameObject[] ImgEff;
    public Image            imageFight;
    /// <summary>
    /// Entry 0 is shown for ordinary stages and entry 1 for tower stages.
    /// </summary>
    public Sprite[]         sprFight;
    /// <summary>
    /// Reward slots; each is filled from one entry of the stage's rewaredNormals or, when there is
    /// none, by the argument-less Init.
    /// </summary>
    public rewaredSelectMapUI[] rewardedMap;

    /// <summary>
    /// The reward tables are read at index - 1, so index must be at least 1 and no larger than the
    /// length of the chosen table.
    /// </summary>
    public void activeObj(int index, string mode) {
        gameObject.SetActive(true);
        // An index past 30 wraps to stage 1 of the next mode, so 31 in normal becomes 1 in hard.
        // Hellgate and tower have no case here: they keep their mode but still get index 1.
        if (index > 30) {
            index = 1;
            switch (mode) {
                case "easy":
                    mode = "normal";
                    break;
                case "normal":
                    mode = "hard";
                    break;
                case "hard":
                    mode = "god";
                    break;
                case "god":
                    mode = "hellgate";
                    break;
            }
            
            Debug.Log(index);
        }
        // Number of stages counted before this mode, added to index in the gold and experience
        // formulas: 0 for easy, normal and tower, 30 for hard, 60 for god and 90 for hellgate; an
        // unknown mode leaves it at 0.
        int countLv = 0;
       
        switch (mode) {
            case "easy": {
                countLv = 0;
                // Gold, experience and element rewards show no item slots, so every slot gets the
                // argument-less Init; any other type fills one slot per listed item.
                if (TowerBase.Instance.easyReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.gold && TowerBase.Instance.easyReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.exp &&
                    TowerBase.Instance.easyReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.element)
                {
                    for (int i = 0; i < rewardedMap.Length; ++i)
                    {
                        // Slots beyond the number of listed items are reset: two items over four
                        // slots fill slots 0 and 1 and reset 2 and 3. A type outside the five
                        // cases below leaves the in-range slots without any Init call.
                        if (i < TowerBase.Instance.easyReward[index - 1].rewaredNormals.Length)
                        {
                            switch (TowerBase.Instance.easyReward[index - 1].rewaredType)
                            {
                                // The second Init argument is the equipment category: weapon 0,
                                // helmet 1, armor 2, ring 3 and wing 4. Every mode branch below
                                // uses the same mapping.
                                case BaseRewardedEndGame.Rewared.weapon:
                                    rewardedMap[i].Init(true, 0, TowerBase.Instance.easyReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.armor:
                                    rewardedMap[i].Init(true, 2, TowerBase.Instance.easyReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.helmet:
                                    rewardedMap[i].Init(true, 1, TowerBase.Instance.easyReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.ring:
                                    rewardedMap[i].Init(true, 3, TowerBase.Instance.easyReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.wing:
                                    rewardedMap[i].Init(true, 4, TowerBase.Instance.easyReward[index - 1].rewaredNormals[i].id);
                                    break;
                            }
                        } else
                        {
                            rewardedMap[i].Init();
                        }
                    }
                }
                else {
                    for (int k = 0; k < rewardedMap.Length; ++k)
                    {
                        rewardedMap[k].Init();
                    }
                }
                break;
            }
            // Same steps as easy, reading normalReward.
            case "normal": {
                countLv = 0;
                if (TowerBase.Instance.normalReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.gold && TowerBase.Instance.normalReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.exp &&
                    TowerBase.Instance.normalReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.element)
                {
                    for (int i = 0; i < rewardedMap.Length; ++i)
                    {
                        if (i < TowerBase.Instance.normalReward[index - 1].rewaredNormals.Length)
                        {
                            switch (TowerBase.Instance.normalReward[index - 1].rewaredType)
                            {
                                case BaseRewardedEndGame.Rewared.weapon:
                                    rewardedMap[i].Init(true, 0, TowerBase.Instance.normalReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.armor:
                                    rewardedMap[i].Init(true, 2, TowerBase.Instance.normalReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.helmet:
                                    rewardedMap[i].Init(true, 1, TowerBase.Instance.normalReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.ring:
                                    rewardedMap[i].Init(true, 3, TowerBase.Instance.normalReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.wing:
                                    rewardedMap[i].Init(true, 4, TowerBase.Instance.normalReward[index - 1].rewaredNormals[i].id);
                                    break;
                            }
                        } else
                        {
                            rewardedMap[i].Init();
                        }
                    }
                }
                else {
                    for (int l = 0; l < rewardedMap.Length; ++l)
                    {
                        rewardedMap[l].Init();
                    }
                }
                break;
            }
            // Same steps, reading hadReward, with 30 stages counted before this mode.
            case "hard": {
                countLv = 30;
                if (TowerBase.Instance.hadReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.gold && TowerBase.Instance.hadReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.exp &&
                    TowerBase.Instance.hadReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.element)
                {
                    for (int i = 0; i < rewardedMap.Length; ++i)
                    {
                        if (i < TowerBase.Instance.hadReward[index - 1].rewaredNormals.Length)
                        {
                            switch (TowerBase.Instance.hadReward[index - 1].rewaredType)
                            {
                                case BaseRewardedEndGame.Rewared.weapon:
                                    rewardedMap[i].Init(true, 0, TowerBase.Instance.hadReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.armor:
                                    rewardedMap[i].Init(true, 2, TowerBase.Instance.hadReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.helmet:
                                    rewardedMap[i].Init(true, 1, TowerBase.Instance.hadReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.ring:
                                    rewardedMap[i].Init(true, 3, TowerBase.Instance.hadReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.wing:
                                    rewardedMap[i].Init(true, 4, TowerBase.Instance.hadReward[index - 1].rewaredNormals[i].id);
                                    break;
                            }
                        } else
                        {
                            rewardedMap[i].Init();
                        }
                    }
                }
                else {
                    for (int l = 0; l < rewardedMap.Length; ++l)
                    {
                        rewardedMap[l].Init();
                    }
                }
                break;
            }
            // Same steps, reading godReward, with an offset of 60.
            case "god": {
                countLv = 60;
                if (TowerBase.Instance.godReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.gold && TowerBase.Instance.godReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.exp &&
                    TowerBase.Instance.godReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.element)
                {
                    for (int i = 0; i < rewardedMap.Length; ++i)
                    {
                        if (i < TowerBase.Instance.godReward[index - 1].rewaredNormals.Length)
                        {
                            switch (TowerBase.Instance.godReward[index - 1].rewaredType)
                            {
                                case BaseRewardedEndGame.Rewared.weapon:
                                    rewardedMap[i].Init(true, 0, TowerBase.Instance.godReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.armor:
                                    rewardedMap[i].Init(true, 2, TowerBase.Instance.godReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.helmet:
                                    rewardedMap[i].Init(true, 1, TowerBase.Instance.godReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.ring:
                                    rewardedMap[i].Init(true, 3, TowerBase.Instance.godReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.wing:
                                    rewardedMap[i].Init(true, 4, TowerBase.Instance.godReward[index - 1].rewaredNormals[i].id);
                                    break;
                            }
                        } else
                        {
                            rewardedMap[i].Init();
                        }
                    }
                }
                else {
                    for (int l = 0; l < rewardedMap.Length; ++l)
                    {
                        rewardedMap[l].Init();
                    }
                }
                break;
            }
            // Same steps, reading hellgateReward, with an offset of 90.
            case "hellgate": {
                countLv = 90;
                if (TowerBase.Instance.hellgateReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.gold && TowerBase.Instance.hellgateReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.exp &&
                    TowerBase.Instance.hellgateReward[index - 1].rewaredType != BaseRewardedEndGame.Rewared.element)
                {
                    for (int i = 0; i < rewardedMap.Length; ++i)
                    {
                        if (i < TowerBase.Instance.hellgateReward[index - 1].rewaredNormals.Length)
                        {
                            switch (TowerBase.Instance.hellgateReward[index - 1].rewaredType)
                            {
                                case BaseRewardedEndGame.Rewared.weapon:
                                    rewardedMap[i].Init(true, 0, TowerBase.Instance.hellgateReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.armor:
                                    rewardedMap[i].Init(true, 2, TowerBase.Instance.hellgateReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.helmet:
                                    rewardedMap[i].Init(true, 1, TowerBase.Instance.hellgateReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.ring:
                                    rewardedMap[i].Init(true, 3, TowerBase.Instance.hellgateReward[index - 1].rewaredNormals[i].id);
                                    break;
                                case BaseRewardedEndGame.Rewared.wing:
                                    rewardedMap[i].Init(true, 4, TowerBase.Instance.hellgateReward[index - 1].rewaredNormals[i].id);
                                    break;
                            }
                        } else
                        {
                            rewardedMap[i].Init();
                        }
                    }
                }
                else {
                    for (int l = 0; l < rewardedMap.Length; ++l)
                    {
                        rewardedMap[l].Init();
                    }
                }
                break;
            }
            // Tower stages show no item rewards, so every slot is reset.
            case "tower": {
                countLv = 0;
                for (int l = 0; l < rewardedMap.Length; ++l)
                {
                    rewardedMap[l].Init();
                }
                break;
            }
            // An unknown mode string also resets every slot.
            default: {
                for (int l = 0; l < rewardedMap.Length; ++l)
                {
                    rewardedMap[l].Init();
                }
                break;
            }
        }

        if (mode != "tower") {
            // Splits the 1-based index into chapters of ten: index 15 gives 14/10+1 = 2 and
            // 14%10+1 = 5, so LEVEL 2-5; index 10 gives LEVEL 1-10.
            txtLevel.text = "LEVEL "+((index-1)/10+1)+"-"+((index-1)%10+1);
            // Gold grows linearly with the overall stage number countLv + index. Hard stage 15 is
            // overall stage 45, so gold is 100 + 450 = 550.
            goldreward.text = "+ " + (100 + 10*(countLv + index))+" 金币";
            // Experience grows with the square of the overall stage number: stage 45 gives 100 +
            // 5*45*45 = 10225, and easy stage 1 gives 105.
            expreward.text = "+ " + (100 + 5 * (countLv + index) * (countLv + index)) + " 经验";
            for (int i = 1; i < 4; i++) {
                // Star flags are stored per mode, stage and mission number 1 to 3; for example,
                // key countStarmaphard5-2 holds mission 2 of hard stage 5. Only a stored 1 counts
                // as earned, and a missing key reads as 0.
                if(PlayerPrefs.GetInt("countStarmap"+mode+index+"-"+i) == 1) {
                    starMission[i-1].SetActive(true);
                    textMission[i-1].color = Color.yellow;
                }
                else {
                    starMission[i-1].SetActive(false);
                    textMission[i-1].color = Color.white;
                }
            }
            textMission[0].text = "通关.";
            textMission[1].text = "120秒内通关.";
            textMission[2].text = "受到伤害少于15%HP.";
            imageFight.sprite = sprFight[0];
        } else {
            // The tower label is the index plus one, and the stars come from itemTowers[index], so
            // here index is used as zero-based.
            txtLevel.text = "TOWER " + (index+1);
            // Tower stages show no gold or experience reward.
            goldreward.gameObject.SetActive(false);
            expreward.gameObject.SetActive(false);
            for (int i = 0; i < 3; i++) {
                // star holds one flag per mission; a value of 1 lights that star.
                if(TowerBase.Instance.listItemTower.itemTowers[index].star[i] == 1) {
                    starMission[i].SetActive(true);
                    textMission[i].color = Color.yellow;
                }
                else {
                    starMission[i].SetActive(false);
                    textMission[i].color = Color.white;
                }
            }
            imageFight.sprite = sprFight[1];
            textMission[0].text = "通关.";
            textMission[1].text = "受到伤害少于15%HP.";
            textMission[2].text = "受到伤害少于5%HP.";
        }
        PowerUpControl.AutoPlay = true;
        // Each reset clears one PowerUpControl flag, so the popup opens with every power-up
        // unselected and the counts refreshed from PlayerPrefs.
        ResetItem1();
        ResetItem2();
        ResetItem3();
        ResetItem4();
    }

    /// <summary>
    /// Deselects all four power-ups and refreshes their counts without hiding the popup.
    /// </summary>
    public void CanClePopUp() {
        ResetItem1();
        ResetItem2();
        ResetItem3();
        ResetItem4();
    }

    public void ClickPowerUpButton() {
    }

    /// <summary>
    /// Returns slot 0 (attack) to its unselected look. It shows the stored count, or + when the
    /// count is 0 or the key is absent. The other three resets differ only in slot, key and flag.
    /// </summary>
    private void ResetItem1() {
        ImgEff[0].SetActive(false);
        textItemPowerUp[0].SetActive(false);
        textCountItem[0].text = (PlayerPrefs.GetInt("powerupAttack") == 0)?"+":PlayerPrefs.GetInt("powerupAttack").ToString();
        PowerUpControl.powerUpAttack = false;
    }
    
    private void ResetItem2() {
        ImgEff[1].SetActive(false);
        textItemPowerUp[1].SetActive(false);
        textCountItem[1].text = (PlayerPrefs.GetInt("powerupDefense") == 0) ? "+" : PlayerPrefs.GetInt("powerupDefense").ToString();
        PowerUpControl.powerUpDefense = false;
    }
    
    private void ResetItem3() {
        ImgEff[2].SetActive(false);
        textItemPowerUp[2].SetActive(false);
        textCountItem[2].text = (PlayerPrefs.GetInt("powerupHealths") == 0) ? "+" : PlayerPrefs.GetInt("powerupHealths").ToString();
        PowerUpControl.powerUpHealths = false;
    }
    
    private void ResetItem4() {
        ImgEff[3].SetActive(false);
        textItemPowerUp[3].SetActive(false);
        textCountItem[3].text = (PlayerPrefs.GetInt("autoplay") == 0) ? "+" : PlayerPrefs.GetInt("autoplay").ToString();
        PowerUpControl.AutoPlay = false;
    }

    /// <summary>
    /// Works as a toggle: a click on a selected item deselects it. Otherwise the item is selected
    /// only while the stored powerupAttack count is above 0, and nothing changes when it is not.
    /// The count is only read here, never changed.
    /// </summary>
    public void OnPOwerAttack() {
        if (ImgEff[0].activeInHierarchy) {
            ResetItem1();
            return;
        }
        if (PlayerPrefs.GetInt("powerupAttack") > 0) {
            ImgEff[0].SetActive(true);
            PowerUpControl.powerUpAttack = true;
            textItemPowerUp[0].SetActive(true);
        }
    }
    /// <summary>
    /// Same toggle for slot 1, using the powerupDefense count.
    /// </summary>
    public void OnPOwerDefense() {
        if (ImgEff[1].activeInHierarchy)
        {
            ResetItem2();
            return;
        }
        if (PlayerPrefs.GetInt("powerupDefense") > 0) {
            ImgEff[1].SetActive(true);
            PowerUpControl.powerUpDefense = true;
            textItemPowerUp[1].SetActive(true);
        }
    }
    /// <summary>
    /// Same toggle for slot 2, using the powerupHealths count.
    /// </summary>
    public void OnPOwerHealths() {
        if (ImgEff[2].activeInHierarchy)
        {
            ResetItem3();
            return;
        }
        if (PlayerPrefs.GetInt("powerupHealths") > 0) {
            ImgEff[2].SetActive(true);
            PowerUpControl.powerUpHealths = true;
            textItemPowerUp[2].SetActive(true);
        }
    } 
    /// <summary>
    /// Same toggle for slot 3, using the autoplay count.
    /// </summary>
    public void OnPOwerAutoplay() {
        if (ImgEff[3].activeInHierarchy)
        {
            ResetItem4();
            return;
        }
        if (PlayerPrefs.GetInt("autoplay") > 0) {
            ImgEff[3].SetActive(true);
            PowerUpControl.AutoPlay = true;
            textItemPowerUp[3].SetActive(true);
        }
    }

    /// <summary>
    /// Clears the power-up selection before hiding, so flags set in this popup do not outlive it.
    /// </summary>
    public void Close() {
        CanClePopUp();
        gameObject.SetActive(false);
    }
}
