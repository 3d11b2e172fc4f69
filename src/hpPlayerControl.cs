/*
 * Draws the player's health bar and a current/max label, through a static Instance set in Awake
 * that other code uses to call change. Values from 10000 up are scaled to one decimal with a K, M,
 * B or T suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class hpPlayerControl : MonoBehaviour
{
    public static hpPlayerControl Instance;

    public Text t;
    public Image bar;

    private void Awake()
    {
        Instance = this;
    }

    public void change(float value, float cur, float Ori)
    {
        bar.fillAmount = value;
        t.text = "血量: " + (cur >= 0 ? GetString(cur) : "0") + "/" + GetString(Ori);
    }

    string GetString(float value)
    {
        // Below 10000 the value is truncated, so 9999.7 shows as 9999, while 12345 becomes 12.3K.
        if (value < 10000)
            return ((int)value).ToString();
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
}
