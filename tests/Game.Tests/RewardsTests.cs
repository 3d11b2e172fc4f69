// Rewards, VIP, profile, settings and the back key (issue 5), played on the menu's content.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the menu through the Play helpers (Arrive, Tap, Find, Restart) and reads outcomes back
/// from PlayerPrefs, on-screen text and the captured debug log. Several tests play a second day by
/// editing stored prefs and then calling Restart followed by Arrive, so the stored values carry
/// across the reload.
/// </summary>
public class RewardsTests : Play
{
    /// <summary>
    /// Collects every line sent to Debug.Sink. Tests use it to check side effects that leave no
    /// trace in the UI, such as OpenURL, share or exit calls. xUnit builds a new instance for each
    /// test, so each test starts with an empty log.
    /// </summary>
    readonly List<string> log = new List<string>();

    /// <summary>
    /// The sink is hooked in the constructor so that it is in place before any test body runs.
    /// </summary>
    public RewardsTests() { Debug.Sink = log.Add; }

    static MenuControl M => MenuControl.Instance;
    /// <summary>
    /// Shifts local time by whole days and formats it with the default ToString. Day(0) is a stamp
    /// for today and Day(-1) one for yesterday, in the form the tests store in date prefs such as
    /// timedailybonus.
    /// </summary>
    static string Day(int days) => DateTime.Now.AddDays(days).ToString();

    /// <summary>
    /// Joins the texts under the component's object with "|" in the order Engine.Texts returns
    /// them. A gold popup therefore reads "金币|5000", and every expected string depends on that
    /// order.
    /// </summary>
    static string Shown(Component c) => string.Join("|", Engine.Texts(c.gameObject).Select(t => t.text));
    static string Popup() => Shown(M.rewaredObj.transform);
    /// <summary>
    /// Refusals such as an already-claimed reward are checked here, on notiEndless's text, rather
    /// than on the popup.
    /// </summary>
    static string Notice() => M.notiEndless.t.text;
    /// <summary>
    /// The one-frame wait lets the panel opened by the button become active before the next Find or
    /// Tap looks for it.
    /// </summary>
    static void Open(string button) { Tap("MenuControl", button); Engine.Frames(1); }
    /// <summary>
    /// Escape acts as the back key; the frame lets the menu's key handling run before the test
    /// asserts.
    /// </summary>
    static void Key() { Input.PressKey(KeyCode.Escape); Engine.Frames(1); }
    /// <summary>
    /// Gives the x2 ad flow sixty seconds of engine time before the next step.
    /// </summary>
    static void WatchAd() => Engine.Wait(60);
    /// <summary>
    /// Calendar days are 1-based and the items array is 0-based, so Tile(1) is items[0].
    /// </summary>
    static ItemDailyBonusControl Tile(int day) => M.Dailybonus.items[day - 1];
    /// <summary>
    /// Transform.Find returns null when the named child is absent, so a missing label fails the
    /// test with an exception rather than a false comparison.
    /// </summary>
    static string Label(Transform parent, string name) => parent.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    /// <summary>
    /// saveGameUI is reached by name as a sibling of Black under the same parent.
    /// </summary>
    static SaveGaemUIControl SaveUI() => M.Black.transform.parent.Find("saveGameUI").GetComponent<SaveGaemUIControl>();

    // ---------------------------------------------------------------- J51, J52 daily bonus (J54 with it)

