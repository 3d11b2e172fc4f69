/*
 * Data asset holding one VIP entry's fields, creatable from the editor's Create menu through
 * CreateAssetMenu.
 */
using UnityEngine;
using UnityEngine.UI;
[CreateAssetMenu]
public class VipInfo : ScriptableObject
{
    public int idVip;
    public string namevip;
    public float increaseGold;
    public int indexEffect;
    public int countGemDaily;
    public float boostPower;
    public float boostExp;
    public float increaseLucky;
    public int[] indexInventory;
}
