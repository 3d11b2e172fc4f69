/*
 * Change shows the PlayerPrefs float stored under the key in value as shortened text.
 */
using UnityEngine;
using UnityEngine.UI;
public class textControl : MonoBehaviour
{
    public Text txt;
    public string value;

    public void Change()
    {
        txt.text = GetString(PlayerPrefs.GetFloat(value));
    }

    /// <summary>
    /// Under 10000 prints the truncated whole number; above that, one decimal with K, M, B or T,
    /// e.g. 2500000 gives 2.5M. The parameter hides the value field here.
    /// </summary>
    private string GetString(float value)
    {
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
}
