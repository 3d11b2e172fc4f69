// Character progression (stat upgrades, skills) and the gear inventory, played in the menu.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class ProgressionPlay : Play
{
    protected static MenuControl Menu => MenuControl.Instance;
    /// <summary>
    /// Gold and gems are read from the saved floats, so checks see what the game stored, not a
    /// label.
    /// </summary>
    protected static float Gold => PlayerPrefs.GetFloat("gold");
    protected static float Gem => PlayerPrefs.GetFloat("gem");
    /// <summary>
    /// The outOff object being active is what these tests treat as the shortage prompt.
    /// </summary>
    protected static bool PromptOpen => Menu.outOff.gameObject.activeSelf;
    /// <summary>
    /// Builds a slash path from the root down, e.g. "/Canvas/s0/d".
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? "/" + t.name : PathOf(t.parent) + "/" + t.name;
    /// <summary>The first active object whose path ends with this one ("s0/d").</summary>
    static Transform At(string path) => Engine.FindAll<Transform>().FirstOrDefault(t => PathOf(t).EndsWith("/" + path));
    protected static bool Active(string path) => At(path) != null;
    /// <summary>
    /// Returns the first label under the found object; a path that is not found throws here instead
    /// of returning null.
    /// </summary>
    protected static string Text(string path) => Engine.Texts(At(path).gameObject)[0].text;

    /// <summary>Gear as the rewards make it (CreateGearControl) and hand it to the inventory.</summary>
    protected static GearBase Add(int image, int type, int roll = 0, int level = 0)
    {
        // Gear comes from the same factory the rewards use and goes into the inventory through
        // AddGear; the instance is returned so tests can read isSelect, levelGear and the rest
        // later.
        var g = CreateGearControl.Instance.CreateGear(image, type, roll, level);
        AddGearControl.AddGear(g);
        return g;
    }
    /// <summary>The model worn at a mount point such as the hand (its one active child).</summary>
    protected static string Worn(Transform at) => Enumerable.Range(0, at.childCount).Select(at.GetChild).Single(t => t.gameObject.activeSelf).name;
    protected static System.Collections.Generic.List<GearBase> Weapons => AddGearControl.listweapon.listweapon;
    protected static System.Collections.Generic.List<GearBase> Rings => AddGearControl.listring.listring;
}

public class CharacterTests : ProgressionPlay
{
    /// <summary>
    /// The dot shows when the first attack level's 104 gold is held, or when a skill point and 100
    /// gold are; 100 gold with no point shows none.
    /// </summary>
    [Theory]
    [InlineData(104, 0, true)]    // the first attack level costs 104 gold
    [InlineData(100, 1, true)]    // a skill point and the attack skill's 100 gold
    [InlineData(100, 0, false)]
    public void TheUpgradeButtonShowsARedDotWhenAStatOrSkillCanBeBought(float gold, int points, bool dot)
    {
        // Prefs are written while the loading screen runs, so the menu reads them when it opens.
        Arrive(prefs: () => { PlayerPrefs.SetFloat("gold", gold); PlayerPrefs.SetInt("skillpoint", points); });
        Assert.Equal(dot, Active("notiObj"));
    }

    [Fact]
    public void TheCharacterPanelOpensOnTheStatsOrTheSkills()
    {
        Arrive();
        // The "0" argument opens the character panel on its stats; the tab's "1" then switches to
        // the skills.
        Tap("MenuControl", "UpgreadBt", "0");
        Assert.True(Active("upgrade"));
        Assert.False(Active("skills"));
        Tap("CharacterTab", "Open", "1");
        Assert.False(Active("upgrade"));
        Assert.Equal("攻击", Text("NameSkill"));
    }

