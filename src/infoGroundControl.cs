/*
 * Shows the player's level, name, experience bar and VIP icon from saved PlayerPrefs values, plus
 * attack, defense and health taken from PlayerControl when an instance exists. change fills the
 * profile part and runs at Start, ChangeText fills the stats and ClickMe toggles an open or close
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
public class infoGroundControl : MonoBehaviour
{
    public Text lvText;
    public Text nameText,perText;
    public Text atk, def, hp;
    public Image bar;
    int level;
    bool isShow;
    public Animator animator;
    public Transform trsImg;
    GameObject imgVip;
    // Start is called before the first frame update
    void Start()
    {
        change();
    }
    public void change()
    {
        level = PlayerPrefs.GetInt("levelnv");
        lvText.text = "Lv " + level;
        nameText.text = PlayerPrefs.GetString("name");
        // The next-level threshold is round(4*((level+1)^4.4+5)/5). For level 1, 2^4.4 ≈ 21.1
        // gives about 20.9, rounded to 21, so 10 exp fills about 0.48.
        bar.fillAmount = PlayerPrefs.GetFloat("exp") / Mathf.Round(4 * ((Mathf.Pow(level + 1, 4.4f) + 5) / 5));
        
        // The percentage is read back from the bar fill, so 0.5 shows "50.00%".
        perText.text = (bar.fillAmount * 100).ToString("F") + "%";
        // Resetting isShow makes the next ClickMe play infoOpen.
        isShow = false;
        // The previous icon is destroyed first, so repeated calls leave at most one VIP icon under
        // trsImg.
        if (imgVip != null)
        {
            Destroy(imgVip);
        }
        if (PlayerPrefs.GetInt("currentvip") > 0)
        {
            imgVip = Instantiate(Resources.Load("Icon_vip" + PlayerPrefs.GetInt("currentvip")), trsImg) as GameObject;
            imgVip.transform.localPosition = Vector3.zero;
        }
    }
    public void ChangeText()
    {
        if (PlayerControl.Instance != null)
        {
            atk.text = GetString(PlayerControl.Instance.OriDamage);
            def.text = GetString(PlayerControl.Instance.shield);
            hp.text = GetString(PlayerControl.Instance.hp);
        }
        else
        {
            atk.text = string.Empty;
            def.text = string.Empty;
            hp.text = string.Empty;
        }
    }
    public void ClickMe()
    {
        if (!isShow)
        {
            isShow = true;
            animator.Play("infoOpen");
        }
        else
        {
            isShow = false;
            animator.Play("infoClose");
        }
    }
    /// <summary>
    /// Unlike the gear panel's helper, values below 10,000 keep two decimals here, so 123.456 gives
    /// "123.46".
    /// </summary>
    private string GetString(float value)
    {
        if (value < 10000)
        {
            return value.ToString("F");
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
        value /= 1000000000000;
        return value.ToString("F1") + "T";

    }
}
