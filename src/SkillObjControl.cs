/*
 * Holds one skill's per-level tables and its upgrade price curve, and stores its level, unlock
 * flag, current value and cooldown in PlayerPrefs under keys built from its name field. Init loads
 * the level and publishes the current level's numbers. BuyGold spends gold and a skill point,
 * stores the next level's numbers and raises the level, up to a cap of 20.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillObjControl : MonoBehaviour
{
	public string name, nameSkill, infor, dieukien;
	public bool isPassive;
	public int level;
	public int[] value;
	public float[] countDown;
	public string txtvalue1, txtvalue2, txtype1, txttype2;
	public float FirstGold, VPrice, scalePrice;
	public GameObject Eff;
	public Image img;
	public Sprite[] spr;
	public float[] value1;
	public void Init()
	{
		level = PlayerPrefs.GetInt(name);
		if (PlayerPrefs.GetInt("ul" + name) == 0)
		{
			img.sprite = spr[0];
		}
		else
		{
			img.sprite = spr[1];
			if (nameSkill != "Dash")
			{
				// value1 is a float copy of value. The tables are indexed by level-1, so an
				// unlocked skill needs a stored level of at least 1.
				value1 = new float[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					value1[i] = value[i];
				}
				PlayerPrefs.SetFloat(name + "value", value[level - 1]);
				if (!isPassive)
				{
					PlayerPrefs.SetFloat(name + "countdown", countDown[level - 1]);
				}
			}
			else
			{
				// Dash keeps its numbers scaled by ten, so they are divided back here, and no
				// cooldown is stored for it.
				value1 = new float[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					value1[i] = value[i] / 10f;
				}
				PlayerPrefs.SetFloat(name + "value", value[level - 1] / 10f);
			}
		}
	}
	public bool Check()
	{
		if (PlayerPrefs.GetInt("ul" + name) == 0) return false;
		level = PlayerPrefs.GetInt(name);
		if (PlayerPrefs.GetFloat("gold") >= CalculatorPrice(level, FirstGold) && level < 20)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Price = ((level-1)^VPrice * scalePrice + level) * fi, rounded to an int. With VPrice 2,
	/// scalePrice 3 and fi 100, level 1 costs 100 and level 3 costs (4*3+3)*100 = 1500.
	/// </summary>
	public int CalculatorPrice(int level, float fi)
	{
		return System.Convert.ToInt32((Mathf.Pow(level - 1, VPrice) * scalePrice + level) * fi);
	}
	public void ActiceAnimator()
	{
		if (!Eff.activeInHierarchy) Eff.SetActive(true);
	}
	public bool BuyGold()
	{
		if (SkillUIControl.Instance.Skillpoint <= 0)
		{
			MenuControl.Instance.notiEndless.Init(18);
			return false;
		}
		// Uses the cached level field. Index level in the tables is the next level's entry, since
		// level L sits at L-1.
		if (PlayerPrefs.GetFloat("gold") >= CalculatorPrice(level, FirstGold) && level < 20)
		{
			MenuControl.Instance.Gold = PlayerPrefs.GetFloat("gold") - CalculatorPrice(level, FirstGold);
			PlayerPrefs.SetFloat(name + "value", value1[level]);
			if (!isPassive)
			{
				PlayerPrefs.SetFloat(name + "countdown", countDown[level]);
			}
			SkillUIControl.Instance.Skillpoint -= 1;
			PlayerControl.Instance.ChangePush();
			level++;
			PlayerPrefs.SetInt(name, level);
			FireBaseControl.Instance.SetUserProperties("Level_" + nameSkill + "_Skill", "" + level);
			return true;
		}
		else
		{
			if(level < 20) MenuControl.Instance.outOff.InitGameObj(1);
			return false;
		}
	}
}