    [Fact]
    public void BuyingAStatLevelTakesTheGoldSavesTheLevelAndTheHeroCheers()
    {
        Arrive(prefs: () => PlayerPrefs.SetFloat("gold", 200));
        Hero.SendMessage("OutInit");  // the spawn clip has ended
        Tap("MenuControl", "UpgreadBt", "0");
        Engine.Frames(1);
        Tap("ThanksUpgradeControl@attacks", "ClickBuyGold");
        // 200 - 104 = 96 gold left, and the attack level pref rises from 0 to 1.
        Assert.Equal(96, Gold);
        Assert.Equal(1, PlayerPrefs.GetFloat("attacks"));
        Assert.Equal("Victory", Hero.anim.currentState);
        // The first four labels of the attack row give the next bonus, a second bonus, the new
        // level and the next price, 248.
        Assert.Equal("+ 6|+ 13|Lv.2|248", string.Join("|", Engine.Texts(Engine.Find("Transform", "attacks").gameObject).Take(4).Select(t => t.text)));
        Tap("ThanksUpgradeControl@attacks", "ClickBuyGold");
        // 96 gold is short of 248, so the second buy only opens the prompt and changes nothing.
        Assert.True(PromptOpen);
        Assert.Equal((96f, 1f), (Gold, PlayerPrefs.GetFloat("attacks")));
        // Restart saves and reboots on the same data; StartIn then goes from the title to the menu
        // without the loading screen.
        Restart(); StartIn("Menu");
        Assert.Equal(26, Hero.OriDamage);  // 20 at level 1, + 6 bought
    }

    [Theory]
    [InlineData(4, 10, 10)]
    [InlineData(14, 29, 0)]  // 30 gems: too few
    public void EveryFifthStatLevelCostsGems(float level, float gems, float paid)
    {
        Arrive(prefs: () => { PlayerPrefs.SetFloat("shields", level); PlayerPrefs.SetFloat("gem", gems); PlayerPrefs.SetFloat("gold", 1e9f); });
        Tap("MenuControl", "UpgreadBt", "0");
        Engine.Frames(1);
        Tap("ThanksUpgradeControl@shields", "ClickBuyGold");
        // Gold stays at 1e9 in both cases, so a fifth level is paid only in gems: 10 of 10 are
        // spent going from 4 to 5, while at 14 the 29 held are too few and nothing changes.
        Assert.Equal((gems - paid, 1e9f, paid > 0 ? level + 1 : level), (Gem, Gold, PlayerPrefs.GetFloat("shields")));
        Assert.Equal(paid == 0, PromptOpen);
    }

    [Fact]
    public void BuyingASkillLevelTakesAPointAndGoldAndSavesWhatTheBattleReads()
    {
        Arrive(prefs: () => { PlayerPrefs.SetFloat("gold", 1000); PlayerPrefs.SetInt("skillpoint", 2); });
        Tap("MenuControl", "UpgreadBt", "1");
        Tap("SkillUIControl", "clickinforSkill", "1");
        Tap("SkillUIControl", "BuyGold");
        // The skill costs 200 gold and one point: 1000 becomes 800, the level goes from 1 to 2 and
        // the points from 2 to 1.
        Assert.Equal(800, Gold);
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("skill1"), PlayerPrefs.GetInt("skillpoint")));
        // The value and cooldown of the new level are saved for the battle to read: 20 and 29.5.
        Assert.Equal((20f, 29.5f), (PlayerPrefs.GetFloat("skill1value"), PlayerPrefs.GetFloat("skill1countdown")));
        Assert.Equal("Lv.2", Text("Level"));
        Assert.Equal("魂之落刃", Text("NameSkill"));
        Assert.Equal("600", Text("goldText"));  // (1^2 + 2) x 200
    }

    [Fact]
    public void ALockedSkillShowsItsUnlockLevelAndCannotBeBought()
    {
        Arrive(prefs: () => { PlayerPrefs.SetFloat("gold", 1000); PlayerPrefs.SetInt("skillpoint", 2); });
        Tap("MenuControl", "UpgreadBt", "1");
        // Skill index 5 is locked; the view shows its unlock level and the price label shows no
        // gold amount.
        Tap("SkillUIControl", "clickinforSkill", "5");
        Assert.Equal(("复苏", "提升人物最大生命值", "20级解锁", "封印"), (Text("NameSkill"), Text("InforSkill"), Text("requireLevel"), Text("goldText")));
        Tap("SkillUIControl", "BuyGold");
        // The buy tap changes neither the gold nor the Passiveskill2 level, which stays at 1.
        Assert.Equal((1000f, 1), (Gold, PlayerPrefs.GetInt("Passiveskill2")));
    }

    [Theory]
    [InlineData(0, 1000f, 1, "notiEndless")]  // no skill point: the notice
    [InlineData(3, 0f, 1, "outOff")]          // no gold: the prompt
    [InlineData(3, 1e9f, 20, null)]           // level 20 is the last
    public void ASkillLevelNeedsAPointGoldAndRoomToGrow(int points, float gold, int level, string opened)
    {
        // levelnv 12 and ulskill3 1 leave only the point, the gold or the level cap to block the
        // buy.
        Arrive(prefs: () => { PlayerPrefs.SetFloat("gold", gold); PlayerPrefs.SetInt("skillpoint", points); PlayerPrefs.SetInt("skill3", level); PlayerPrefs.SetInt("levelnv", 12); PlayerPrefs.SetInt("ulskill3", 1); });
        Tap("MenuControl", "UpgreadBt", "1");
        Tap("SkillUIControl", "clickinforSkill", "3");
        Tap("SkillUIControl", "BuyGold");
        // Whatever blocks it, gold, points and the skill level are all left as they were.
        Assert.Equal((gold, points, level), (Gold, PlayerPrefs.GetInt("skillpoint"), PlayerPrefs.GetInt("skill3")));
        Assert.Equal(opened == "notiEndless", Active("notiEndless"));
        Assert.Equal(opened == "outOff", PromptOpen);
        // At level 20 the price label shows no amount.
        if (level == 20) Assert.Equal("满级", Text("goldText"));
    }

    [Fact]
    public void OpeningTheSkillsWritesTheValuesOfTheLevelHeld()
    {
        Arrive();
        Tap("MenuControl", "UpgreadBt", "1");
        // Just opening the skills tab writes the level-1 values: 2, 10, 30 and 3.
        Assert.Equal((2f, 10f, 30f, 3f), (PlayerPrefs.GetFloat("attack1value"), PlayerPrefs.GetFloat("skill1value"),
            PlayerPrefs.GetFloat("skill1countdown"), PlayerPrefs.GetFloat("Passiveskill5value")));
    }

    [Fact]
    public void TheMaxHpPassiveRaisesTheHerosHealth()
    {
        Arrive(prefs: () => PlayerPrefs.SetFloat("Passiveskill2value", 10));
        // 200 at level 1 raised by 10 % gives 220, and the inventory's health label shows the same
        // figure.
        Assert.Equal(220, Hero.hp);  // 200 at level 1, + 10 %
        Tap("MenuControl", "InventoryBt", "true");
        Assert.Equal("220", Text("health"));
    }
}

