/*
 * Fills one skill's details panel, in one of two states chosen by which ChangeUI overload the
 * caller uses. The unlocked overload translates the skill name, description and stat labels into
 * Chinese, shows the upgrade cost through GetString, and keeps the upgrade button enabled. The
 * locked overload clears the stat lines, shows the unlock condition and disables the button. Both
 * overloads share the level display: a "Lv." label and 20 pips whose sprites come from a theme
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoSkillControl : MonoBehaviour {
    public Image ava;
    public Text NameSkill;
    public Text InforSkill;
    public Text requireLevel;
    public Text Level;
    /// <summary>
    /// Pip objects, one per level; both overloads write indices 0 to 19, so this and plevel and
    /// thisLvel need at least 20 entries.
    /// </summary>
    public GameObject[] LevelImg;
    public Text CurrentText;
    public Text valueTxt;
    public Text goldText;
    public Button Goldbt;
    public Image[] plevel;
    public Image[] thisLvel;
    /// <summary>
    /// Theme sprites chosen by the index argument of ChangeUI; every pip gets the same entry from
    /// sprlvp and from sprthislv.
    /// </summary>
    public Sprite[] sprlvp;
    public Sprite[] sprthislv;
    /// <summary>
    /// Unlocked state. currentText and targetText may be null; their English labels are replaced in
    /// place, so a number such as "Damage 120" becomes "伤害 120".
    /// </summary>
    public void ChangeUI(Sprite _ava, string nameSkill, string inforSkill, int level, string currentText, string targetText, float _gold, int index) {
        ava.sprite = _ava;
        nameSkill = changeNameSkill(nameSkill);
        inforSkill = changeInfoSkill(inforSkill);
        NameSkill.text = nameSkill;
        InforSkill.text = inforSkill;
        if (currentText != null) {
            if (currentText.Contains("Damage")) {
                currentText = currentText.Replace("Damage", "伤害");
            }
            if (currentText.Contains("Cooldown")) {
                currentText = currentText.Replace("Cooldown", "冷却");
            }
            if (currentText.Contains("Coin Gian")) {
                currentText = currentText.Replace("Coin Gian", "金币获取");
            }
            if (currentText.Contains("Max Hp")) {
                currentText = currentText.Replace("Max Hp", "最大生命");
            }
            if (currentText.Contains("Critical")) {
                currentText = currentText.Replace("Critical", "暴击率");
            }
        }
        if (targetText != null) {
            if (targetText.Contains("Damage")) {
                targetText = targetText.Replace("Damage", "伤害");
            }
            if (targetText.Contains("Cooldown")) {
                targetText = targetText.Replace("Cooldown", "冷却");
            }
            if (targetText.Contains("Coin Gian")) {
                targetText = targetText.Replace("Coin Gian", "金币获取");
            }
            if (targetText.Contains("Max Hp")) {
                targetText = targetText.Replace("Max Hp", "最大生命");
            }
            if (targetText.Contains("Critical")) {
                targetText = targetText.Replace("Critical", "暴击率");
            }
        }

        // level is zero-based: level 0 shows "Lv.1" and lights only pip 0.
        Level.text = "Lv." + (level + 1);
        // Pips at indices 0 through level are shown and the rest hidden, so level 4 shows five
        // pips.
        for (int i = 0; i < 20; i++) {
            if (i <= level) {
                LevelImg[i].SetActive(true);
            } else {
                LevelImg[i].SetActive(false);
            }
            plevel[i].sprite = sprlvp[index];
            thisLvel[i].sprite = sprthislv[index];

        }
        CurrentText.text = currentText;
        valueTxt.text = targetText;
        // Level 19 is the last of the 20 pips, so the cost is replaced by the max-level label and
        // the cost line is cleared.
        if (level >= 19) {
            goldText.text = "满级";
            requireLevel.text = string.Empty;
        } else {
            goldText.text = GetString(_gold);
            requireLevel.text = "消耗技能点1.";

        }
        // The button is enabled even at max level, because only the locked overload disables it.
        Goldbt.interactable = true;
    }

    /// <summary>
    /// Locked state. dieukien must not be null, because Contains is called on it directly.
    /// </summary>
    public void ChangeUI(Sprite _ava, string nameSkill, string inforSkill, int level, string dieukien, int index) {
        ava.sprite = _ava;
        nameSkill = changeNameSkill(nameSkill);
        inforSkill = changeInfoSkill(inforSkill);
        // "Level 5 to unlock" loses "Level " here and then " to unlock" below, which gives "5级解锁".
        if (dieukien.Contains("Level")) {
            dieukien = dieukien.Replace("Level ", "");
        }
        if (dieukien.Contains(" to unlock")) {
            dieukien = dieukien.Replace(" to unlock", "级解锁");
        }
        NameSkill.text = nameSkill;
        InforSkill.text = inforSkill;
        Level.text = "Lv." + (level+1);

		AndroidAgent.log(nameSkill);
		AndroidAgent.log(inforSkill);
		AndroidAgent.log(dieukien);

		for (int i = 0; i < 20; i++) {
            if (i <= level) {
                LevelImg[i].SetActive(true);
            } else {
                LevelImg[i].SetActive(false);
            }
            plevel[i].sprite = sprlvp[index];
            thisLvel[i].sprite = sprthislv[index];

        }
        // The locked panel shows no stat values, only the condition and the sealed label.
        CurrentText.text = string.Empty;
        valueTxt.text = string.Empty;
        requireLevel.text = dieukien;
        goldText.text = "封印";
        Goldbt.interactable = false;
    }

    /// <summary>
    /// Shortens a cost for display. Values below 10000 are truncated to whole numbers, so 9999.7
    /// shows "9999". Larger values are scaled to one decimal place: 12345 becomes "12.3K", and
    /// 2500000 becomes "2.5M".
    /// </summary>
    string GetString(float value) {
        if (value < 10000) {
            return ((int)value).ToString();
        }
        if (value < 1000000) {
            value = value / 1000f;
            return value.ToString("F1") + "K";
        } else
        if (value < 1000000000) {
            value = value / 1000000f;
            return value.ToString("F1") + "M";
        }else
            if (value < 1000000000000) {
            value = value / 1000000000f;
            return value.ToString("F1") +"B" ;
        }
        else {
            value = value / 1000000000000f;
            return value.ToString("F1") + "T";
        }
    }
    /// <summary>
    /// The match is exact and case-sensitive. Any other name, including a different casing, returns
    /// an empty string, which leaves the name field blank.
    /// </summary>
    string changeNameSkill(string nameSkill) {
        if (nameSkill.Equals("Attack")) {
            return "攻击";
        }
        if (nameSkill.Equals("MortalBlow")) {
            return "魂之落刃";
        }
        if (nameSkill.Equals("EnchantHand")) {
            return "崩山锤";
        }
        if (nameSkill.Equals("RollingSmash")) {
            return "裂波斩";
        }
        if (nameSkill.Equals("Dash")) {
            return "瞬身";
        }
        if (nameSkill.Equals("GoldGain")) {
            return "淘金术";
        }
        if (nameSkill.Equals("MaxHp")) {
            return "复苏";
        }
        if (nameSkill.Equals("Crit")) {
            return "暴击";
        }
        return "";

    }
    /// <summary>
    /// The description must equal one of these English strings character for character, or the
    /// panel shows an empty description. The "\n" breaks wrap long Chinese lines to fit the text
    /// box.
    /// </summary>
    string changeInfoSkill(string inforSkill) {
        if (inforSkill.Equals("Increase Attack Normal")) {
            return "普通攻击增加伤害";
        }
        if (inforSkill.Equals("Strike down the enemy with a greatsword and have chance to inflict Burn status effect. The target enemy will be knocked up.")) {
            return "召唤剑刃然后对敌人造成灼烧\n伤害并且击倒敌人.";
        }
        if (inforSkill.Equals("Max does a 360 degree whirlwind spin with his sword forward before slowing down to a halt and can possobly break the enemies's armor")) {
            return "拔剑向前并且无视防御最大\n造成360度旋风减速";
        }
        if (inforSkill.Equals("Decrease time cooldown dash")) {
            return "减少瞬身冷却";
        }
        if (inforSkill.Equals("Increase Gold")) {
            return "提升金币获取";
        }
        if (inforSkill.Equals("Max focuses power on his demonic arm dealing lethal blows of magical damage effortlessly and have a chance to apply Super Attack")) {
            return "集中最大的力量在手上,向上\n造成魔法伤害并且有机会造\n成巨大伤害";
        }
        if (inforSkill.Equals("Increase Max Hp")) {
            return "提升人物最大生命值";
        }
        if (inforSkill.Equals("Increase Crit.")) {
            return "提升人物暴击率.";
        }
        return "";
    }
}
