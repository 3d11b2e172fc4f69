/*
 * Holds the power-ups chosen in the level popup as shared static flags.
 */
using UnityEngine;

public class PowerUpControl : MonoBehaviour {

    public static bool powerUpDefense;
    public static bool powerUpHealths;
    public static bool AutoPlay;

    public static bool powerUpAttack = false;
}