public class GearInventoryTests : ProgressionPlay
{
    [Fact]
    public void TheInventoryListsTheUnequippedItemsOfATabAndClearsTheRedDot()
    {
        // Two weapons and one wing are added, and Restart reloads them so the new-gear dot comes
        // from saved prefs.
        Arrive(prefs: () => PlayerPrefs.SetInt("levelnv", 15));
        Add(2, 0); Add(0, 0); Add(1, 4);
        Restart(); StartIn("Menu");
        Assert.True(Active("inventory/dot"));
        Tap("MenuControl", "InventoryBt", "true");
        // Opening the inventory clears both the dot and the newgear flag.
        Assert.False(Active("inventory/dot"));
        Assert.Equal(0, PlayerPrefs.GetInt("newgear"));
        Assert.Equal("库存: <color=green>2/15 </color>", Text("slots"));
        // The bonus uses "F", which under the invariant culture set for tests prints two decimals
        // with a point.
        Assert.Equal(("幻影之刃", "+" + Weapons[0].OriValue.ToString("F") + "<sprite=6>"), (Text("s0/Name"), Text("s0/d")));
        Tap("GearUIControl", "OpenHelmetPopUp");
        Assert.Equal("库存: <color=green>0/15 </color>", Text("slots"));
        // The helmet tab has nothing to list, so its empty marker shows instead.
        Assert.True(Active("nullObj"));
        Tap("MenuControl", "CustomerBt", "true");
        // The wing tab lists only the one wing.
        Assert.Equal(("库存: <color=green>1/15 </color>", "闪耀Wing"), (Text("slots"), Text("s0/Name")));
    }

    [Fact]
    public void ASlotShownAgainForAWeakerItemHidesTheBonusItLastShowed()
    {
        Arrive();
        Add(9, 1); Add(0, 1);
        Tap("MenuControl", "InventoryBt", "true");
        // AutoEquid wears a helmet, so the helmet tab later lists only the other one.
        Tap("GearUIControl", "AutoEquid");
        Add(0, 0); Add(1, 0);
        Tap("GearUIControl", "OpenWeaponPopUp");  // s1 shows a bonus
        Tap("GearUIControl", "OpenRingopUp");     // no rings: s1 hidden
        Tap("GearUIControl", "OpenHelmetPopUp");  // s1: the helmet weaker than the one worn
        Assert.Equal("幻影帽", Text("s1/Name"));
        // The s1 slot, last filled with a weapon bonus and then hidden for the empty ring tab,
        // must not show that bonus for the weaker helmet.
        Assert.False(Active("s1/d"));
    }

