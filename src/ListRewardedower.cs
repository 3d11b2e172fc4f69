/*
 * Asset, creatable from the editor's Create menu, holding reward towers.
 */
using UnityEngine;

[CreateAssetMenu]
public class ListRewardedower: ScriptableObject
{
    public RewaredTower[] rewaredTowers;
}
