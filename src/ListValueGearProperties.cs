/*
 * Asset holding the stat ranges of gear, per type and image index: the base value and upgrade
 * speed ranges ([0] min, [1] max) and the range of each bonus property the item can roll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class ListValueGearProperties : ScriptableObject
{
    [Serializable]
    public class ValueGear
    {
        public float[] DefaultValue;
        public float[] speedDefault;
        public List<ValueProperties> value;
    }

    [Serializable]
    public class ValueProperties
    {
        public float[] LimitValue;
    }

    public ValueGear[] weapon;
    public ValueGear[] helmet;
    public ValueGear[] body;
    public ValueGear[] ring;
    public ValueGear[] wing;
}