    [Fact]
    public void EquippingAnItemChangesTheHerosStatsAndSurvivesARestart()
    {
        Arrive();
        // Roll 99 lands in the top value band, and the list keeps the best first, so better sits
        // in s0 and worse in s1.
        var worse = Add(0, 0); var better = Add(3, 0, 99);
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearObjUI@s1", "ClickMe");
        Assert.Equal("<color=#64bc50>稀有 I</color>", Text("inforGear/TypeText"));
        Tap("InfoGearUIControl@inforGear", "Equid");
        // Wearing worse sets its flag and stores its image 0 as the worn weapon; one item is left
        // to list.
        Assert.Equal((true, 0), (worse.isSelect, PlayerPrefs.GetInt("indexweapon")));
        Assert.Equal("库存: <color=green>1/15 </color>", Text("slots"));
        // The remaining better item shows its gain over the worn one, formatted to two decimals.
        Assert.Equal("+" + (better.OriValue - worse.OriValue).ToString("F") + "<sprite=6>", Text("s0/d"));
        Tap("GearObjUI@s0", "ClickMe");
        Tap("InfoGearUIControl@inforGear", "Equid");
        // Wearing better replaces worse: the flags swap and the stored image becomes 3.
        Assert.Equal((false, true, 3), (worse.isSelect, better.isSelect, PlayerPrefs.GetInt("indexweapon")));
        float damage = Hero.OriDamage;
        // Damage is at least the base 20 plus the item's value, and the stats label shows it
        // rounded to two decimals.
        Assert.True(damage >= 20 + better.OriValue);  // its bonus lines only add
        Assert.Equal(Math.Round(damage, 2).ToString(), Text("stats/atk"));
        Tap("GearObjUI@s1", "ClickMe");
        // Viewing the worse item now shows the same difference as a red loss.
        Assert.Contains("<color=red> (-" + (better.OriValue - worse.OriValue).ToString("F"), Text("inforGear/valueText"));
        Restart(); StartIn("Menu");
        Assert.Equal((3, true), (Hero.wp.indexImage, Weapons[0].isSelect));
        // After a restart the hero wears model 3 with the same damage, so the choice and the stats
        // are rebuilt from saved data.
        Assert.Equal(damage, Hero.OriDamage);
    }

    [Fact]
    public void AWornBodyIsTheHerosModelAtTheNextMenu()
    {
        Arrive();
        Add(7, 2);
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearUIControl", "OpenArmorPopUp");
        Tap("GearObjUI@s0", "ClickMe");
        Tap("InfoGearUIControl@inforGear", "Equid");
        Assert.Equal(7, PlayerPrefs.GetInt("indexbody"));
        Restart(); StartIn("Menu");
        // The worn body's image 7 is saved and names the hero model Player7 at the next menu.
        Assert.Equal("Player7", Hero.name);
    }

    [Fact]
    public void PuttingOnOrTakingOffGearChangesTheMenuHeroAtOnce()
    {
        Arrive();
        Add(3, 0); Add(7, 2);
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearObjUI@s0", "ClickMe");
        Tap("InfoGearUIControl@inforGear", "Equid");
        Assert.Equal("weapon3", Worn(Hero.Sword));
        Tap("GearUIControl", "AutoEquid");
        // AutoEquid puts on the body, changing the hero model while the sword keeps weapon3.
        Assert.Equal(("Player7", "weapon3"), (Hero.name, Worn(Hero.Sword)));
        Tap("GearUIControl", "ShowWeapon");
        Tap("InfoGearUIControl@inforInChar", "Remove");
        // Taking the weapon off shows the weapon100 model in the hand at once.
        Assert.Equal("weapon100", Worn(Hero.Sword));
    }

