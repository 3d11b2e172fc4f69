/*
 * Asset for one bought stat upgrade (attack, shield, health or crit damage): what each level adds
 * (baseUp + valueUp per level) and what it costs (basePriceUp, valuePriceUp).
 */
using UnityEngine;

[CreateAssetMenu]
public class BaseGame : ScriptableObject
{
    public float baseUp;
    public float valueUp;
    public float basePriceUp;
    public float valuePriceUp;
}
