/*
 * Drives one upgrade row whose level is stored as a float in PlayerPrefs under nameThinks;
 * GetValue derives the bonus, next price and labels from it. A level where level+1 is a multiple
 * of 5 costs gems at a fixed step, and other levels cost gold on a quartic curve. ClickBuyGold
 * spends the currency, raises and saves the level, refreshes the row and calls
 * PlayerControl.ChangePush. checkLevel reports affordability without buying.
 */
using UnityEngine;
using UnityEngine.UI;
public class ThanksUpgradeControl : MonoBehaviour {
    public string nameThinks;
    public string nameGA;
    public Text currentText;
    public Text targetText;
    public Text goldText;
    public Text levelText;
    public float Value;
    public float goldPrice;
    public float level;
    public BaseGame baseGame;
    public ParticleSystem p;
    public GameObject AnimEff;
    public Image imgButton;
    public Sprite[] spr;
	// Use this for initialization
	void Start () {
        level = PlayerPrefs.GetFloat(nameThinks);
        GetValue(level);
	}

    void GetValue(float index)
    {
        // Each step adds baseUp plus valueUp times the level reached: with baseUp 10, valueUp 2
        // and level 3, Value = 30 + 2*3*4/2 = 42.
        Value = index * baseGame.baseUp + index * (index + 1) * baseGame.valueUp / 2;
        if((index + 1) % 5 != 0)
        {
            // For next level n = index+1: n*basePriceUp + (n+1)*n^3*valuePriceUp, truncated. With
            // index 0, basePriceUp 100 and valuePriceUp 1, this gives 100 + 2 = 102.
            goldPrice = (int)((index + 1) * baseGame.basePriceUp + (index + 2) * (index + 1) * (index + 1) * (index + 1) * baseGame.valuePriceUp);
            imgButton.sprite = spr[0];
        }
        else
        {
            // Gems cost 10 per block of five levels, capped at 100: index 4 costs 10, index 9
            // costs 20, and index 49 or higher costs 100.
            if(((int)index / 5 + 1) >= 10)
            {
                goldPrice = 100;
            }
            else
            {
                goldPrice = 10 * ((int)index / 5 + 1);
            }
            imgButton.sprite = spr[1];
        }
        currentText.text = "+ " + GetString(Mathf.Round(Value));
        // Adding baseUp + valueUp*(index+1) gives Value at the next level, so the label previews
        // the bonus after buying.
        targetText.text = "+ " + GetString(Mathf.Round(Value + baseGame.baseUp + baseGame.valueUp * (index +1)));
        goldText.text = GetString(goldPrice);
        levelText.text = "Lv." + (index + 1);
        // Records the displayed level as a user property keyed by nameGA.
        FireBaseControl.Instance.SetUserProperties("Level_Upgrade_"+nameGA, string.Empty + ( index  + 1 ));
    }

