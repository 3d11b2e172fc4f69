/*
 * Asset for an enemy's base curve: health and damage by level (scaled by vH/scaleH, vA/scaleA),
 * and its exp, which is also its tier code (1 normal, 2 hard, 4 god), scaled by scaleE.
 */
using UnityEngine;

[CreateAssetMenu]
public class BaseEnemy : ScriptableObject
{
    public float hp, vH, scaleH;
    public float damage, vA, scaleA;
    public float exp, scaleE;
}
