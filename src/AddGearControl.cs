/*
 * The player's gear inventory: one list per type (weapon, helmet, body, ring, wing), each kept best
 * first (base value plus upgrade, as the inventory's "+diff" and AutoEquid compare them) and saved
 * to PlayerPrefs as JSON under its own name on every change, so it survives scene loads and restarts.
 * Equipping writes the index keys that pick the hero's models (100 = none) and, in the menu, puts
 * the new model on the hero preview.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AddGearControl
{
    /// <summary>
    /// JsonUtility cannot serialize a bare list, so each list sits in a small class; the field name
    /// becomes the JSON key.
    /// </summary>
    [Serializable]
    public class ListWeapon
    {
        public List<GearBase> listweapon = new List<GearBase>();
    }

    [Serializable]
    public class ListHelmet
    {
        public List<GearBase> listhelmet = new List<GearBase>();
    }

    [Serializable]
    public class ListBody
    {
        public List<GearBase> listbody = new List<GearBase>();
    }

    [Serializable]
    public class ListRing
    {
        public List<GearBase> listring = new List<GearBase>();
    }

    [Serializable]
    public class ListWing
    {
        public List<GearBase> listwing = new List<GearBase>();
    }

    /// <summary>
    /// These start empty. Init must run before any add, remove or equip, or the first Save
    /// overwrites the stored list with this empty one.
    /// </summary>
    public static ListWeapon listweapon = new ListWeapon();
    public static ListHelmet listhelmet = new ListHelmet();
    public static ListBody listbody = new ListBody();
    public static ListRing listring = new ListRing();
    public static ListWing listwing = new ListWing();

    /// <summary>
    /// CheckCount reports a list full at 15 or more items; AddGear does not test it.
    /// </summary>
    const int MaxCount = 15;

    public static void Init()
    {
        listweapon = Load<ListWeapon>("listweapon");
        listhelmet = Load<ListHelmet>("listhelmet");
        listbody = Load<ListBody>("listbody");
        listring = Load<ListRing>("listring");
        listwing = Load<ListWing>("listwing");
    }

    static T Load<T>(string key) where T : new()
    {
        string s = PlayerPrefs.GetString(key);
        // A missing key reads as the empty string, which gives a fresh empty list instead of
        // parsing.
        return s == string.Empty ? new T() : JsonUtility.FromJson<T>(s);
    }

    /// <summary>
    /// Writes only the list of the given type; values outside 0 to 4 write nothing.
    /// </summary>
    static void Save(int typeGear)
    {
        switch (typeGear)
        {
            case 0:
                PlayerPrefs.SetString("listweapon", JsonUtility.ToJson(listweapon));
                break;
            case 1:
                PlayerPrefs.SetString("listhelmet", JsonUtility.ToJson(listhelmet));
                break;
            case 2:
                PlayerPrefs.SetString("listbody", JsonUtility.ToJson(listbody));
                break;
            case 3:
                PlayerPrefs.SetString("listring", JsonUtility.ToJson(listring));
                break;
            case 4:
                PlayerPrefs.SetString("listwing", JsonUtility.ToJson(listwing));
                break;
        }
    }

    static List<GearBase> GetList(int typeGear)
    {
        // Any value other than 0 to 3 falls through to the wing list.
        switch (typeGear)
        {
            case 0:
                return listweapon.listweapon;
            case 1:
                return listhelmet.listhelmet;
            case 2:
                return listbody.listbody;
            case 3:
                return listring.listring;
            default:
                return listwing.listwing;
        }
    }

    // Puts g before the first item worth less, so the list stays best first.
    static void Place(List<GearBase> list, GearBase g)
    {
        int i = 0;
        // With >=, equal items already in the list stay ahead of g, e.g. values 10, 7, 7, 3 and g
        // worth 7 gives 10, 7, 7, g, 3.
        while (i < list.Count && list[i].OriValue + list[i].valueUpgrade >= g.OriValue + g.valueUpgrade)
        {
            i++;
        }
        list.Insert(i, g);
    }

    public static void AddGear(GearBase g)
    {
        if (g == null) return;
        // Gear that arrives with a level but no upgrade value gets level times speed (level 3,
        // speed 2.5 gives 7.5), before Place sorts by it.
        if (g.levelGear > 0 && g.valueUpgrade == 0)
        {
            g.valueUpgrade = g.levelGear * g.speedUpgrade;
        }
        Place(GetList(g.TypeGear), g);
        // Every add sets the "newgear" flag to 1.
        PlayerPrefs.SetInt("newgear", 1);
        Save(g.TypeGear);
    }

    public static void RemoveGear(GearBase g)
    {
        // Equipped or locked gear is kept, and nothing is saved.
        if (g.isSelect || g.isLock) return;
        GetList(g.TypeGear).Remove(g);
        Save(g.TypeGear);
    }

    public static bool CheckCount(int typeGear)
    {
        return GetList(typeGear).Count >= MaxCount;
    }

    /// <summary>
    /// Flags change first, then the index key, then the list is saved; the model is set from the
    /// saved key. A null newGear unequips and writes 100.
    /// </summary>
    static void Equid(int typeGear, GearBase newGear, GearBase oldGear, string indexKey)
    {
        if (oldGear != null) oldGear.isSelect = false;
        if (newGear != null) newGear.isSelect = true;
        if (indexKey != null) PlayerPrefs.SetInt(indexKey, newGear != null ? newGear.indexImage : 100);
        Save(typeGear);
        if (indexKey != null) ChangeModel(typeGear, PlayerPrefs.GetInt(indexKey));
    }

    // The body is a hero model of its own, so the menu hero is made again, as ThanksUpgradeControl does.
    static void ChangeModel(int typeGear, int index)
    {
        // Outside the menu, or with no hero, only the saved state changes.
        if (MenuControl.Instance == null || PlayerControl.Instance == null) return;
        // Type 3 has no case; rings pass a null key and never reach here.
        switch (typeGear)
        {
            case 0:
                PlayerControl.Instance.changeKiem(index);
                break;
            case 1:
                PlayerControl.Instance.changeMu(index);
                break;
            case 2:
                // The old hero is removed before the new one is made with the body's index.
                PlayerControl.Instance.Des();
                MenuControl.Instance.CreatePlayer(index);
                break;
            case 4:
                PlayerControl.Instance.ChangeWing(index);
                break;
        }
    }

    public static void EquidWeapon(GearBase newGear, GearBase oldGear)
    {
        Equid(0, newGear, oldGear, "indexweapon");
    }

    public static void EquidHelmet(GearBase newGear, GearBase oldGear)
    {
        Equid(1, newGear, oldGear, "indexhelmet");
    }

    public static void EquidBody(GearBase newGear, GearBase oldGear)
    {
        Equid(2, newGear, oldGear, "indexbody");
    }

    public static void EquidRing(GearBase newGear, GearBase oldGear)
    {
        Equid(3, newGear, oldGear, null);
    }

    public static void EquidWing(GearBase newGear, GearBase oldGear)
    {
        Equid(4, newGear, oldGear, "indexwing");
    }

    public static void UpgradeGear(GearBase g)
    {
        // One upgrade step adds speedUpgrade, e.g. 7.5 with speed 2.5 becomes 10.
        g.valueUpgrade += g.speedUpgrade;
        List<GearBase> list = GetList(g.TypeGear);
        // The raised value can move g up, so it is taken out and placed again; gear not in its
        // list is not added.
        if (list.Remove(g)) Place(list, g);
        Save(g.TypeGear);
    }

    public static void LockGear(GearBase g)
    {
        // Only saves the list, so changes already made to g's fields, such as isLock, are stored.
        Save(g.TypeGear);
    }
}
