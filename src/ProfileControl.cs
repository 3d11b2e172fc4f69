/*
 * Fills the profile panel from PlayerPrefs and PlayerControl each time the panel is enabled. It
 * then walks the panel's whole hierarchy to hide some buttons and rewrite label texts. The value
 * Text fields are renamed first, because the walk rewrites any Text whose object name matches a
 * label and would otherwise overwrite the numbers. GetString shortens large stats with a K, M, B
 * or T suffix.
 */
using System;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class ProfileControl : MonoBehaviour {
    public Text EXP;
    public Text ATK;
    public Text DEF;
    public Text HP;
    public Text CRIT;
    public Text CRITDAM;
    public Text GAMECOM;
    public Text TIMEPLAY;
    public Text ENEMYKILL;
    public Text ENDLESSMODE;
    public Text NAME;
    public Text TEXTBAR;
    public Text LEVEL;
    public Image BAR;

    private void OnEnable() {
        // Names ending in 2 keep these value fields out of the name checks in Recursive, so the
        // renaming must happen before Recursive runs.
        ATK.GetComponent<Text>().name = "ATK2";
        DEF.GetComponent<Text>().name = "DEF2";
        HP.GetComponent<Text>().name = "HP2";
        CRIT.GetComponent<Text>().name = "CRIT2";
        CRITDAM.GetComponent<Text>().name = "CRITDAM2";
        GAMECOM.GetComponent<Text>().name = "GAMECOME2";
        TIMEPLAY.GetComponent<Text>().name = "TIMEPLAY2";
        ENEMYKILL.GetComponent<Text>().name = "KILL2";
        ENDLESSMODE.GetComponent<Text>().name = "ENDLESSMODE2";
        var lv = PlayerPrefs.GetInt("levelnv");
        LEVEL.text = string.Empty + lv;
        NAME.text = PlayerPrefs.GetString("name");
        // Fraction of the next level's requirement, round(4 * ((lv+1)^4.4 + 5) / 5). Level 1 needs
        // round(4 * (21.11 + 5) / 5) = 21, so 10.5 exp fills half the bar. Image clamps fillAmount
        // to 0..1, so the percentage below uses the clamped value.
        BAR.fillAmount = PlayerPrefs.GetFloat("exp") / Mathf.Round(4f * (((Mathf.Pow(lv + 1, 4.4f) + 5) / 5)));
        EXP.text = (BAR.fillAmount * 100).ToString("F") + "%";
        // Without a PlayerControl instance the combat stats stay blank.
        if (PlayerControl.Instance != null) {
            ATK.text = GetString(PlayerControl.Instance.OriDamage);
            DEF.text = GetString(PlayerControl.Instance.shield);
            HP.text = GetString(PlayerControl.Instance.hp);
            // The crit chance shown is PerScreat plus 5.
            CRIT.text = GetString(PlayerControl.Instance.PerScreat + 5) + "%";
        } else {
            ATK.text = string.Empty;
            DEF.text = string.Empty;
            HP.text = string.Empty;
            CRIT.text = string.Empty;
        }
        CRITDAM.text = PlayerPrefs.GetFloat("MaxCritDamage") + string.Empty;
        // Completion assumes 90 stages, and the highest unlocked mode decides. Hard adds the 30
        // stages before it and god adds 60, so god 15 gives 75 / 90 = 83.33%.
        if (PlayerPrefs.GetInt("unlocklevelgod") > 0) {
            GAMECOM.text = ((PlayerPrefs.GetInt("unlocklevelgod") + 60f) / 90f * 100).ToString("F") + "%";
        } else if (PlayerPrefs.GetInt("unlocklevelhard") > 0) {
            GAMECOM.text = ((PlayerPrefs.GetInt("unlocklevelhard") + 30f) / 90f * 100).ToString("F") + "%";
        } else {
            GAMECOM.text = (PlayerPrefs.GetInt("unlocklevelnormal") / 90f * 100).ToString("F") + "%";
        }
        // timeplayed is in seconds and is shown as h : mm : ss; 3725 gives 1 : 02 : 05.
        TIMEPLAY.text = (int) (PlayerPrefs.GetFloat("timeplayed") / 3600)
                        + " : " + ((int) (PlayerPrefs.GetFloat("timeplayed") % 3600 / 60)).ToString("00") + " : " +
                        ((int) (PlayerPrefs.GetFloat("timeplayed") % 3600 % 60)).ToString("00");
        ENEMYKILL.text = string.Empty + PlayerPrefs.GetFloat("enemykilled");
        // Reads the same timeplayed value as TIMEPLAY.
        ENDLESSMODE.text = (int) (PlayerPrefs.GetFloat("timeplayed") / 3600)
                           + " : " + ((int) (PlayerPrefs.GetFloat("timeplayed") % 3600 / 60)).ToString("00") + " : "
                           + ((int) (PlayerPrefs.GetFloat("timeplayed") % 3600 % 60)).ToString("00");
        // Runs after all values are set, so it can hide objects and replace label texts across the
        // filled panel.
        Recursive(gameObject);
    }

    public void commingsoon() {
        MenuControl.Instance.notiEndless.Init(9);
    }

    /// <summary>
    /// Below 10000 the value keeps up to two decimals. Above that it is scaled down and shown with
    /// one decimal and a suffix: 12345 gives 12.3K and 1234567 gives 1.2M. Negative values take the
    /// first branch.
    /// </summary>
    private string GetString(float value) {
        if (value < 10000f) {
            return Math.Round(value, 2) + string.Empty;
        }
        if (value < 1000000f) {
            value /= 1000f;
            return value.ToString("F1") + "K";
        }
        if (value < 1000000000f) {
            value /= 1000000f;
            return value.ToString("F1") + "M";
        }
        if (value < 1000000000000f) {
            value /= 1000000000f;
            return value.ToString("F1") + "B";
        }
        value /= 1000000000000f;
        return value.ToString("F1") + "T";
    }

    public void Share() {
        Fbcontrol.Instance.ShareFb();
    }
    public void ChangeName() {
        // Renaming needs at least 30 gems. Then the NameChange prefab is loaded from Resources and
        // placed under Cv3; otherwise outOff.InitGameObj(2) is called.
        if (MenuControl.Instance.Gem >= 30) {
            Instantiate(Resources.Load("NameChange"), MenuControl.Instance.Cv3);
        }
        else {
            MenuControl.Instance.outOff.InitGameObj(2);
        }
    }

    /// <summary>
    /// Walks depth-first over the object and all its descendants, inactive ones included. It logs
    /// each parent-child pair through AndroidAgent, hides objects named add, rate or share, and
    /// replaces the text of label objects matched by their exact name.
    /// </summary>
    private void Recursive(GameObject parentGameObject) {
        if (parentGameObject.transform.parent!=null) {
            AndroidAgent.log("unity::gameObject::recrsive::"+parentGameObject.transform.parent.gameObject.name+"==>"+parentGameObject.name);
        }
        var gameObjectName = parentGameObject.name;
        if (gameObjectName == "add") {
            parentGameObject.SetActive(false);
        } else if (gameObjectName == "rate") {
            parentGameObject.SetActive(false);    
        }
        if (gameObjectName == "share") {
            parentGameObject.SetActive(false);
        }

        if (parentGameObject.GetComponent<Text>()!=null) {
            // The current text is logged before any replacement.
            AndroidAgent.log("unity::gameObjectName::"+parentGameObject.name+"::"+parentGameObject.GetComponent<Text>().text);
            var gameObjectTextName = parentGameObject.GetComponent<Text>().name;
            if (gameObjectTextName == "ATK")  {
                parentGameObject.GetComponent<Text>().text = "攻击";
            } 
            else if (gameObjectTextName == "DEF") {
                parentGameObject.GetComponent<Text>().text = "防御";
            } 
            else if (gameObjectTextName == "HP") {
                parentGameObject.GetComponent<Text>().text = "体力";
            }
            else if (gameObjectTextName == "CRIT") {
                parentGameObject.GetComponent<Text>().text = "暴击率";
            }
            else if  (gameObjectTextName == "CRIT DAMAGE") {
                parentGameObject.GetComponent<Text>().text = "暴击伤害";
            } 
            else if (gameObjectTextName == "GAME COMPLETE")  {
                parentGameObject.GetComponent<Text>().text = "游戏完成进度";
            }
            else if (gameObjectTextName == "TIME PLAYED") {
                parentGameObject.GetComponent<Text>().text = "游戏时长";
            } 
            else if (gameObjectTextName == "ENEMY KILL")  {
                parentGameObject.GetComponent<Text>().text = "消灭敌人";
            }
            else if (gameObjectTextName == "ENDLESSMODE") {
                parentGameObject.GetComponent<Text>().text = "无尽模式";
            }
        }
        foreach (Transform children in parentGameObject.transform) {
            Recursive(children.gameObject);
        }
    }
}
