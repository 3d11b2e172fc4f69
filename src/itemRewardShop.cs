/*
 * Fills one reward row with a sprite, a name passed through `rewaredSelectMapUI.replaceWord` and a
 * count in short form. Unlike the daily bonus formatter, counts under 10000 keep up to two
 * decimals, e.g. 1234.5 stays "1234.5". Larger counts get one decimal and a K, M, B or T suffix,
 * e.g. 25000 gives "25.0K".
 */
using UnityEngine;
using UnityEngine.UI;

public class itemRewardShop : MonoBehaviour
{
    public Image img;
    public Text nameItem, countText;
    public void Init(Sprite spr,string name, float count) {
        img.sprite = spr;
        nameItem.text = rewaredSelectMapUI.replaceWord(name);
        countText.text = GetString(count);
    }

    string GetString(float value) {
        if (value < 10000) {
            return System.Math.Round(value,2).ToString();
        }
        if (value < 1000000) {
            value /= 1000;
            return value.ToString("F1") + "K";
        }
        if (value < 1000000000) {
            value /= 1000000;
            return value.ToString("F1") + "M";
        }
        if (value < 1000000000000) {
            value /= 1000000000;
            return value.ToString("F1") + "B";
        }
        value /= 1000000000000;
        return value.ToString("F1") + "T";
    }
}
