/*
 * Skill upgrade screen that lists SkillObjControl entries, tracks the player's skill points and
 * shows details for the selected skill. OnEnable initialises every entry, reloads the points and
 * selects the first skill. clickinforSkill formats the current and next level values and passes
 * them, with the price, to InfoSkillControl. BuyGold upgrades the selected skill and redraws its
 * details, and Start walks the hierarchy once to log objects and translate the skill point label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillUIControl : MonoBehaviour
{
	public static SkillUIControl Instance;
	public SkillObjControl[] skillObj;
	public InfoSkillControl inforControl;
	public GameObject arrow, checkObj;
	public Text skillpointTxt;
	public int skillpoint;
	int _indexSelect;
	public int Skillpoint
	{
		get
		{
			// A cached 0 is treated as not loaded, so while the real total is 0 every read goes
			// back to PlayerPrefs.
			if (skillpoint == 0)
			{
				skillpoint = PlayerPrefs.GetInt("skillpoint");
				skillpointTxt.text = skillpoint + "";
			}
			return skillpoint;
		}
		set
		{
			// Every write is saved and shown at once.
			skillpoint = value;
			PlayerPrefs.SetInt("skillpoint", value);
			skillpointTxt.text = skillpoint + "";
		}
	}

	void OnEnable()
	{
		// Instance is set here rather than in Awake, so it points at the most recently enabled
		// copy.
		Instance = this;
		_indexSelect = 0;
		for (int i = 0; i < skillObj.Length; i++)
		{
			skillObj[i].Init();
		}
		Skillpoint = PlayerPrefs.GetInt("skillpoint");
		clickinforSkill(0);
	}

	/// <summary>
	/// True when at least one point is left and some unlocked skill below level 20 is affordable.
	/// </summary>
	public bool Check()
	{
		if (Skillpoint <= 0) return false;
		for (int i = 0; i < skillObj.Length; i++)
		{
			if (skillObj[i].Check())
			{
				return true;
			}
		}
		return false;
	}

	public void clickinforSkill(int indexSelect)
	{
		string valuetxt2 = string.Empty;
		_indexSelect = indexSelect;
		// A locked skill shows its requirement text and level -1 instead of stats, with the
		// upgrade arrow hidden.
		if (PlayerPrefs.GetInt("ul" + skillObj[indexSelect].name) == 0)
		{
			arrow.SetActive(false);
			inforControl.ChangeUI(skillObj[indexSelect].spr[1], skillObj[indexSelect].nameSkill, skillObj[indexSelect].infor, -1, skillObj[indexSelect].dieukien, indexSelect);
		}
		else
		{
			string valuetxt1;
			// With no second stat each level adds one line; otherwise each level also adds a
			// cooldown line below the value. The left column holds labels and the right column the
			// numbers.
			if (skillObj[indexSelect].txttype2 == string.Empty)
			{
				valuetxt1 = skillObj[indexSelect].txtvalue1;
				// Level 0 shows "+0". Below the cap, a blank line separates the next level's
				// value: at level 3 this shows value1[2] and then value1[3].
				valuetxt2 = (skillObj[indexSelect].level == 0 ? "+0" : skillObj[indexSelect].value1[skillObj[indexSelect].level - 1] + "") + skillObj[indexSelect].txtype1;
				if (skillObj[indexSelect].level < 20)
				{
					valuetxt1 += "\n\n" + skillObj[indexSelect].txtvalue1;
					valuetxt2 += "\n\n" + skillObj[indexSelect].value1[skillObj[indexSelect].level] + skillObj[indexSelect].txtype1;
					arrow.SetActive(true);
				}
				else
				{
					arrow.SetActive(false);
				}
			}
			else
			{
				valuetxt1 = skillObj[indexSelect].txtvalue1 + "\n" + skillObj[indexSelect].txtvalue2;
				// At level 0 the cooldown falls back to the stored countdown key, since
				// countDown[level-1] would be out of range.
				valuetxt2 = (skillObj[indexSelect].level == 0 ? "+0" : skillObj[indexSelect].value1[skillObj[indexSelect].level - 1] + "") + skillObj[indexSelect].txtype1 + "\n" +
					(skillObj[indexSelect].level == 0 ? PlayerPrefs.GetFloat(skillObj[indexSelect].name + "countdown") : skillObj[indexSelect].countDown[skillObj[indexSelect].level - 1]) + skillObj[indexSelect].txttype2;
				if (skillObj[indexSelect].level < 20)
				{
					valuetxt1 += "\n\n" + skillObj[indexSelect].txtvalue1 + "\n" + skillObj[indexSelect].txtvalue2;
					valuetxt2 += "\n\n" + skillObj[indexSelect].value1[skillObj[indexSelect].level] + skillObj[indexSelect].txtype1
						+ "\n" + skillObj[indexSelect].countDown[skillObj[indexSelect].level] + skillObj[indexSelect].txttype2;
					arrow.SetActive(true);
				}
				else
				{
					arrow.SetActive(false);
				}
			}

			inforControl.ChangeUI(skillObj[indexSelect].spr[1], skillObj[indexSelect].nameSkill, skillObj[indexSelect].infor, skillObj[indexSelect].level - 1, valuetxt1, valuetxt2
				, skillObj[indexSelect].CalculatorPrice(skillObj[indexSelect].level, skillObj[indexSelect].FirstGold), indexSelect);
		}
		// Only the selected entry keeps its highlight effect active.
		for (int i = 0; i < skillObj.Length; i++)
		{
			if (i == indexSelect)
			{
				skillObj[i].Eff.SetActive(true);
			}
			else
			{
				skillObj[i].Eff.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Acts only on an unlocked selection; after a successful upgrade the details are rebuilt for
	/// the new level.
	/// </summary>
	public void BuyGold()
	{
		if (PlayerPrefs.GetInt("ul" + skillObj[_indexSelect].name) != 0)
		{
			if (skillObj[_indexSelect].BuyGold())
			{
				AudioControl.Instance.OnButton(1);
				clickinforSkill(_indexSelect);
				AudioControl.Instance.OnButton(0);
			}
		}
	}

	void Recursive(GameObject parentGameObject)
	{
		if (parentGameObject.transform.parent != null)
		{
			AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
		}
		if (parentGameObject.GetComponent<Text>() != null)
		{
			AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
			if (parentGameObject.GetComponent<Text>().text.Equals("Skill point:"))
			{
				parentGameObject.GetComponent<Text>().text = "技能点:";
			}
		}
		foreach (Transform child in parentGameObject.transform)
		{
			Recursive(child.gameObject);
		}
	}

	void Start()
	{
		Recursive(gameObject);
	}
}