    [Fact]
    public void DailyBonusOpensWhileTodayIsUnclaimedAndTodaysTileGrantsOnce()
    {
        // Arriving with no seeded prefs is a first visit: no day has been claimed, so the
        // daily-bonus red dot is expected on.
        Arrive();
        Assert.True(Find<DailyBonusButton>().redDot.activeSelf);
        // The promotion panel is forced open; closing it is expected to leave the daily bonus
        // panel showing.
        M.moreGameGalaxy.SetActive(true);
        Engine.Frames(1);
        Tap("rategalaxy", "Close");
        Assert.True(M.Dailybonus.gameObject.activeSelf);
        Assert.Equal("第 1天", Tile(1).TimeText.text);
        Tap("ItemDailyBonusControl@day1", "CollectedItem");
        Assert.Equal(5000f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("金币|5000", Popup());
        Assert.True(Tile(1).CollectItem.activeSelf);
        Assert.False(Find<DailyBonusButton>().redDot.activeSelf);
        // Repeating day 1 and trying x2 on day 2 must both be refused: gold stays at 5000 and the
        // notice appears.
        Tap("ItemDailyBonusControl@day1", "CollectedItem");
        Tap("ItemDailyBonusControl@day2", "CollectRewarded");
        Assert.Equal(5000f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("请在第二天再来领取", Notice());

        // After two back presses the panel is closed. callDailyBonus must not reopen it once today
        // is claimed, while ActiveDailyBonus opens it anyway.
        Key(); Key();
        Assert.False(M.Dailybonus.gameObject.activeSelf);
        Tap("MenuControl", "callDailyBonus");
        Assert.False(M.Dailybonus.gameObject.activeSelf);
        Tap("MenuControl", "ActiveDailyBonus");
        Assert.True(M.Dailybonus.gameObject.activeSelf);
    }

    [Fact]
    public void TodaysTileMovesOnADayPerCalendarDayAndTheCalendarStartsOverAfterTheLast()
    {
        // Last claim three days ago at index 2, with day 2 collected. Three calendar days later
        // the index is 2 + 3 = 5. Day 2 shows the collected sprite collectedSpr[1], while the
        // skipped day 3 keeps collectedSpr[0].
        Arrive(prefs: () => { PlayerPrefs.SetString("timedailybonus", Day(-3)); PlayerPrefs.SetInt("indextime", 2); PlayerPrefs.SetInt("CollectDay2", 1); });
        Tap("MenuControl", "callDailyBonus");
        Assert.Equal(5, DailyBonusControl.Instance.indextime);
        Assert.Same(Tile(2).collectedSpr[1], Tile(2).collectedImg.sprite);
        Assert.Same(Tile(3).collectedSpr[0], Tile(3).collectedImg.sprite);
        Assert.False(Tile(5).CollectItem.activeSelf);
        // Tapping the skipped day 3 grants nothing, and CollectDay3 stays 0. Today's day 5 adds 3
        // defense boosts.
        Tap("ItemDailyBonusControl@day3", "CollectedItem");
        Tap("ItemDailyBonusControl@day5", "CollectedItem");
        Assert.Equal(3, PlayerPrefs.GetInt("powerupDefense"));
        Assert.Equal(0, PlayerPrefs.GetInt("CollectDay3"));

        // A stamp from yesterday moves index 20 one day on; the result is expected to wrap to 1
        // and clear the earlier CollectDay keys.
        PlayerPrefs.SetString("timedailybonus", Day(-1));
        PlayerPrefs.SetInt("indextime", 20);
        Restart();
        Arrive();
        Assert.True(Find<DailyBonusButton>().redDot.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("indextime"));
        Assert.False(PlayerPrefs.HasKey("CollectDay5") || PlayerPrefs.HasKey("CollectDay2"));
    }

    /// <summary>
    /// Each row taps x2 twice with an ad wait after each tap. Only the first tap pays double: the
    /// daily bonus day 1 goes from 5000 to 10000 gold, and the seven-day day 1 from 50000 to
    /// 100000. The second tap gets the notice.
    /// </summary>
    [Theory]
    [InlineData("ActiveDailyBonus", "ItemDailyBonusControl@day1", "CollectRewarded", 10000f, "CollectDay1")]
    [InlineData("ShowLogin7days", "Login7DaysControl", "x2Reward", 100000f, "get7day")]
    public void AWatchedAdDoublesTodaysRewardOnce(string open, string target, string x2, float gold, string taken)
    {
        Arrive();
        Open(open);
        for (int i = 0; i < 2; i++) { Tap(target, x2); WatchAd(); }
        Assert.Equal(gold, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(1, PlayerPrefs.GetInt(taken));
        Assert.Equal("请在第二天再来领取", Notice());
    }

    [Fact]
    public void TheAttackBoostTileShowsTheAttackBoostInThePopup()
    {
        // A stamp from today leaves the index unchanged, so day 10 is today's tile.
        Arrive(prefs: () => { PlayerPrefs.SetString("timedailybonus", Day(0)); PlayerPrefs.SetInt("indextime", 10); });
        Tap("MenuControl", "ActiveDailyBonus");
        Tap("ItemDailyBonusControl@day10", "CollectedItem");
        // Day 10 grants 5 attack boosts and 10000 gold; the popup's second slot must show
        // spriteItem[3].
        Assert.Equal(5, PlayerPrefs.GetInt("powerupAttack"));
        Assert.Equal(10000f, PlayerPrefs.GetFloat("gold"));
        Assert.Same(M.spriteItem[3], M.itemShop[1].img.sprite);
    }

    [Fact]
    public void ADayTileShowsItsGearAfterASingleItemPopup()
    {
        // Buying a gold pack first makes the popup show a single item. The day 12 popup after it
        // must still list both its gems and one gear item.
        Arrive(prefs: () => { PlayerPrefs.SetString("timedailybonus", Day(0)); PlayerPrefs.SetInt("indextime", 12); PlayerPrefs.SetFloat("gem", 90); });
        Open("storeBt");
        Tap("StoreControl", "OpenPanel", "5");
        Tap("GoldPackInShop@gold2", "BuyThis");
        Tap("MenuControl", "CloseAllPanel");
        Tap("MenuControl", "ActiveDailyBonus");
        Tap("ItemDailyBonusControl@day12", "CollectedItem");
        Assert.Equal("宝石|150|恶魔长袍|1", Popup());
    }

    // ---------------------------------------------------------------- J53, J54 seven-day login

    [Fact]
    public void SevenDayRewardsComeOneADayInOrder()
    {
        Arrive();
        Open("ShowLogin7days");
        // The collected markers and the objXoay highlight share one parent.
        Assert.Same(Find<Login7DaysControl>().objCollect[0].transform.parent, Find<Login7DaysControl>().objXoay.parent);
        // Day 1 grants 50000 gold, which the popup abbreviates to 50.0K.
        Tap("Login7DaysControl", "GetDays1");
        Assert.Equal(50000f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("金币|50.0K", Popup());
        // Claiming day 1 again and skipping ahead to day 2 on the same day are both refused, so
        // count7day stays 1.
        Tap("Login7DaysControl", "GetDays1");
        Tap("Login7DaysControl", "GetDays2");
        Assert.Equal("请在第二天再来领取", Notice());
        Assert.Equal(1, PlayerPrefs.GetInt("count7day"));
        Tap("Login7DaysControl", "Close");

        // This stamp uses UtcNow, unlike Day, which uses local time. From yesterday with count 2,
        // tapping day 4 is refused and day 3 grants 200 gems. The count becomes 3, and
        // objCollect[2] (0-based) marks day 3.
        PlayerPrefs.SetString("timelogin7days", DateTime.UtcNow.AddDays(-1).ToString());
        PlayerPrefs.SetInt("count7day", 2);
        Restart();
        Arrive();
        Open("ShowLogin7days");
        Tap("Login7DaysControl", "GetDays4");
        Tap("Login7DaysControl", "GetDays3");
        Assert.Equal(200f, PlayerPrefs.GetFloat("gem"));
        Assert.Equal(3, PlayerPrefs.GetInt("count7day"));
        Assert.True(Find<Login7DaysControl>().objCollect[2].activeSelf);
    }

    [Fact]
    public void TheSeventhDayShowsAllFourItemsAfterASingleReward()
    {
        // The daily bonus claim and its Collect fill and dismiss the popup first; day 7 must then
        // show every itemShop slot.
        Arrive(prefs: () => { PlayerPrefs.SetInt("count7day", 6); PlayerPrefs.SetString("timelogin7days", DateTime.UtcNow.ToString()); });
        Tap("MenuControl", "ActiveDailyBonus");
        Tap("ItemDailyBonusControl@day1", "CollectedItem");
        Tap("MenuControl", "Collect");
        Open("ShowLogin7days");
        Tap("Login7DaysControl", "GetDays7");
        Assert.All(M.itemShop, s => Assert.True(s.gameObject.activeSelf));
    }

    // ---------------------------------------------------------------- J55 wheel

    static readonly string[] SpinKeys = { "gem", "stamina", "powerupAttack", "powerupDefense", "powerupHealths", "autoplay" };
    /// <summary>
    /// The first two keys are read as floats and the rest as ints; id 0 is gem and id 5 is
    /// autoplay.
    /// </summary>
    static float Goods(int id) => id < 2 ? PlayerPrefs.GetFloat(SpinKeys[id]) : PlayerPrefs.GetInt(SpinKeys[id]);

    /// <summary>Spins and returns the slot the wheel landed on, told by the popup's count.</summary>
    static itemSpin Spin()
    {
        // Snapshots all six balances so the granted amount can be measured as a difference.
        var before = Enumerable.Range(0, 6).Select(Goods).ToArray();
        Tap("MenuControl", "OnspinBt");
        Assert.True(M.spin.gameObject.activeSelf);
        // 3.5 seconds lets the wheel stop and the popup appear.
        Engine.Wait(3.5f);
        // Single needs exactly one slot whose "|count" ends the popup text; "|15" does not end
        // with "|5", so the counts only have to differ as whole numbers.
        var slot = M.spin.items.Single(s => Popup().EndsWith("|" + s.count));
        Assert.Equal(before[slot.idItem] + slot.count, Goods(slot.idItem));
        return slot;
    }

    [Fact]
    public void TheWheelSpinsFreeOnceADayAndGrantsTheSlotItStopsOn()
    {
        Arrive();
        Spin();
        // After the free spin, a second spin the same day must show no popup, give the notice and
        // leave gems unchanged.
        Tap("MenuControl", "Collect");
        var gems = PlayerPrefs.GetFloat("gem");
        Tap("MenuControl", "OnspinBt");
        Engine.Wait(3.5f);
        Assert.False(M.rewaredObj.activeSelf);
        Assert.Equal("请在第二天再来领取", Notice());
        Assert.Equal(gems, PlayerPrefs.GetFloat("gem"));
        Key();
        Assert.False(M.spin.gameObject.activeSelf);

        // With yesterday's stamp the spin is allowed again. Closing all panels mid-spin must keep
        // the popup from showing afterwards, and a later full spin still works.
        PlayerPrefs.SetString("timespin", Day(-1));
        Tap("MenuControl", "OnspinBt");
        Engine.Wait(1);
        Tap("MenuControl", "CloseAllPanel");
        Engine.Wait(3);
        Assert.False(M.rewaredObj.activeSelf);
        Spin();
    }

    // ---------------------------------------------------------------- J57 VIP (B3 with it)

    [Fact]
    public void AVipTakesItsTiersDailyGemsOnceADay()
    {
        // VIP tier 2 with an expiry ten days ahead is stored before Arrive, so the red dot and the
        // tier-2 icon show on arrival.
        PlayerPrefs.SetInt("currentvip", 2);
        PlayerPrefs.SetString("timeendvip", DateTime.Now.AddDays(10).ToString());
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", 5));
        Assert.True(Find<VipButton>().redDot.activeSelf);
        Assert.Equal("Icon_vip2(Clone)", M.infogroud.trsImg.GetChild(0).name);
        M.vipUI.Init();
        // vip is 0-based, so vip[1] is tier 2, whose collect label offers 40 gems; Init also
        // clears the red dot.
        var tier = M.vipUI.vip[1];
        Assert.False(Find<VipButton>().redDot.activeSelf);
        Assert.Equal("<size=25>Collect</size>\n40<sprite=1>", tier.TextPrice.text);
        Assert.Equal("<size=25>Purchase</size>\n4.99$ <size=20>/month</size>", M.vipUI.vip[0].TextPrice.text);
        var end = DateTime.Now.AddDays(10);
        Assert.Same(tier.transform, M.vipUI.img.transform.parent);
        // The expiry is written as day/month/year without zero padding.
        Assert.Equal("Purchase\nExpired " + end.Day + "/" + end.Month + "/" + end.Year, M.vipUI.img.t.text);
        // The first tap adds 40 gems (5 to 45); the second is refused, and the label switches to
        // Collected.
        Tap("ItemVipUi@vip2", "Clickme");
        Tap("ItemVipUi@vip2", "Clickme");
        Assert.Equal(45f, PlayerPrefs.GetFloat("gem"));
        Assert.Equal("宝石|40", Popup());
        Assert.Equal("Collected", tier.TextPrice.text);

        // With yesterday's stamp the red dot returns and one claim is allowed; from a stored 50001
        // gems the balance is expected to end at 1040.
        PlayerPrefs.SetString("getvipdaily", Day(-1));
        PlayerPrefs.SetFloat("gem", 50001);
        Restart();
        Arrive();
        Assert.True(Find<VipButton>().redDot.activeSelf);
        M.vipUI.Init();
        Tap("ItemVipUi@vip2", "Clickme");
        Assert.Equal(1040f, PlayerPrefs.GetFloat("gem"));
    }

    // ---------------------------------------------------------------- J58 cross-promotion

    [Fact]
    public void ThePromotionRewardsEachAppOnceAndGoesWhenBothAreRewarded()
    {
        // Today's daily bonus is seeded as claimed, so no daily bonus panel opens over the
        // promotion.
        Arrive(prefs: () => { PlayerPrefs.SetString("timedailybonus", Day(0)); PlayerPrefs.SetInt("indextime", 1); PlayerPrefs.SetInt("CollectDay1", 1); });
        M.moreGameGalaxy.SetActive(true);
        Engine.Frames(1);
        var promo = Find<rategalaxy>();
        Assert.True(promo.bt[1].activeSelf && !promo.bt[0].activeSelf);
        Tap("rategalaxy", "Next");
        Assert.True(promo.bt[0].activeSelf && !promo.bt[1].activeSelf);
        Tap("rategalaxy", "Rate");
        Assert.Contains(log, l => l.StartsWith("[Application] OpenURL market://"));
        Tap("rategalaxy", "Close");
        Assert.False(M.moreGameGalaxy.activeSelf);

        // Rewarding app 0 grants 200000 gold and 30 gems; the menu icon stays while the other app
        // is unrewarded.
        M.rewaredGalaxy.Init(0);
        Tap("RewardedGalaxy", "Collect");
        Assert.Equal(200000f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal(30f, PlayerPrefs.GetFloat("gem"));
        Assert.Equal("金币|200.0K|宝石|30", Popup());
        Assert.NotNull(M.iconGalaxy);
        M.rewaredGalaxy.Init(1);
        Tap("RewardedGalaxy", "Collect");
        // The frame lets Unity destroy the promotion objects, after which Unity's overloaded ==
        // reports them as null. The product of the two flags is 1 only if both are 1.
        Engine.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("rateidletap") * PlayerPrefs.GetInt("rategalaxy"));
        Assert.True(M.iconGalaxy == null && M.moreGameGalaxy == null && M.rewaredGalaxy == null);
    }

    [Fact]
    public void AnInstalledPromotedAppIsRewardedOnceFromTheMenuEntrysPanels()
    {
        // Listing the promoted package in installed.txt makes the engine report that app as
        // installed, so its reward panel opens after the promotion closes.
        File.WriteAllText(Path.Combine(Data, "installed.txt"), "com.idle.tap.tap.heroes.stickman\n");
        Arrive(prefs: () => PlayerPrefs.SetInt("tur", 2));
        Tap("HotPackMenuControl", "Disable");
        Engine.Frames(1);
        Tap("rategalaxy", "Close");
        Assert.True(M.rewaredGalaxy.gameObject.activeSelf);
        Tap("RewardedGalaxy", "Collect");
        Assert.Equal(200000f, PlayerPrefs.GetFloat("gold"));

        // After a restart the same installed app must not be rewarded again.
        Restart();
        Arrive();
        Tap("HotPackMenuControl", "Disable");
        Engine.Frames(1);
        Tap("rategalaxy", "Close");
        Assert.False(M.rewaredGalaxy.gameObject.activeSelf);
    }

    // ---------------------------------------------------------------- J59 rate prompt

    [Fact]
    public void TheRatePromptRatesOrTakesFeedback()
    {
        // Ten unlocked normal levels make the rate prompt show on arrival, with gobj[0] as the
        // first page and feedBack switching to gobj[1].
        Arrive(prefs: () => PlayerPrefs.SetInt("unlocklevelnormal", 10));
        var rate = Find<RateControl>();
        Assert.True(rate.gobj[0].activeSelf && !rate.gobj[1].activeSelf);
        Tap("RateControl", "feedBack");
        Assert.True(rate.gobj[1].activeSelf && !rate.gobj[0].activeSelf);
        Tap("RateControl", "SendFeedBack");
        Assert.False(M.ratenow.activeSelf);
        Assert.Equal("感谢您的反馈", Notice());
        Tap("MenuControl", "Rate");
        Tap("RateControl", "rate");
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        // countrate is reset and the game restarted; because rate is already 1, the prompt stays
        // hidden.
        PlayerPrefs.SetInt("countrate", 0);
        Restart();
        Arrive();
        Assert.False(M.ratenow.activeSelf);
    }

    // ---------------------------------------------------------------- J60-J62 profile

    [Fact]
    public void TheProfileShowsThePlayersRecord()
    {
        // timeplayed 3725 seconds is 1 h, 2 min and 5 s, shown as "1 : 02 : 05".
        Arrive(prefs: () =>
        {
            PlayerPrefs.SetInt("levelnv", 3); PlayerPrefs.SetFloat("exp", 100); PlayerPrefs.SetFloat("MaxCritDamage", 1234);
            PlayerPrefs.SetInt("unlocklevelnormal", 45); PlayerPrefs.SetFloat("timeplayed", 3725); PlayerPrefs.SetFloat("enemykilled", 99);
        });
        Open("infoBt");
        var p = M.profil;
        Assert.Equal(new[] { "3", "Dark Legend", "1234", "50.00%", "1 : 02 : 05", "99" },
            new[] { p.LEVEL, p.NAME, p.CRITDAM, p.GAMECOM, p.TIMEPLAY, p.ENEMYKILL }.Select(t => t.text));
        Assert.Equal(PlayerControl.Instance.hp.ToString(), p.HP.text);
        Tap("infoGroundControl", "ClickMe");
        Tap("infoGroundControl", "ChangeText");
        Assert.Equal("infoOpen", M.infogroud.animator.currentState);
        // The panel's HP uses the "F" format, which gives two decimals, while the profile's HP
        // uses the plain ToString.
        Assert.Equal(PlayerControl.Instance.hp.ToString("F"), M.infogroud.hp.text);
        Assert.Equal("Lv 3|Dark Legend", M.infogroud.lvText.text + "|" + M.infogroud.nameText.text);
    }

    [Fact]
    public void ANewNameCosts30Gems()
    {
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", 50));
        Open("infoBt");
        Tap("ProfileControl", "ChangeName");
        Engine.Frames(1);
        var change = Find<NameTTSTControl>();
        // Oke before any change must cost nothing; after RandomName, Oke stores a name from
        // nameString and charges 30 gems (50 to 20).
        Assert.False(change.change);
        Tap("NameTTSTControl", "Oke");
        Assert.Equal(50f, PlayerPrefs.GetFloat("gem"));
        Tap("NameTTSTControl", "RandomName");
        Tap("NameTTSTControl", "Oke");
        Assert.Contains(PlayerPrefs.GetString("name"), change.nameString);
        Assert.Equal(PlayerPrefs.GetString("name"), M.profil.NAME.text);
        Assert.Equal(20f, PlayerPrefs.GetFloat("gem"));
        Assert.False(change.gameObject.activeSelf);
    }

    [Fact]
    public void TooFewGemsForANameOpenTheOutOfGemsPrompt()
    {
        // 29 gems is one short of the 30 a new name costs.
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", 29));
        Open("infoBt");
        Tap("ProfileControl", "ChangeName");
        Engine.Frames(1);
        Assert.Null(Find<NameTTSTControl>());
        Assert.True(M.outOff.gameObject.activeSelf);
    }

    [Fact]
    public void ShareGoesToFacebook()
    {
        Arrive();
        Open("infoBt");
        // Clearing the log first means the assertion only sees entries from the Share tap.
        log.Clear();
        Tap("ProfileControl", "Share");
        Assert.Contains(log, l => l.Contains("share", StringComparison.OrdinalIgnoreCase));
    }

    // ---------------------------------------------------------------- J63 settings, J64 cloud save

    [Fact]
    public void SettingsAreSavedAndShownAgain()
    {
        Arrive();
        Open("settingBt");
        var s = M.settingMenu;
        Assert.Equal(1f, s.Music.value);
        Assert.True(s.Efff.isOn && s.Vibra.isOn);
        // Engine.Set changes the named control, and the tap runs the handler that stores the new
        // value.
        Engine.Set("Music", "0.3"); Tap("SettingMenu", "OnChangeMusic");
        Engine.Set("Fx", "0.6"); Tap("SettingMenu", "OnChangeFX");
        Engine.Set("Efff", "false"); Tap("SettingMenu", "ChangeEnableEff");
        Engine.Set("Vibra", "false"); Tap("SettingMenu", "ChangeEnableVibra");
        Key();
        Assert.False(s.gameObject.activeSelf);

        Restart();
        Arrive();
        Open("settingBt");
        s = M.settingMenu;
        Assert.Equal(new[] { 0.3f, 0.6f }, new[] { s.Music.value, s.Fx.value });
        Assert.False(s.Efff.isOn || s.Vibra.isOn);
        // enableEff reads 1 while the effects toggle shows off, so 1 is the stored value for
        // disabled.
        Assert.Equal(1, PlayerPrefs.GetInt("enableEff"));
    }

    [Fact]
    public void SettingsLogInAndOutOfFacebook()
    {
        Arrive();
        Open("settingBt");
        var s = M.settingMenu;
        // imgBt[0] is the logged-out button sprite and imgBt[1] the logged-in one. A second Login
        // followed by changeImg returns it to imgBt[0].
        Assert.Same(s.imgBt[0], s.bt.sprite);
        Tap("SettingMenu", "Login");
        Tap("MenuControl", "CloseAllPanel");
        Open("settingBt");
        Assert.Same(s.imgBt[1], s.bt.sprite);
        Tap("SettingMenu", "Login");
        Tap("SettingMenu", "changeImg");
        Assert.Same(s.imgBt[0], s.bt.sprite);
    }

    [Fact]
    public void CloudSaveKeepsThePlayerAndLoadWritesTheServersPlayerBack()
    {
        Arrive(prefs: () => { PlayerPrefs.SetString("name", "Frost Fang"); PlayerPrefs.SetFloat("gold", 12345); });
        var ui = SaveUI();
        var cur = new PlayerInfoSave { levelnv = 1, name = "Frost Fang", gem = 0, gold = 12345 };
        // Passing null for the server record with true is the save path: only the current player
        // is shown, with nu active and sev hidden. 12345 gold is shown as 12.3K.
        ui.Init(cur, null, true);
        Assert.Equal("Lv 1|Frost Fang|0|12.3K", string.Join("|", new[] { ui.levelCur, ui.nameCur, ui.gemCur, ui.goldCur }.Select(t => t.text)));
        Assert.True(ui.nu.activeSelf && !ui.sev.activeSelf);
        Tap("SaveGaemUIControl", "Oke");
        Engine.Frames(1);
        // After Oke the UI destroys itself, and a data file other than playerprefs.json holds the
        // player's name.
        Assert.True(ui == null);
        Assert.Contains(Directory.GetFiles(Data), f => !f.EndsWith("playerprefs.json") && File.ReadAllText(f).Contains("Frost Fang"));

        Restart();
        Arrive();
        var load = SaveUI();
        // The load path: Oke must write the server record's level, name, gems and gold into
        // PlayerPrefs.
        load.Init(cur, new PlayerInfoSave { levelnv = 9, name = "Lone Wolf", gem = 77, gold = 500 }, false);
        Assert.Equal("Lv 9", load.levelSer.text);
        Tap("SaveGaemUIControl", "Oke");
        Assert.Equal((9, "Lone Wolf", 77f, 500f), (PlayerPrefs.GetInt("levelnv"), PlayerPrefs.GetString("name"), PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetFloat("gold")));
    }

    // ---------------------------------------------------------------- J65 back key

    [Fact]
    public void TheBackKeyClosesTheTopmostPanelThenAsksToExit()
    {
        Arrive(prefs: () => PlayerPrefs.SetInt("tur", 1));
        Open("settingBt");
        // Settings, spin, VIP, the seven-day panel and its reward popup are opened in turn.
        Tap("MenuControl", "OnspinBt");
        Engine.Wait(3.5f);
        M.vipUI.Init();
        Open("ShowLogin7days");
        Tap("Login7DaysControl", "GetDays1");
        var open = new Func<bool>[] { () => M.rewaredObj.activeSelf, () => M.login7days.activeSelf, () => M.settingpanel.activeSelf, () => M.vipUI.gameObject.activeSelf };
        // Each back press must close the panel listed first that is still open, in the order
        // popup, seven-day, settings, VIP, without asking to exit.
        foreach (var panel in open)
        {
            Assert.True(panel());
            Key();
            Assert.False(panel());
            Assert.False(Engine.ExitRequested);
        }
        Assert.False(M.spin.gameObject.activeSelf);
        // With the quit dialog open, back does not exit; notNowQuit hides the dialog, and the next
        // back press calls doExitGame.
        M.quitObj.SetActive(true);
        Key();
        Assert.False(Engine.ExitRequested);
        Tap("MenuControl", "notNowQuit");
        Assert.False(M.quitObj.activeSelf);
        Key();
        Assert.Contains("[Android] doExitGame()", log);
        Assert.True(Engine.ExitRequested);
    }

    [Fact]
    public void TheBackKeyKeepsTheGameOverThePromotionPanel()
    {
        // With the promotion panel up, the back key must not exit.
        Arrive(prefs: () => PlayerPrefs.SetInt("tur", 2));
        Tap("HotPackMenuControl", "Disable");
        Engine.Frames(1);
        Assert.True(M.moreGameGalaxy.activeSelf);
        Key();
        Assert.False(Engine.ExitRequested);
    }

    [Fact]
    public void TheBackKeyDoesNothingDuringTheTutorialAndTheQuitDialogQuits()
    {
        // StartIn without Arrive leaves the menu tutorial running, during which back does nothing,
        // while okeQuit exits directly.
        StartIn("Menu");
        Assert.NotNull(TutorialMenu.Instance);
        Key();
        Assert.False(Engine.ExitRequested);
        Tap("MenuControl", "okeQuit");
        Assert.True(Engine.ExitRequested);
    }

    // ---------------------------------------------------------------- B6, B9, B10

    [Fact]
    public void TheMenusEnglishLabelsComeOutInChineseAndHiddenFeaturesStayHidden()
    {
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", 30));
        Assert.Equal("现在退出游戏吗?\n记得回来领取奖励.", Label(M.quitObj.transform, "text"));
        Open("settingBt");
        var set = M.settingpanel.transform;
        Assert.Equal(new[] { "音乐", "音效", "特效", "震动" }, new[] { "music", "fx", "effect", "vibration" }.Select(n => Label(set, n)));
        // These settings entries are found by name and must exist but be inactive.
        Assert.All(new[] { "login", "save", "load", "policy" }, n => Assert.False(M.settingpanel.transform.Find(n).gameObject.activeSelf));
        Open("infoBt");
        var info = M.infoPanel.transform;
        Assert.Equal(new[] { "攻击", "防御", "体力", "暴击率", "暴击伤害", "游戏完成进度", "游戏时长", "消灭敌人", "无尽模式" },
            new[] { "ATK", "DEF", "HP", "CRIT", "CRIT DAMAGE", "GAME COMPLETE", "TIME PLAYED", "ENEMY KILL", "ENDLESSMODE" }.Select(n => Label(info, n)));
        // The profile's add, rate and share entries are likewise kept inactive.
        Assert.All(new[] { "add", "rate", "share" }, n => Assert.False(info.Find(n).gameObject.activeSelf));
        Tap("ProfileControl", "ChangeName");
        Engine.Frames(1);
        Assert.Equal("名称长度 6-15 个字符|输入名称", Shown(Find<NameTTSTControl>()));
    }

    [Fact]
    public void TheLoadingScreenShowsTipsAndTheNetworkFlagIsSetOnce()
    {
        Engine.LoadScene("Title");
        Engine.Frames(1);
        // Loading Title stores requestnetwork as 1 or 2; the restart at the end must leave it
        // unchanged.
        int net = PlayerPrefs.GetInt("requestnetwork");
        Assert.InRange(net, 1, 2);
        PlayerPrefs.SetInt("tur", 2);
        Engine.LoadScene("spl");
        Engine.Frames(1);
        var loading = LoadingControl.Instance;
        Assert.Equal("载入中", Label(loading.transform, "title"));
        Assert.StartsWith("客服邮箱", Label(loading.transform, "feedback"));
        var tips = Find<TextipMenu>();
        // The tip stays hidden until ChangeText and acticeT run, after which it shows one of
        // getListTip's entries.
        Assert.False(tips.t.activeSelf);
        Tap("TextipMenu", "ChangeText");
        Tap("TextipMenu", "acticeT");
        Assert.Contains(tips.txt.text, loading.getListTip());
        Assert.True(tips.t.activeSelf);
        // Two seconds of loading lead on to the Menu scene.
        Engine.Wait(2);
        Assert.Equal("Menu", Engine.SceneName);
        loading.CallNext();
        // CallNext writes "TIP: " followed by a tip, and Substring(5) strips those five characters
        // before the lookup.
        Assert.Contains(loading.txt.text.Substring(5), loading.getListTip());
        Assert.StartsWith("TIP: ", loading.txt.text);

        Restart();
        Engine.Frames(1);
        Assert.Equal(net, PlayerPrefs.GetInt("requestnetwork"));
    }
}
