/*
 * Asset for a level's rewards: the kind of reward the level select shows, the gear that can drop
 * (image index and weight) and the scales of the exp and gold the level gives.
 */
using UnityEngine;

[CreateAssetMenu]
public class BaseRewardedEndGame : ScriptableObject
{
    public enum Rewared
    {
        none,
        gold,
        exp,
        element,
        weapon,
        helmet,
        armor,
        ring,
        wing
    }

    public Rewared rewaredType;
    public RewaredNormal[] rewaredNormals;
    public float scaleExp = 1;
    public float scalegold = 1;
}
