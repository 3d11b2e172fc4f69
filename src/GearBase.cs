/*
 * One item of gear as it is kept in the inventory and saved: its type (0 weapon, 1 helmet, 2 body,
 * 3 ring, 4 wing), image index, level and upgrade, rarity weight (76 Rare, 20 Epic, 4 Legend) and
 * the bonus properties rolled for it.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GearBase
{
    public int TypeGear;
    public int indexImage;
    public int levelGear;
    public float OriValue;
    public float valueUpgrade;
    public float speedUpgrade;
    public float TypeRate;
    public float defaultScale;
    public List<int> indexProperties = new List<int>();
    public List<float> valueProperties = new List<float>();
    public bool isSelect;
    public bool isLock;
}
