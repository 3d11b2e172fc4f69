/*
 * Drives one shop entry for power-up items bought with gems. Start fills the price and amount
 * labels using GetString. BuyThis checks the gem balance, deducts the price, adds value to one or
 * all four item counters in PlayerPrefs and shows the reward. showInfo fills the item description
 * popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpPackInShop : MonoBehaviour
{
    public TextMeshProUGUI priceText;
    public Text ValueText;
    public float price;
    public int value, id;
    public bool isAll;
    public infoPackInventoryInShop info;
    void Start()
    {
        // The sprite tag after the price draws an inline icon, index 1, from the TextMeshPro
        // sprite asset.
        priceText.text = GetString(price) + "<sprite=1>";
        if (isAll)
        {
            ValueText.text ="每种"+ GetString(value)+ "个";
        }
        else
            ValueText.text = GetString(value)+" 道具";
    }

    public void BuyThis()
    {
        if (MenuControl.Instance.Gem >= price)
        {
            // Gem is set from the stored gem value rather than from Gem itself, and then the price
            // is subtracted.
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - price;
            if (isAll)
            {
                PlayerPrefs.SetInt("powerupAttack", PlayerPrefs.GetInt("powerupAttack")+value);
                PlayerPrefs.SetInt("powerupDefense", PlayerPrefs.GetInt("powerupDefense") + value);
                PlayerPrefs.SetInt("powerupHealths", PlayerPrefs.GetInt("powerupHealths") + value);
                PlayerPrefs.SetInt("autoplay", PlayerPrefs.GetInt("autoplay") + value);
                // Ids 3 to 6 match the single-item cases below: attack, defense, health and
                // autoplay.
                MenuControl.Instance.ShowAllNormalItem(new[] { 3, 4, 5, 6 }, new float[] { value, value, value, value });
            }
            else
            {
                // Only ids 3 to 6 add items and show a reward.
                switch (id)
                {
                    case 3:
                        PlayerPrefs.SetInt("powerupAttack", PlayerPrefs.GetInt("powerupAttack") + value);
                        MenuControl.Instance.ShowNormalItemShop(3, value);
                        break;
                    case 4:
                        PlayerPrefs.SetInt("powerupDefense", PlayerPrefs.GetInt("powerupDefense") + value);
                        MenuControl.Instance.ShowNormalItemShop(4, value);
                        break;
                    case 5:
                        PlayerPrefs.SetInt("powerupHealths", PlayerPrefs.GetInt("powerupHealths") + value);
                        MenuControl.Instance.ShowNormalItemShop(5, value);
                        break;
                    case 6:
                        PlayerPrefs.SetInt("autoplay", PlayerPrefs.GetInt("autoplay") + value);
                        MenuControl.Instance.ShowNormalItemShop(6, value);
                        break;
                }
            }
        }
        else
            MenuControl.Instance.outOff.InitGameObj(2);
        AudioControl.Instance.OnButton(0);
    }

    /// <summary>
    /// Shortens large numbers to one decimal place. Below 10000 it rounds to two decimals, so 7.5
    /// gives "7.5". 12345 becomes 12.345 and then "12.3K", and 2500000 gives "2.5M". Each later
    /// band divides by a further factor of 1000.
    /// </summary>
    string GetString(float value)
    {
        if (value < 10000)
        {
            return System.Math.Round(value, 2).ToString();
        }
        if (value < 1000000)
        {
            return ((value / 1000)).ToString("F1")+"K";
        }
        if (value < 1000000000)
        {
            return ((value / 1000000)).ToString("F1") + "M";
        }
        if (value < 1000000000000)
        {
            return ((value / 1000000000)).ToString("F1") + "B";
        }
        return ((value / 1000000000000)).ToString("F1") + "T";
    }

    public void showInfo(int index)
    {
        switch (index)
        {
            case 0:
                info.Init("* Boost 1.2 power attack.");
                break;
            case 1:
                info.Init("* Boost 1.3 power defense.");
                break;
            case 2:
                info.Init("* Boost 1.3 power health.");
                break;
            case 3:
                info.Init("* Auto attack, skill and dash ingame.");
                break;
        }
    }
}
