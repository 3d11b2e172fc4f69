// The shop: tabs, free coins, gem purchases and their not-enough branch, money purchases (unpaid,
// and paid from test code), the out-of prompt and the hot-sale popup.
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    /// <summary>
    /// Opens the store from the menu's store button, then switches tab through OpenPanel, which
    /// takes the tab number as a string. The frame afterwards gives the tab's objects one update
    /// before the caller reads them.
    /// </summary>
    private static void Shop(int tab)
    {
        Tap("MenuControl", "storeBt");
        Tap("StoreControl", "OpenPanel", tab.ToString());
        Engine.Frames(1);
    }

    /// <summary>
    /// Returns one reward-popup slot's count label, or null while the popup object is inactive, so
    /// asserting a number against it also proves the popup is up.
    /// </summary>
    private static string Popup(int slot) => MenuControl.Instance.rewaredObj.activeSelf ? MenuControl.Instance.itemShop[slot].countText.text : null;

    [Fact]
    public void ShopOpensOnGemsAndClosedTabsGoThereTooWhileTheGetToShopPromptPicksGoldOrGems()
    {
        Arrive();
        var m = MenuControl.Instance;
        Tap("MenuControl", "storeBt");
        var store = StoreControl.Instance;
        Assert.True(m.storePanel.activeSelf && m.Black.activeSelf);
        // Opening the store without a tab leaves exactly one of the seven panels active, panel 2,
        // with the remove-ads object hidden.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 7).Where(i => store.panelList[i].activeSelf));
        Assert.False(store.removeads.activeSelf);
        // Tabs 0 and 1 do not switch: after tapping either, panel 2 is still the only active
        // panel.
        foreach (var tab in new[] { 0, 1 })
        {
            Tap("StoreControl", "OpenPanel", tab.ToString());
            Assert.Equal(new[] { 2 }, Enumerable.Range(0, 7).Where(i => store.panelList[i].activeSelf));
        }
        Tap("StoreControl", "OpenPanel", "5");
        Engine.Frames(1);
        Assert.False(store.ImgRed.activeSelf);
        // Choosing tab 5 moves the highlight transform Efff under that tab's own button and turns
        // the red mark off.
        Assert.Same(store.ButtonList[5], store.Efff.parent);
        Assert.Equal("468 金币", Find<GoldPackInShop>("gold1").ValueText.text);

        m.CloseAllPanel();
        // The Init argument picks the tab that Gotoshop opens: 0 leads to panel 5 and 1 to panel
        // 2, and the prompt hides itself afterwards.
        m.getToShop.Init(0);
        Tap("GetoShopMenu", "Gotoshop");
        Assert.True(store.panelList[5].activeSelf);
        m.getToShop.Init(1);
        Tap("GetoShopMenu", "Gotoshop");
        Assert.True(store.panelList[2].activeSelf && !m.getToShop.gameObject.activeSelf);

        // openShop is static, so it outlives the scene load; at 6 the reloaded menu opens panel 6
        // by itself, and the field reads 4 afterwards.
        MenuControl.openShop = 6;
        Engine.LoadScene("Menu");
        Engine.Frames(1);
        Assert.True(StoreControl.Instance.panelList[6].activeSelf);
        Assert.Equal(4, MenuControl.openShop);
    }

    [Fact]
    public void FreeCoinsOnceADayWithTheStoreButtonsRedDotWhileTheyWait()
    {
        Arrive();
        var m = MenuControl.Instance;
        var button = Find<StoreButton>();
        // The store button's red dot is up while the day's free coins are unclaimed.
        Assert.True(button.img.activeSelf);
        Shop(5);
        // On a fresh save a claim gives 200 gold, shows 200 in popup slot 0 and drops the dot.
        Tap("FreeCoinPack", "Get");
        Assert.Equal(200f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("200", Popup(0));
        Assert.False(button.img.activeSelf);
        m.Collect();
        // A second claim on the same day adds nothing and brings up the notiEndless notice
        // instead.
        Tap("FreeCoinPack", "Get");
        Assert.Equal(200f, PlayerPrefs.GetFloat("gold"));
        Assert.True(m.notiEndless.gameObject.activeSelf);

        Restart();
        Arrive();
        Assert.False(Find<StoreButton>().img.activeSelf);
        // Saving yesterday's date in yyyy-MM-dd form as the last claim makes the coins due again,
        // so the dot is back on the next launch.
        PlayerPrefs.SetString("timefreecoin", System.DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        Restart();
        Arrive();
        Assert.True(Find<StoreButton>().img.activeSelf);
    }

    [Theory]
    [InlineData(5, "GoldPackInShop@gold2", "BuyThis", 90, "gold", 2340)]
    [InlineData(3, "StaminaPackInShop@stamina2", "BuyThis", 50, "stamina", 150)]
    [InlineData(4, "PowerUpPackInShop@attack", "BuyThis", 10, "powerupAttack", 1)]
    public void AGemPackTakesItsPriceGrantsShowsAndSavesOrWithTooFewGemsOnlyPrompts(int tab, string pack, string method, float price, string key, float amount)
    {
        // Gems start one short of the price, for example 89 against the 90-gem gold pack, so the
        // first tap must take the shortage branch.
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", price - 1));
        var m = MenuControl.Instance;
        Shop(tab);
        // The key is read both as float and as int and the two reads are summed, because the rows
        // save gold and stamina as floats and power-ups as ints. The sum is the saved value as
        // long as the read of the other type gives 0.
        float before = PlayerPrefs.GetFloat(key) + PlayerPrefs.GetInt(key);
        Tap(pack, method);
        Assert.True(m.outOff.gameObject.activeSelf);
        Assert.Equal("钻石不足", m.outOff.t.text);
        Assert.False(m.rewaredObj.activeSelf);
        Assert.Equal((price - 1, before), (PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetFloat(key) + PlayerPrefs.GetInt(key)));
        Tap("OutOffGoldControl", "NotNow");

        // Setting Gem to price + 5 leaves exactly 5 after the buy, e.g. 95 − 90 for the gold row,
        // and the menu's gem label must show 5 at once.
        m.Gem = price + 5;
        Tap(pack, method);
        Assert.False(m.outOff.gameObject.activeSelf);
        Assert.Equal(amount.ToString(), Popup(0));
        Assert.Equal("5", Engine.Texts(m.gameObject).Single(t => t.path.EndsWith("/gem")).text);
        // The restart proves that the new balance and before + amount were saved, not only held in
        // memory.
        Restart();
        Assert.Equal((5f, before + amount), (PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetFloat(key) + PlayerPrefs.GetInt(key)));
    }

    [Fact]
    public void TheAllInOnePackGivesEachPowerUpAndShowsTheFour()
    {
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", 200));
        var m = MenuControl.Instance;
        Shop(4);
        // The pack costs exactly the 200 gems given and leaves all four power-up keys at 5.
        // Comparing against a four-element array also pins itemShop at four slots, all shown.
        Tap("PowerUpPackInShop@all", "BuyThis");
        Assert.Equal(0f, PlayerPrefs.GetFloat("gem"));
        Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { "powerupAttack", "powerupDefense", "powerupHealths", "autoplay" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(new[] { "5", "5", "5", "5" }, m.itemShop.Select(s => s.gameObject.activeSelf ? s.countText.text : null));
    }

    [Fact]
    public void OutOfStaminaLeadsToTheStaminaTabAndOutOfGemsToTheGemOffer()
    {
        Arrive();
        var m = MenuControl.Instance;
        // Case 3 is stamina: GetMore closes the prompt and opens store panel 3.
        m.outOff.InitGameObj(3);
        Assert.Equal("体力不足", m.outOff.t.text);
        Tap("OutOffGoldControl", "GetMore");
        Assert.False(m.outOff.gameObject.activeSelf);
        Assert.True(StoreControl.Instance.panelList[3].activeSelf);

        // In case 2, GetMore opens the get-to-shop prompt with a 100-gem label instead; case 1 is
        // closed by the back key within one frame.
        m.outOff.InitGameObj(2);
        Tap("OutOffGoldControl", "GetMore");
        Assert.Equal("100<sprite=1>", m.getToShop.textValue.text);
        m.outOff.InitGameObj(1);
        Input.PressKey(KeyCode.Escape);
        Engine.Frames(1);
        Assert.False(m.outOff.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(2, "GemPackInShop@gem1", "BuyThis", "gempack1")]
    [InlineData(2, "StoreControl", "RemoveAds", "remove_ads1")]
    [InlineData(6, "InventoryInShop@sets", "BuyFivePack", "setdestroyer1")]
    [InlineData(2, "ItemVipUi@vip1", "Clickme", "vippack11")]
    public void MoneyPurchasesGoToTheStoreWhichAnswersUnpaidSoNothingIsGranted(int tab, string button, string method, string product)
    {
        var log = new System.Collections.Generic.List<string>();
        // The sink is set before Arrive so that log lines from the whole session are captured.
        Debug.Sink = log.Add;
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", 7));
        var m = MenuControl.Instance;
        Shop(tab);
        Tap(button, method);
        Engine.Frames(1);
        Assert.Contains("[Billing] purchase " + product + ": unpaid", log);
        // Unpaid means nothing lands: gems stay 7, remove_ads stays 0, the weapon, helmet and body
        // lists stay empty, and no reward popup opens.
        Assert.Equal((7f, 0), (PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetInt("remove_ads")));
        Assert.Equal(0, AddGearControl.listweapon.listweapon.Count + AddGearControl.listhelmet.listhelmet.Count + AddGearControl.listbody.listbody.Count);
        Assert.False(m.rewaredObj.activeSelf);
    }

    [Fact]
    public void PriceLabelsComeFromTheStoresCatalogue()
    {
        Arrive();
        Shop(6);
        var sets = Find<InventoryInShop>("sets");
        // The money-priced set puts its catalogue price in t and hides the gem-price label, while
        // the gem box shows its gem price in tPrice.
        Assert.Equal("9.99 $", sets.t.text);
        Assert.False(sets.tPrice.gameObject.activeSelf);
        Assert.Equal("100<sprite=1>", Find<InventoryInShop>("box1").tPrice.text);
        Shop(2);
        Assert.Equal("暂未开通计费1", Find<GemPackInShop>("gem1").priceText.text);
        Assert.Equal("1.99 $", StoreControl.Instance.textPriceRemoveAds.text);
        // getPrice gives null for a product id that the catalogue lacks.
        Assert.Null(IapControl.Instance.getPrice("gempack9"));
    }

    [Fact]
    public void APaidGemPurchaseAddsItsGemsAndRemoveAdsStopsInterstitials()
    {
        var log = new System.Collections.Generic.List<string>();
        Debug.Sink = log.Add;
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", 7));
        var m = MenuControl.Instance;
        // With paid set, the billing stub answers paid, so purchases are granted.
        Billing.Store.paid = true;
        Shop(2);
        Tap("GemPackInShop@gem4", "BuyThis");
        // gem4 adds 2600 to the 7 gems, giving 2607; the gem offer's Buy then adds 50 more, giving
        // 2657.
        Assert.Equal(2607f, PlayerPrefs.GetFloat("gem"));
        Assert.Equal("2600", Popup(0));
        Tap("notigemControl", "Buy");
        Assert.Equal(2657f, m.Gem);
        Assert.Equal("50", Popup(0));

        // One interstitial before RemoveAds and none after it leave exactly one interstitial log
        // line.
        AdsControl.Instance.ShowAdUnit(1);
        Tap("StoreControl", "RemoveAds");
        AdsControl.Instance.ShowAdUnit(1);
        Assert.Single(log, l => l.StartsWith("[Ads] interstitial"));
        Restart();
        Assert.Equal((2657f, 1), (PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetInt("remove_ads")));
    }

    [Fact]
    public void HotSaleShowsOnTheFirstMenuEntryOfALaunchAndCyclesItsSetsAtStorePrices()
    {
        Arrive();
        var m = MenuControl.Instance;
        var hot = Find<HotPackMenuControl>();
        Assert.Same(m.Cv3, hot.transform.parent);
        Assert.Equal("9.99 $", hot.price.text);
        Assert.True(hot.Char[5].activeSelf);
        // Next from set 5 wraps to set 0, and two Previous taps from there end on set 4, priced
        // 4.99 $.
        Tap("HotPackMenuControl", "Next");
        Assert.True(hot.Char[0].activeSelf && !hot.Char[5].activeSelf);
        Tap("HotPackMenuControl", "Previous");
        Tap("HotPackMenuControl", "Previous");
        Assert.Equal("4.99 $", hot.price.text);
        // The buy is unpaid, yet the popup is gone a frame later and no weapon is granted.
        Tap("HotPackMenuControl", "buy");
        Engine.Frames(1);
        Assert.Null(Find<HotPackMenuControl>());
        Assert.Equal(0, AddGearControl.listweapon.listweapon.Count);

        // A second menu entry in the same launch does not bring the popup back; ShowInven opens it
        // on set 0.
        Engine.LoadScene("Menu");
        Engine.Frames(1);
        Assert.Null(Find<HotPackMenuControl>());
        Tap("MenuControl", "ShowInven");
        Assert.True(Find<HotPackMenuControl>().Char[0].activeSelf);
        Tap("HotPackMenuControl", "Disable");
        Engine.Frames(1);
        Assert.Null(Find<HotPackMenuControl>());
    }

    [Fact]
    public void OutOfStaminaInBattleLeadsBackToTheMenusStaminaTab()
    {
        // Five stamina, with the regen clock set to now, is too little for a replay, so RePlay
        // brings up the stamina prompt in battle.
        PlayerPrefs.SetFloat("stamina", 5);
        PlayerPrefs.SetString("TimeStamina", System.DateTime.UtcNow.ToString());
        Arrive("GamePlay");
        Tap("GameManager", "RePlay", "");
        Assert.Equal("体力不足", Find<OutOffGoldControl>().t.text);
        Tap("OutOffGoldControl", "GetMore");
        Engine.Wait(2.2f);
        Assert.Equal("Menu", Engine.SceneName);
        Assert.True(StoreControl.Instance.panelList[3].activeSelf);
    }

    [Fact]
    public void TryingAHotSaleSetLoadsTryModeAndTheMenuReopensTheSetAfter()
    {
        Arrive();
        // Next moves from set 5 to set 0, so Try stores 0 in indexGeartry and queues the try-mode
        // scene behind the loading screen.
        Tap("HotPackMenuControl", "Next");
        Tap("HotPackMenuControl", "Try");
        Assert.Equal(("GamePlayTry", 0), (PlayerPrefs.GetString("nextscenes"), MenuControl.indexGeartry));
        Assert.Equal(GameStatesControl.GameType.trymode, GameStatesControl.Instance.gameType);
        Assert.True(LoadingControl.Instance.gameObject.activeSelf);
        Assert.StartsWith("TIP: ", LoadingControl.Instance.txt.text);

        Engine.LoadScene("Menu");
        Engine.Frames(1);
        var hot = Find<HotPackMenuControl>();
        Assert.True(hot.Char[0].activeSelf);
        Tap("HotPackMenuControl", "Disable");
        // Disable resets indexGeartry to 100 and shows moreGameGalaxy.
        Assert.Equal(100, MenuControl.indexGeartry);
        Assert.True(MenuControl.Instance.moreGameGalaxy.activeSelf);
    }

    [Fact]
    public void AGearBoxForGemsGivesOnePieceOfItsBandOrWithTooFewGemsOnlyPrompts()
    {
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", 99));
        var m = MenuControl.Instance;
        Shop(6);
        // box1 costs 100 gems: 99 only brings the prompt. At exactly 100 one piece lands in one of
        // the four lists, with an indexImage from 0 to 5, and the balance drops to 0.
        Tap("InventoryInShop@box1", "BuyFirstPack");
        Assert.True(m.outOff.gameObject.activeSelf);
        Assert.Equal(99f, PlayerPrefs.GetFloat("gem"));
        m.Gem = 100;
        Tap("InventoryInShop@box1", "BuyFirstPack");
        var all = AddGearControl.listweapon.listweapon.Concat(AddGearControl.listhelmet.listhelmet).Concat(AddGearControl.listbody.listbody).Concat(AddGearControl.listring.listring);
        var g = Assert.Single(all);
        Assert.InRange(g.indexImage, 0, 5);
        Assert.Equal((0f, "1"), (PlayerPrefs.GetFloat("gem"), Popup(0)));
        Assert.NotEqual("", m.itemShop[0].nameItem.text);
    }

    [Fact]
    public void AWingWithAFullWingListGivesTheNoticeAndTakesNothing()
    {
        Arrive(prefs: () => PlayerPrefs.SetFloat("gem", 1000));
        var m = MenuControl.Instance;
        // Fifteen wings from CreateGear(0, 4) fill the wing list, so the wing pack only shows the
        // full-list notice.
        for (int i = 0; i < 15; i++) AddGearControl.AddGear(CreateGearControl.Instance.CreateGear(0, 4));
        Shop(6);
        Tap("WingPackInshop", "Buy");
        Assert.Equal("完整插槽资源清册", m.notiEndless.t.text);
        Assert.Equal((1000f, 15), (PlayerPrefs.GetFloat("gem"), AddGearControl.listwing.listwing.Count));
        Assert.False(m.rewaredObj.activeSelf);
    }

    [Fact]
    public void PaidGearSetsAndAVipTierGrantWhatTheCatalogueSays()
    {
        Arrive();
        var m = MenuControl.Instance;
        Billing.Store.paid = true;
        Shop(6);
        Tap("InventoryInShop@sets", "BuyFivePack");
        // The paid set gives one weapon, one helmet and one body, each with indexImage 13, and
        // shows three slots named after weapon 13.
        Assert.Equal(new[] { 13, 13, 13 }, new[] { AddGearControl.listweapon.listweapon, AddGearControl.listhelmet.listhelmet, AddGearControl.listbody.listbody }.Select(l => l.Single().indexImage));
        Assert.Equal(rewaredSelectMapUI.replaceWord(CreateGearControl.Instance.ListNameWeapon[13]), m.itemShop[0].nameItem.text);
        Assert.Equal(3, m.itemShop.Count(s => s.gameObject.activeSelf));

        Tap("HotPackMenuControl", "Next");
        Tap("HotPackMenuControl", "buy");
        // The hot sale's set 0 adds a second weapon and one wing.
        Assert.Equal(2, AddGearControl.listweapon.listweapon.Count);
        Assert.Single(AddGearControl.listwing.listwing);

        Tap("ItemVipUi@vip2", "Clickme");
        Engine.Frames(1);
        Assert.Equal(2, PlayerPrefs.GetInt("currentvip"));
        Assert.Equal(2, GameStatesControl.Instance.vipCur.idVip);
        // vip2 brings the four lists from 4 pieces to 7, so the tier grants 3 more, and renames
        // the hero's shadow.
        Assert.Equal(7, AddGearControl.listweapon.listweapon.Count + AddGearControl.listhelmet.listhelmet.Count + AddGearControl.listbody.listbody.Count + AddGearControl.listring.listring.Count);
        Assert.Equal("Shadow2", PlayerControl.Instance.shadow.name);
    }
}
