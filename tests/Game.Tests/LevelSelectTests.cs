// The level select (jobs J06-J08): the campaign map with its locks, stars and rewards, the level
// popup, arming power-ups and Fight; and the tower data TowerBase keeps.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : Play
{
    static void OpenLevel(int button = 1)
    {
        // The target joins the component type and the button's object name with @; one frame is
        // given for the popup to open.
        Tap("levelControl@level" + button, "ClickMe");
        Engine.Frames(1);
    }

    /// <summary>
    /// Buttons are counted from one, so button 1 reads lvControl[0].
    /// </summary>
    static levelControl Level(int button) => SelectLevelControl.Instance.lvControl[button - 1];
    static PopUpSlLevelControl Popup => MenuControl.Instance.popup;
    static string[] Shown(Component c) => Engine.Texts(c.gameObject).Select(t => t.text).ToArray();
    /// <summary>
    /// A level counts as locked while its lock image is active.
    /// </summary>
    static bool Locked(int button) => Level(button).lockImg.activeSelf;

    [Fact]
    public void CampaignOpensTheMapAndALevelOpensItsPopup()
    {
        Arrive();
        Tap("MenuControl", "Campain", "true");
        Assert.True(MenuControl.Instance.sllv.activeSelf);
        Assert.Equal("1-1", Level(1).t.text);
        // On fresh data only the first level is open, so button 2 shows its lock.
        Assert.True(Locked(2));

        OpenLevel();
        Assert.True(Popup.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Fight"));
        Assert.Equal(new[] { "LEVEL 1-1", "+ 110 金币", "+ 105 经验" },
            new[] { Popup.txtLevel.text, Popup.goldreward.text, Popup.expreward.text });
        Assert.Equal(new[] { "通关.", "120秒内通关.", "受到伤害少于15%HP." }, Popup.textMission.Select(t => t.text));
        // Opening the popup already records the chosen map and the scene to load next, before
        // Fight is pressed.
        Assert.Equal("mapnormal1", PlayerPrefs.GetString("selectmap"));
        Assert.Equal("GamePlay", PlayerPrefs.GetString("nextscenes"));
    }

    [Fact]
    public void ArmedPowerUpsAreHandedToTheNextFight()
    {
        Arrive();
        // Gives a stock of 2 for every power-up, autoplay included, so each tap below can arm it.
        foreach (var key in new[] { "powerupAttack", "powerupDefense", "powerupHealths", "autoplay" }) PlayerPrefs.SetInt(key, 2);
        Tap("MenuControl", "Campain", "true");
        OpenLevel();
        foreach (var m in new[] { "OnPOwerAttack", "OnPOwerDefense", "OnPOwerHealths", "OnPOwerAutoplay" }) Tap("PopUpSlLevelControl", m);
        // Each armed power-up lights its own effect image.
        Assert.All(Popup.ImgEff, e => Assert.True(e.activeSelf));

        Tap("SelectLevelControl", "Play", "true");
        Assert.True(PowerUpControl.powerUpAttack && PowerUpControl.powerUpDefense && PowerUpControl.powerUpHealths && PowerUpControl.AutoPlay);
        // Play passes the armed flags on through PowerUpControl's statics; the stored stock still
        // reads 2 afterwards.
        Assert.Equal(2, PlayerPrefs.GetInt("powerupAttack"));
    }

    [Fact]
    public void PowerUpsArmOnlyFromStockAndATapOrAnotherLevelDisarmsThem()
    {
        Arrive();
        PlayerPrefs.SetInt("powerupAttack", 3);
        Tap("MenuControl", "Campain", "true");
        OpenLevel();
        // Only attack has stock, shown as its count "3"; the others show "+".
        Assert.Equal(new[] { "3", "+", "+", "+" }, Popup.textCountItem.Select(t => t.text));
        Tap("PopUpSlLevelControl", "OnPOwerDefense");
        // A power-up with no stock is not armed by a tap, and its effect image stays off.
        Assert.False(PowerUpControl.powerUpDefense);
        Assert.False(Popup.ImgEff[1].activeSelf);

        Tap("PopUpSlLevelControl", "OnPOwerAttack");
        Assert.True(PowerUpControl.powerUpAttack);
        Tap("PopUpSlLevelControl", "OnPOwerAttack");
        Assert.False(PowerUpControl.powerUpAttack);
        // The third tap arms attack again, so the next check shows that opening another level
        // clears both the flag and its image.
        Tap("PopUpSlLevelControl", "OnPOwerAttack");
        OpenLevel();
        Assert.False(PowerUpControl.powerUpAttack);
        Assert.False(Popup.ImgEff[0].activeSelf);
    }

    /// <summary>
    /// Cases: a different last map resets countlose from 2 to 0; the same map keeps 2; too little
    /// stamina still resets it but starts nothing.
    /// </summary>
    [Theory]
    [InlineData(150, "mapnormal3", 0)]
    [InlineData(150, "mapnormal1", 2)]
    [InlineData(5, "mapnormal3", 0)]
    public void FightResetsTheLossCountOnANewMapAndNeedsTenStamina(int stamina, string lastMap, int countlose)
    {
        Arrive();
        // changeStamina takes a change, and the delta assumes a fresh start of 150, e.g. 5 gives
        // -145.
        StaminaControl.Instance.changeStamina(stamina - 150);
        PlayerPrefs.SetString("lose3times", lastMap);
        PlayerPrefs.SetInt("countlose", 2);
        Tap("MenuControl", "Campain", "true");
        OpenLevel();
        Tap("SelectLevelControl", "Play", "true");
        Assert.Equal(countlose, PlayerPrefs.GetInt("countlose"));
        Assert.Equal("mapnormal1", PlayerPrefs.GetString("lose3times"));
        // Fight costs 10 stamina when enough is held (150 becomes 140); with 5 the value stays at
        // 5 and the loading screen never appears.
        Assert.Equal(stamina >= 10 ? stamina - 10 : stamina, PlayerPrefs.GetFloat("stamina"));
        Assert.Equal(stamina >= 10, LoadingControl.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void LevelsPastTheUnlockedOneAreLockedInEveryWorldAndMode()
    {
        // With 12 levels unlocked, all ten of world 1 and the first two of world 2 are open in
        // normal mode.
        Arrive(prefs: () => PlayerPrefs.SetInt("unlocklevelnormal", 12));
        Tap("MenuControl", "Campain", "true");
        Assert.All(Enumerable.Range(1, 10), b => Assert.False(Locked(b)));
        // The first world has no previous arrow.
        Assert.False(SelectLevelControl.Instance.previous.activeSelf);

        Tap("SelectLevelControl", "Next");
        var bg = SelectLevelControl.Instance.bgimg;
        Assert.Same(bg.spr[1], bg.img.sprite);
        Assert.Equal(new[] { false, false, true }, new[] { Locked(1), Locked(2), Locked(3) });
        Assert.Equal("2-2", Level(2).t.text);
        Tap("SelectLevelControl", "Next");
        // The third world is the last, so its next arrow is hidden and its first level is still
        // locked.
        Assert.False(SelectLevelControl.Instance.next.activeSelf);
        Assert.True(Locked(1));

        // openWorld takes a zero-based index: "0" returns to world 1, and "2" below is the world
        // whose tenth button reads "3-10".
        Tap("SelectLevelControl", "openWorld", "0");
        Tap("SelectLevelControl", "OpenMode", "hard");
        // Hard mode keeps its own progress: only its first level is open on the same save.
        Assert.Equal(new[] { false, true }, new[] { Locked(1), Locked(2) });
        Assert.Equal("hard", Level(1).modeMap);
        Tap("SelectLevelControl", "OpenMode", "easy");
        Tap("SelectLevelControl", "openWorld", "2");
        Assert.False(Locked(10));
        Assert.Equal("3-10", Level(10).t.text);
    }

    [Fact]
    public void StarsShowOnTheLevelThePopupAndTheWorldsChests()
    {
        // Missions 1 and 3 of level 1-1 are marked done, which the popup below shows as lit stars
        // and yellow mission text.
        PlayerPrefs.SetInt("countStarmapnormal1-1", 1);
        PlayerPrefs.SetInt("countStarmapnormal1-3", 1);
        // The world totals 3 and 9 make the "12/30" shown, and 12 / 30 gives the bar value 0.4.
        PlayerPrefs.SetInt("countStarnormal1", 3);
        PlayerPrefs.SetInt("countStarnormal5", 9);
        Arrive();
        Tap("MenuControl", "Campain", "true");
        var lv = Level(1);
        Assert.Equal(new[] { lv.StarSpr[0], lv.StarSpr[0], lv.StarSpr[1] }, lv.StarImg.Select(i => i.sprite));
        var ui = SelectLevelControl.Instance.startStarUi;
        Assert.Equal("12/30", ui.t.text);
        Assert.Equal(0.4f, ui.bar.value, 3);
        // Each chest's state is the index of its current sprite: the first chest is at sprite 1,
        // the other two at 0.
        Assert.Equal(new[] { 1, 0, 0 }, ui.boxStar.Select(b => System.Array.IndexOf(b.spr, b.img.sprite)));

        OpenLevel();
        Assert.Equal(new[] { true, false, true }, Popup.starMission.Select(s => s.activeSelf));
        Assert.Equal(new[] { Color.yellow, Color.white, Color.yellow }, Popup.textMission.Select(t => t.color));
    }

    [Fact]
    public void TheSelectedLevelKeepsItsMarkerWhenItsModeIsTappedAgain()
    {
        // The selected map is level 2 of world 2, so Campaign opens on that world with the marker
        // on button 2.
        Arrive(prefs: () => { PlayerPrefs.SetInt("unlocklevelnormal", 12); PlayerPrefs.SetString("selectmap", "mapnormal12"); });
        Tap("MenuControl", "Campain", "true");
        Assert.Same(Level(2).transform, MenuControl.Instance.EffXoay.transform.parent);
        // Tapping the mode that is already shown must not hide the marker or move it off the
        // selected level.
        Tap("SelectLevelControl", "OpenMode", "normal");
        Assert.True(MenuControl.Instance.EffXoay.activeSelf);
        Assert.Same(Level(2).transform, MenuControl.Instance.EffXoay.transform.parent);
    }

    [Fact]
    public void TowerProgressIsSavedAndTheTablesOutliveTheMenu()
    {
        Arrive();
        var tower = TowerBase.Instance;
        tower.listItemTower.itemTowers[4].star[2] = 1;
        tower.listItemTower.indexTower = 5;
        // Saves the changed star and tower index so the restart below can read them back.
        tower.SaveDatatower();
        Engine.LoadScene("Menu");
        Engine.Frames(1);
        Assert.Same(tower, TowerBase.Instance);
        // Loading the menu again keeps the same TowerBase and does not create a second one.
        Assert.Single(Engine.FindAll<TowerBase>());

        Restart();
        Arrive();
        Assert.Equal(5, TowerBase.Instance.listItemTower.indexTower);
        Assert.Equal(new[] { 0, 0, 1 }, TowerBase.Instance.listItemTower.itemTowers[4].star);
        // After a restart the saved tower data is reloaded, and the reward table still has 30
        // entries.
        Assert.Equal(30, TowerBase.Instance.hellgateReward.Length);
    }
}
