/*
 * Shows the marker when the tab has an upgrade or skill while inactive, leaves it while active,
 * and hides it otherwise or on click.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpgradeButton : MonoBehaviour
{
    public GameObject notiObj;
    public CharacterTab  characterTab;
    public void Check()
    {
        if(characterTab.CheckUpgrade() || characterTab.CheckSkill())
        {
            if (!characterTab.gameObject.activeInHierarchy)
                notiObj.SetActive(true);
        }
        else
        {
            notiObj.SetActive(false);
        }
    }

    public void CLickME()
    {
        notiObj.SetActive(false);
    }
}