    [Fact]
    public void WingsCanBeWornFromLevel15()
    {
        Arrive(prefs: () => PlayerPrefs.SetInt("levelnv", 14));
        var wing = Add(0, 4);
        Tap("MenuControl", "CustomerBt", "true");
        Tap("GearObjUI@s0", "ClickMe");
        Tap("InfoGearUIControl@inforGear", "Equid");
        // At level 14 the wing is refused: it stays unselected and no wing index is saved (100 is
        // the default read here).
        Assert.Equal((false, 100), (wing.isSelect, PlayerPrefs.GetInt("indexwing", 100)));
        Assert.Contains("15", Text("notiEndless/t"));
        PlayerPrefs.SetInt("levelnv", 15);
        // The same tap succeeds once levelnv is raised to 15, so the level is read at the time of
        // the tap.
        Tap("InfoGearUIControl@inforGear", "Equid");
        Assert.Equal((true, 0), (wing.isSelect, PlayerPrefs.GetInt("indexwing")));
    }

    [Fact]
    public void AnEquippedItemCanBeViewedAndTakenOffAndAnEmptySlotGivesANotice()
    {
        Arrive();
        var g = Add(5, 1);
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearUIControl", "ShowHelmet");
        // With no helmet worn, ShowHelmet gives the notice instead of an item view.
        Assert.Equal("物品可以通过打怪掉落也可以在商城进行购买", Text("notiEndless/t"));
        Tap("GearUIControl", "AutoEquid");
        Tap("GearUIControl", "ShowHelmet");
        Assert.Equal("闪耀面具", Text("inforInChar/NameGearText"));
        Tap("InfoGearUIControl@inforInChar", "Remove");
        // Removing the helmet clears its flag, stores 100 as the helmet index and clears the
        // hero's helmet.
        Assert.Equal((false, 100, (GearBase)null), (g.isSelect, PlayerPrefs.GetInt("indexhelmet"), Hero.hm));
        Assert.False(Active("inforInChar"));
    }

    [Fact]
    public void UpgradingAnItemTakesGoldUpToPlus20()
    {
        Arrive(prefs: () => PlayerPrefs.SetFloat("gold", 1e6f));
        // With image 2 at level 0 the formula's base is 2 x 3 + 1 = 7.
        var g = Add(2, 0);  // Rare, price 4 x 4 x ((2 x 3 + 1 + level)^3.3 + 5) / 5
        // The level-20 item is worth more, so it lists at s0 and the image-2 weapon at s1.
        var top = Add(0, 0, 0, 20);  // worth more: first
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearObjUI@s1", "ClickMe");
        Tap("InfoGearUIControl@inforGear", "Upgrade");
        Assert.Equal(1e6f - Mathf.Round(4f * 4 * ((Mathf.Pow(7, 3.3f) + 5) / 5)), Gold);
        // One upgrade raises the level to 1 and adds exactly one step of speedUpgrade.
        Assert.Equal((1, g.speedUpgrade), (g.levelGear, g.valueUpgrade));
        Assert.Equal("+1", Text("s1/lv/t"));
        var gold = Gold;
        Tap("GearObjUI@s0", "ClickMe");
        Tap("InfoGearUIControl@inforGear", "Upgrade");
        // Upgrading the item already at +20 leaves its level and the gold unchanged.
        Assert.Equal((20, gold), (top.levelGear, Gold));
        Assert.Equal("(满)", Text("inforGear/priceUpgradeText"));
        Restart(); StartIn("Menu");
        // After a restart the upgraded weapon, still second in the list, keeps its level and added
        // value.
        Assert.Equal((1, g.speedUpgrade), (Weapons[1].levelGear, Weapons[1].valueUpgrade));
    }

    /// <summary>
    /// Cases: 13 gold buys exactly one level; 12 is short and opens the prompt; at +20 nothing
    /// happens.
    /// </summary>
    [Theory]
    [InlineData(0, 13f, 1, 0f, false)]     // a Rare ring of image 0: 2.8 x 4 x ((1 + 0)^3.3 + 5) / 5 = 13 gold
    [InlineData(0, 12f, 0, 12f, true)]     // too little gold: the prompt
    [InlineData(20, 1e6f, 20, 1e6f, false)] // +20 is the last: nothing
    public void AnEquippedItemIsUpgradedFromItsView(int level, float gold, int levelAfter, float goldAfter, bool prompt)
    {
        Arrive(prefs: () => PlayerPrefs.SetFloat("gold", gold));
        // A ring of image 0 at the given level, worn by AutoEquid and upgraded from the worn-item
        // view.
        var g = Add(0, 3, 0, level);
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearUIControl", "AutoEquid");
        Tap("GearUIControl", "ShowRing");
        Tap("InfoGearUIControl@inforInChar", "UpgradeInchar");
        Assert.Equal((levelAfter, goldAfter, prompt), (g.levelGear, Gold, PromptOpen));
    }

