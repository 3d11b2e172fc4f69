/*
 * Shows player experience on a UI bar and label: change sets the fill amount and writes cur/Ori,
 * each shortened by GetString. Instance points to the most recently awakened copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpPlayerControl : MonoBehaviour
{
    public Text t;
    public Image bar;
    public static ExpPlayerControl Instance;
    void Awake()
    {
        Instance = this;
    }
    public void change(float value,float cur, float Ori)
    {
        bar.fillAmount = value;
        t.text = "经验: "+ GetString(cur) +"/"+ GetString(Ori);
    }
    /// <summary>
    /// Below 10000 the value is truncated to an integer (9999.9 shows "9999"). Above that it is
    /// scaled with one decimal: 12345 shows "12.3K" and 2500000 shows "2.5M". F1 follows the
    /// current culture's decimal separator.
    /// </summary>
    string GetString(float value)
    {
        string temp = "";
        if (value < 10000)
        {
            temp = ((int)value) + "";
        }
        else if (value < 1000000)
        {
            value /= 1000;
            temp = value.ToString("F1") + "K";
        }
        else if (value < 1000000000)
        {
            value /= 1000000;
            temp = value.ToString("F1") + "M";
        }
        else if (value < 1000000000000)
        {
            value /= 1000000000;
            temp = value.ToString("F1") + "B";
        }
        else
        {
            value /= 1000000000000;
            temp = value.ToString("F1") + "T";
        }
        return temp;
    }
}
