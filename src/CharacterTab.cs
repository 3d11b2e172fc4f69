/*
 * The character panel: tab 0 the bought stat upgrades (UpgradeControl), tab 1 the skills
 * (SkillUIControl). CheckUpgrade / CheckSkill tell the menu's red dot whether something can be
 * bought now.
 */
using UnityEngine;

public class CharacterTab : MonoBehaviour
{
    public UpgradeControl upgradeControl;
    public SkillUIControl skillUI;

    public void Open(int index)
    {
        upgradeControl.gameObject.SetActive(index == 0);
        skillUI.gameObject.SetActive(index == 1);
        gameObject.SetActive(true);
    }

    public bool CheckUpgrade()
    {
        return upgradeControl.Check();
    }

    public bool CheckSkill()
    {
        return skillUI.Check();
    }
}