    public bool checkLevel()
    {
        // Re-reads the saved level and recomputes the same price as GetValue, so goldPrice is
        // refreshed as a side effect.
        level = PlayerPrefs.GetFloat(nameThinks);
        if ((level + 1) % 5 != 0)
        {
            goldPrice = (int)((level + 1) * baseGame.basePriceUp + (level + 2) * (level + 1) * (level + 1) * (level + 1) * baseGame.valuePriceUp);
            if (goldPrice <= PlayerPrefs.GetFloat("gold"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (((int)level / 5 + 1) >= 10)
            {
                goldPrice = 100;
            }
            else
            {
                goldPrice = 10 * ((int)level / 5 + 1);
            }
            if (goldPrice <= PlayerPrefs.GetFloat("gem"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    private string GetString(float value)
    {
        // Below 10000 prints the truncated whole number; above that, one decimal with a suffix,
        // e.g. 25300 gives 25.3K.
        if (value < 10000)
        {
            return ((int)value).ToString();
        }
        else if (value < 1000000)
        {
            value /= 1000;
            return value.ToString("F1") + "K";
        }
        else if (value < 1000000000)
        {
            value /= 1000000;
            return value.ToString("F1") + "M";
        }
        else if (value < 1000000000000)
        {
            value /= 1000000000;
            return value.ToString("F1") + "B";
        }
        else
        {
            value /= 1000000000000;
            return value.ToString("F1") + "T";
        }
    }

        public void ClickBuyGold()
    {
        // Relies on the level and goldPrice from the last GetValue or checkLevel call, and picks
        // gems or gold by the same every-fifth-level rule.
        if((level + 1) % 5 == 0)
        {
            if (PlayerPrefs.GetFloat("gem") >= goldPrice)
            {
                MenuControl.Instance.Gem = MenuControl.Instance.Gem - goldPrice;
                AudioControl.Instance.OnButton(1);
                level++;
                PlayerPrefs.SetFloat(nameThinks, level);
                GetValue(level);
                PlayerControl.Instance.ChangePush();
                if (!AnimEff.activeInHierarchy)
                {
                    AnimEff.SetActive(true);
                }
            }
            else
            {
                // Calls InitGameObj with 2 when gems are short and 1 when gold is short.
                MenuControl.Instance.outOff.InitGameObj(2);
            }
        }
        else
        {
            if (PlayerPrefs.GetFloat("gold") >= goldPrice)
            {
                MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - goldPrice;
                AudioControl.Instance.OnButton(1);
                level++;
                PlayerPrefs.SetFloat(nameThinks, level);
                GetValue(level);
                PlayerControl.Instance.ChangePush();
                if (!AnimEff.activeInHierarchy)
                {
                    AnimEff.SetActive(true);
                }
            }
            else
            {
                MenuControl.Instance.outOff.InitGameObj(1);
            }
        }
    }

    /// <summary>
    /// Levels 5, 15 and 30 (after the increment) set equipment index 1, 2 or 3 for attacks, shields
    /// or healths, then save it and update the player; other levels do nothing.
    /// </summary>
    void checkChange(int l)
    {
        l++;
        switch (l)
        {
            case 5:
                if(nameThinks == "attacks")
                {
                    PlayerPrefs.SetInt("indexweapon", 1);
                    PlayerControl.Instance.changeKiem(1);
                }
                else if(nameThinks == "shields")
                {
                    PlayerPrefs.SetInt("indexbody", 1);
                        PlayerControl.Instance.Des();
                    MenuControl.Instance.CreatePlayer(1);
                }
                else if(nameThinks == "healths")
                {
                    PlayerPrefs.SetInt("indexhelmet", 1);
                    PlayerControl.Instance.changeMu(1);
                }
                break;
            case 10:
                break;
            case 15:
                if (nameThinks == "attacks")
                {
                    PlayerPrefs.SetInt("indexweapon", 2);
                    PlayerControl.Instance.changeKiem(2);
                }
                else if (nameThinks == "shields")
                {
                    PlayerPrefs.SetInt("indexbody", 2);
                        PlayerControl.Instance.Des();
                    MenuControl.Instance.CreatePlayer(2);
                }
                else if (nameThinks == "healths")
                {
                    PlayerPrefs.SetInt("indexhelmet", 2);
                    PlayerControl.Instance.changeMu(2);
                }
                break;
            case 20:
                break;
            case 25:
                break;
            case 30:
                if (nameThinks == "attacks")
                {
                    PlayerPrefs.SetInt("indexweapon", 3);
                    PlayerControl.Instance.changeKiem(3);
                }
                else if (nameThinks == "shields")
                {
                    PlayerPrefs.SetInt("indexbody", 3);
                        PlayerControl.Instance.Des();
                    MenuControl.Instance.CreatePlayer(3);
                }
                else if (nameThinks == "healths")
                {
                    PlayerPrefs.SetInt("indexhelmet", 3);
                    PlayerControl.Instance.changeMu(3);
                }
                break;
            default:
                break;
        }
    }
}
