// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;

public static class AddGearControl
{
    [Serializable] public class ListWeapon { public List<GearBase> listweapon = new List<GearBase>(); }
    [Serializable] public class ListHelmet { public List<GearBase> listhelmet = new List<GearBase>(); }
    [Serializable] public class ListBody { public List<GearBase> listbody = new List<GearBase>(); }
    [Serializable] public class ListRing { public List<GearBase> listring = new List<GearBase>(); }
    [Serializable] public class ListWing { public List<GearBase> listwing = new List<GearBase>(); }

    public static ListWeapon listweapon = new ListWeapon();
    public static ListHelmet listhelmet = new ListHelmet();
    public static ListBody listbody = new ListBody();
    public static ListRing listring = new ListRing();
    public static ListWing listwing = new ListWing();

    public static void Init() {}
    public static void AddGear(GearBase g) {}
    public static bool CheckCount(int typeGear) { return default; }
    public static void EquidBody(GearBase newGear, GearBase oldGear) {}
    public static void EquidHelmet(GearBase newGear, GearBase oldGear) {}
    public static void EquidRing(GearBase newGear, GearBase oldGear) {}
    public static void EquidWeapon(GearBase newGear, GearBase oldGear) {}
    public static void EquidWing(GearBase newGear, GearBase oldGear) {}
    public static void LockGear(GearBase g) {}
    public static void RemoveGear(GearBase g) {}
    public static void UpgradeGear(GearBase g) {}
}
