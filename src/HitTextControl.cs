/*
 * Adds each Hit value to a combo count, shows it as "N hit!", and turns the count into a crit
 * bonus tier of 0, 5, 7 or 10 percent that is copied to the bonus label and
 * PlayerControl.Instance.critalBonus. EndHit zeroes the count, the bonus and the combo damage so
 * the next combo starts fresh.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HitTextControl : MonoBehaviour
{
    public TextMeshProUGUI textCrit;
    public Text textBonus;
    public Animator anim;

    /// <summary>
    /// The last tier applied, which lets each tier block skip rewriting when nothing changed.
    /// </summary>
    int bonus;
    int count;

    public void Hit(int _hit)
    {
        count += _hit;
        textCrit.text = count + " hit!";

        if (_hit == -999)
        {
            anim.Play("HitAnim", 0, 0);
        }

        if (count <= 30)
        {
            if (textBonus.gameObject.activeInHierarchy || bonus != 0)
            {
                textBonus.text = string.Empty;
                bonus = 0;
                PlayerControl.Instance.critalBonus = 0;
                return;
            }
        }
        // Tier ranges share their edges, and the first block that writes returns; for example, a
        // count of 45 with bonus 0 sets 5%.
        if (count <= 60 && count >= 30)
        {
            if (bonus != 5 || !textBonus.gameObject.activeInHierarchy)
            {
                bonus = 5;
                PlayerControl.Instance.critalBonus = 5;
                textBonus.text = "+ " + bonus + "% crit";
                return;
            }
        }
        if (count <= 90 && count >= 60)
        {
            if (bonus != 7 || !textBonus.gameObject.activeInHierarchy)
            {
                bonus = 7;
                PlayerControl.Instance.critalBonus = 7;
                textBonus.text = "+ " + bonus + "% crit";
                return;
            }
        }
        if (count >= 90)
        {
            if (bonus != 10 || !textBonus.gameObject.activeInHierarchy)
            {
                bonus = 10;
                PlayerControl.Instance.critalBonus = 10;
                textBonus.text = "+ " + bonus + "% crit";
            }
        }
    }

    public void EndHit()
    {
        bonus = 0;
        // Unlike Hit, this checks for a null PlayerControl.Instance, so it still clears the local
        // state when there is no player.
        if (PlayerControl.Instance != null)
            PlayerControl.Instance.critalBonus = 0;

        count = 0;

        if (PlayerControl.Instance != null)
            PlayerControl.Instance.currentComboDamage = 0;
    }
}
