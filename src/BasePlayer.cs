/*
 * Asset for the hero's base curve: attack, defence and health by level
 * (base * (1 + v * level^scale - v)) and the damage scale of each attack move and skill.
 */
using UnityEngine;

[CreateAssetMenu]
public class BasePlayer : ScriptableObject
{
    public float baseA, vA, scaleA;
    public float baseD, vD, scaleD;
    public float baseH, vH, scaleH;
    public float ScaleDA1, ScaleDA2, ScaleDA3;
    public float ScaleDJA1, ScaleDJA2;
    public float ScaleDDA1;
    public float ScaleDS1, ScaleDS2, ScaleDS3;
}