    [Fact]
    public void ALockedItemIsKeptWhenSoldAloneOrWithTheRest()
    {
        Arrive();
        Add(0, 3); Add(4, 3); Add(9, 3); Add(13, 3);
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearUIControl", "OpenRingopUp");
        Tap("GearObjUI@s0", "ClickMe");
        Tap("InfoGearUIControl@inforGear", "Equid");
        Tap("GearObjUI@s3", "ClickMe");
        // LockG locks the chosen ring; the restart below shows the lock is saved.
        Tap("InfoGearUIControl@inforGear", "LockG");
        Restart(); StartIn("Menu");
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearUIControl", "OpenRingopUp");
        Tap("GearObjUI@s3", "ClickMe");
        Tap("InfoGearUIControl@inforGear", "Sell");
        // Selling the locked ring alone does nothing: no gems come in and four rings remain.
        Assert.Equal((0f, 4), (Gem, Rings.Count));
        Tap("GearObjUI@s2", "ClickMe");
        Tap("InfoGearUIControl@inforGear", "Sell");  // image 4: 4 / 4 + 1 gems
        Assert.Equal((2f, 3), (Gem, Rings.Count));
        Add(6, 3); Add(8, 3);
        // SellAll sells the three unworn, unlocked rings for 3 + 3 + 2 gems, bringing the total
        // from 2 to 10.
        Tap("GearUIControl", "SellAll");              // images 9, 8, 6: 3 + 3 + 2 gems
        Assert.Equal(10, Gem);
        Assert.Equal(new[] { 13, 0 }, Rings.Select(b => b.indexImage));
        Restart(); StartIn("Menu");
        // After a restart, the gems, the worn ring and the lock are all kept.
        Assert.Equal((10f, true, true), (Gem, Rings[0].isSelect, Rings[1].isLock));
    }

    [Fact]
    public void AutoEquipWearsTheBestOfEachTypeAndWingsFromLevel15()
    {
        Arrive(prefs: () => PlayerPrefs.SetInt("levelnv", 14));
        Add(1, 0); var w = Add(6, 0); Add(4, 3); var ring = Add(7, 3); var wing = Add(2, 4);
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearUIControl", "AutoEquid");
        // The best weapon and the best ring are worn, but the wing is refused at level 14.
        Assert.Equal((true, true, false), (w.isSelect, ring.isSelect, wing.isSelect));
        Assert.Equal((6, 100), (PlayerPrefs.GetInt("indexweapon"), PlayerPrefs.GetInt("indexwing", 100)));
        PlayerPrefs.SetInt("levelnv", 15);
        Tap("GearUIControl", "AutoEquid");
        // Raised to 15, a second AutoEquid also wears wing image 2.
        Assert.Equal(2, PlayerPrefs.GetInt("indexwing"));
    }

    [Fact]
    public void AutoEquipWithAWingBelowLevel15StillRefreshesTheListAndStats()
    {
        Arrive(prefs: () => PlayerPrefs.SetInt("levelnv", 6));
        Add(2, 4); Add(7, 2);
        Tap("MenuControl", "InventoryBt", "true");
        Tap("GearUIControl", "OpenArmorPopUp");
        Tap("GearUIControl", "AutoEquid");
        // The refused wing must not stop AutoEquid from wearing the body, so the armor tab is
        // empty and the armor stat matches the hero's shield.
        Assert.Equal("库存: <color=green>0/15 </color>", Text("slots"));
        Assert.Equal(Math.Round(Hero.shield, 2).ToString(), Text("stats/amor"));
    }

    [Fact]
    public void DraggingTurnsTheHeroPreview()
    {
        Arrive();
        Input.mousePosition = new Vector3(100, 500, 0);
        Tap("MenuControl", "OnDragM");
        Input.mousePosition = new Vector3(130, 500, 0);
        Engine.Frames(1);
        // A 30-pixel drag to the right turns the hero to 330 degrees, i.e. -30; adding 360 and
        // taking the remainder puts the angle in 0..360.
        Assert.Equal(330, (Hero.transform.eulerAngles.y + 360) % 360, 3);
        Tap("MenuControl", "OutDragM");
        Input.mousePosition = new Vector3(400, 500, 0);
        Engine.Frames(1);
        // After OutDragM, moving the mouse further no longer turns the hero.
        Assert.Equal(330, (Hero.transform.eulerAngles.y + 360) % 360, 3);
    }
}

