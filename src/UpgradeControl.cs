/*
 * Returns true at the first item whose checkLevel is true, and false when none is or the array is
 * empty.
 */
using UnityEngine;

public class UpgradeControl : MonoBehaviour
{
    public ThanksUpgradeControl[] upgradeItem;
    public bool Check()
    {
        for (int i = 0; i < upgradeItem.Length; i++)
        {
            if (upgradeItem[i].checkLevel())
            {
                return true;
            }
        }
        return false;
    }
}
