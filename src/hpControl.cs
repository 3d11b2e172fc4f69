/*
 * Sets up a floating combat number at a world position shifted 3 units along negative z, with text
 * for damage or a block, gold, experience or healing. Init also stores a hit's value under the
 * MaxCritDamage preference when it beats the value stored there.
 */
using UnityEngine;
using UnityEngine.UI;

public class hpControl : MonoBehaviour
{
    public Text t;

    public void Init(bool isCreat, float value, Vector3 Pos,bool isPlayer = false)
    {
        transform.position = Pos + new Vector3(0, 0, -3f);
        if (value <= 0)
        {
            t.text = "格挡!";
        }
        else
        {
            t.text = string.Empty + value;
        }

        // Only hits flagged isCreat that are not on the player are recorded.
        if (!isPlayer & isCreat && value > PlayerPrefs.GetFloat("MaxCritDamage"))
        {
            PlayerPrefs.SetFloat("MaxCritDamage", value);
        } 
    }

    public void InitGold(float value, Vector3 Pos)
    {
        transform.position = Pos + new Vector3(0, 0, -3f);
        t.text = "+" + value;
    }

    public void InitExp(float value, Vector3 Pos)
    {
        transform.position = Pos + new Vector3(0, 0, -3f);
        t.text = "+" + value + " exp";
    }

    public void InitBonusHp(float value, Vector3 Pos)
    {
        transform.position = Pos + new Vector3(0, 0, -3f);
        t.text = "+" + value;
    }
    void des()
    {
        PoolPlayer.Instance.DesObj(transform);
    }
}