public class GearRuleTests : ProgressionPlay
{
    /// <summary>
    /// Rolls 0, 76 and 96 give rates 76, 20 and 4 and the low, middle and high thirds of each table
    /// range.
    /// </summary>
    [Theory]
    [InlineData(0, 76, 0)]
    [InlineData(76, 20, 1)]
    [InlineData(96, 4, 2)]
    public void TheRarityRollSetsTheBandOfTheValueFromTheTable(int roll, float rate, int band)
    {
        Arrive();
        var table = CreateGearControl.Instance.value;
        foreach (var (type, entries) in new[] { (0, table.weapon), (1, table.helmet), (2, table.body), (3, table.ring), (4, table.wing) })
            for (int img = 0; img < entries.Length; img++)
            {
                var g = CreateGearControl.Instance.CreateGear(img, type, roll);
                var e = entries[img];
                // Each band is a third of the default range, e.g. for a range of 10..40 the third
                // is 10 and band 1 allows 20..30, plus or minus 0.01.
                float lo = e.DefaultValue[0], third = (e.DefaultValue[1] - lo) / 3;
                Assert.Equal((rate, img, type), (g.TypeRate, g.indexImage, g.TypeGear));
                Assert.InRange(g.OriValue, lo + band * third - 0.01f, lo + (band + 1) * third + 0.01f);
                Assert.InRange(g.indexProperties.Count, 1, 3);
                for (int i = 0; i < g.indexProperties.Count; i++)
                {
                    var lim = e.value[g.indexProperties[i]].LimitValue;
                    // Each extra property's value must fall in the same band of its own LimitValue
                    // range.
                    Assert.InRange(g.valueProperties[i], lim[0] + band * (lim[1] - lim[0]) / 3 - 0.01f, lim[0] + (band + 1) * (lim[1] - lim[0]) / 3 + 0.01f);
                }
            }
        Assert.Equal((14, 14, 14, 14, 3), (table.weapon.Length, table.helmet.Length, table.body.Length, table.ring.Length, table.wing.Length));
        Assert.Equal((11, 5, 5, 9, 9), (table.weapon[0].value.Count, table.helmet[0].value.Count, table.body[0].value.Count, table.ring[0].value.Count, table.wing[0].value.Count));
    }

    [Fact]
    public void BattleGearComesFromTheImagesOfItsModeAndMap()
    {
        Arrive();
        var c = CreateGearControl.Instance;
        // Creation is random, so forty rounds test that hard mode at 25 only ever picks images 5
        // to 8.
        for (int i = 0; i < 40; i++)
            foreach (var g in new[] { c.CreateNewWeapon("hard", 25), c.CreateNewHelmet("hard", 25), c.CreateNewBody("hard", 25), c.CreateNewRing("hard", 25) })
                Assert.InRange(g.indexImage, 5, 8);
    }

    [Fact]
    public void TheInventoryTakesDropsAtTheirLevelKeepsTheBestFirstAndCountsFifteen()
    {
        Arrive();
        // A null drop must be ignored without an exception, which Dispose checks through
        // ExceptionCount.
        AddGearControl.AddGear(null);
        var drop = Add(0, 0, 0, 3);
        // A drop at level 3 already holds three steps of its upgrade value.
        Assert.Equal(3 * drop.speedUpgrade, drop.valueUpgrade);
        for (int i = 0; i < 13; i++) Add(i % 14, 0);
        Assert.False(AddGearControl.CheckCount(0));
        Add(13, 0);
        // Thirteen more make 14 weapons, not yet full; the fifteenth fills the tab.
        Assert.True(AddGearControl.CheckCount(0));
        // The list must stay in descending order of value plus upgrade, whatever order the items
        // came in.
        Assert.Equal(Weapons.Select(g => g.OriValue + g.valueUpgrade).OrderByDescending(v => v), Weapons.Select(g => g.OriValue + g.valueUpgrade));
        // Adding gear sets the new-gear flag the menu dot reads.
        Assert.Equal(1, PlayerPrefs.GetInt("newgear"));
    }
}
