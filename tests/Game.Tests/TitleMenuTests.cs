// Start-up (title, name prompt, loading) and the menu's start: counters, hero, tutorial, skill
// unlocks, rate prompt, stamina.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleMenuTests : Play
{
    /// <summary>The title screen once its animation is over (the name prompt is up on a first run).</summary>
    private static void Title()
    {
        Engine.LoadScene("Title");
        Engine.Wait(1.1f);
    }

    private static void EnterMenu()
    {
        // The frame after the load lets the menu's entry work run before the test reads anything.
        Engine.LoadScene("Menu");
        Engine.Frames(1);
    }

    /// <summary>
    /// The first path segment names the root object found by GameObject.Find. Engine.Texts lists
    /// its texts with paths starting "/", and Single demands exactly one match, e.g.
    /// "hihihihihi123/gold" matches "/hihihihihi123/gold".
    /// </summary>
    private static string Label(string path) => Engine.Texts(GameObject.Find(path.Split('/')[0])).Single(t => t.path == "/" + path).text;

    [Fact]
    public void NamePromptTakesARealNameOnceAndTheTitleLeadsOnToTheGame()
    {
        Engine.LoadScene("Title");
        Engine.Frames(1);
        // One frame in, neither the name prompt nor tap-to-start exists yet; both appear once 1.1
        // s have passed.
        Assert.Null(Find<NameTTSTControl>());
        Assert.Null(Find<tabtostartControl>());
        Engine.Wait(1.1f);
        var prompt = Find<NameTTSTControl>();
        Assert.NotNull(Find<tabtostartControl>());

        // Both an empty name and a whitespace-only name are refused: the prompt stays, nameNv
        // stays 0 and the default name is kept.
        Tap("NameTTSTControl", "Oke");
        prompt.inp.text = "   ";
        Tap("NameTTSTControl", "Oke");
        Assert.True(prompt.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("nameNv"));
        Assert.Equal("Dark Legend", PlayerPrefs.GetString("name"));

        // RandomName fills the field from nameString, which Oke accepts, setting nameNv to 1.
        Tap("NameTTSTControl", "RandomName");
        Tap("NameTTSTControl", "Oke");
        Assert.False(prompt.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("nameNv"));
        Assert.Contains(PlayerPrefs.GetString("name"), prompt.nameString);

        // Once nameNv is 1, a later launch skips the prompt.
        Restart();
        Engine.Wait(1.1f);
        Assert.Null(Find<NameTTSTControl>());
        Assert.NotNull(Find<tabtostartControl>());
    }

    [Fact]
    public void ANewerRemoteVersionShowsTheUpdateNoticeAndClosingItOpensTheNamePrompt()
    {
        // The remote settings file is written before launch; a versioncode of 2 shows the update
        // notice with its contentUpdate text, and the name prompt waits until CloseUpdate.
        File.WriteAllText(Path.Combine(Data, "remotesettings.json"), "{\"versioncode\": 2, \"contentUpdate\": \"Version 2\"}");
        Title();
        Assert.Equal("Version 2", Label("Canvas/update/text"));
        Assert.Null(Find<NameTTSTControl>());
        Tap("tabchil", "CloseUpdate");
        Assert.NotNull(Find<NameTTSTControl>());
        Assert.NotNull(Find<tabtostartControl>());
    }

    [Fact]
    public void TapToStartLoadsTheTutorialBattleOnAFirstRunAndTheMenuAfter()
    {
        Title();
        // On a first run, DownNow goes to the spl scene a frame later and, after 2.5 s, to the
        // tutorial battle in tutorial mode.
        Tap("tabtostartControl", "DownNow");
        Engine.Frames(1);
        Assert.Equal("spl", Engine.SceneName);
        Engine.Wait(2.5f);
        Assert.Equal("GamePlayTur", PlayerPrefs.GetString("nextscenes"));
        Assert.Equal(GameStatesControl.GameType.tutorial, GameStatesControl.Instance.gameType);
        Assert.Equal("GamePlayTur", Engine.SceneName);

        Restart();
        Engine.Wait(1.1f);
        // A second launch goes to the menu in campaign mode instead, with loading hidden, normal
        // time scale and full stamina.
        Tap("tabtostartControl", "DownNow");
        Engine.Wait(2.5f);
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Equal(GameStatesControl.GameType.campaign, GameStatesControl.Instance.gameType);
        Assert.False(LoadingControl.Instance.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("150", Label("hihihihihi123/stamina"));
    }

    [Fact]
    public void FirstMenuEntryShowsCountersAndHeroAndStartsTheGuidedTutorialOnce()
    {
        // The first menu entry shows 100 gold both on the label and in the save, and puts the
        // guided tutorial under Cv3 with its effect on the campaign button.
        StartIn("Menu");
        Assert.Equal("100", Label("hihihihihi123/gold"));
        Assert.Equal("0", Label("hihihihihi123/gem"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("gold"));
        Assert.Equal("Player100", PlayerControl.Instance.name);
        var tut = Find<TutorialMenu>();
        Assert.Same(MenuControl.Instance.Cv3, tut.transform.parent);
        Assert.Equal("按“开始闯关”进入关卡。", tut.text.text);
        Assert.Equal(GameObject.Find("campain").transform.position, tut.Effect.position);
        // The tutorial start is recorded as ftur 1 and tur 2 and logs an analytics event.
        Assert.Equal((1, 2), (PlayerPrefs.GetInt("ftur"), PlayerPrefs.GetInt("tur")));
        Assert.Contains("event endtutorial", Analytics.Events.Logged);

        // Each ClickButton advances one step: first to level select, with the effect on level1,
        // then to the level popup, with the effect on Fight.
        Tap("TutorialMenu", "ClickButton");
        Assert.True(MenuControl.Instance.sllv.activeSelf);
        Assert.Equal(GameObject.Find("level1").transform.position, tut.Effect.position);
        Tap("TutorialMenu", "ClickButton");
        Assert.True(MenuControl.Instance.popup.gameObject.activeSelf);
        Assert.Equal(GameObject.Find("Fight").transform.position, tut.Effect.position);

        // While the tutorial is up the back key does nothing.
        Input.PressKey(KeyCode.Escape);
        Engine.Frames(1);
        Assert.False(Engine.ExitRequested);

        // Re-entering the menu does not restart the tutorial.
        EnterMenu();
        Assert.Null(Find<TutorialMenu>());
        Assert.Equal("100", Label("hihihihihi123/gold"));
    }

    [Fact]
    public void EachMenuEntryUnlocksAtMostOneSkillThatTheLevelAllows()
    {
        StartIn("Menu");
        // The first entry alone already unlocks ulPassiveskill5.
        Assert.Equal(1, PlayerPrefs.GetInt("ulPassiveskill5"));
        PlayerPrefs.SetInt("levelnv", 25);
        var keys = new[] { "ulskill2", "ulPassiveskill1", "ulskill3", "ulPassiveskill2", "ulPassiveskill3" };
        for (int entry = 1; entry <= 5; entry++)
        {
            EnterMenu();
            // At level 25, entry n has unlocked the first min(n, 4) keys in order, e.g. entry 2
            // gives ulskill2 and ulPassiveskill1. Entry 5 adds nothing, so ulPassiveskill3 stays
            // 0.
            Assert.Equal(keys.Select((k, i) => i < Math.Min(entry, 4) ? 1 : 0), keys.Select(k => PlayerPrefs.GetInt(k)));
        }
    }

    [Fact]
    public void RatePromptComesOnTheFirstEntryFromLevelTenThenEverySixth()
    {
        StartIn("Menu");
        PlayerPrefs.SetInt("unlocklevelnormal", 10);
        var shown = new List<int>();
        for (int entry = 1; entry <= 8; entry++)
        {
            EnterMenu();
            if (MenuControl.Instance.ratenow.activeSelf) shown.Add(entry);
        }
        // With level 10 unlocked, eight entries show the prompt on entries 1 and 7, six apart;
        // once rate is 1 it never shows.
        Assert.Equal(new[] { 1, 7 }, shown);
        PlayerPrefs.SetInt("rate", 1);
        for (int entry = 0; entry < 8; entry++)
        {
            EnterMenu();
            Assert.False(MenuControl.Instance.ratenow.activeSelf);
        }
    }

    [Fact]
    public void FirstLaunchHasNoGearAndGearBoughtIsKeptWithTheProgressAcrossARestart()
    {
        Title();
        // A first launch starts with all five gear lists empty.
        Assert.Equal(0, AddGearControl.listweapon.listweapon.Count + AddGearControl.listhelmet.listhelmet.Count
            + AddGearControl.listbody.listbody.Count + AddGearControl.listring.listring.Count + AddGearControl.listwing.listwing.Count);
        PlayerPrefs.SetFloat("gem", 650);
        EnterMenu();
        Tap("MenuControl", "storeBt");
        Tap("StoreControl", "OpenPanel", "6");
        Engine.Frames(1);
        Tap("WingPackInshop", "Buy");
        // With 650 gems, the wing pack gives the named wing.
        Assert.Equal(rewaredSelectMapUI.replaceWord("Demon Wing"), MenuControl.Instance.itemShop[0].nameItem.text);
        PlayerPrefs.SetInt("levelnv", 3);

        Restart();
        Engine.Frames(1);
        var wing = Assert.Single(AddGearControl.listwing.listwing);
        Assert.Equal((4, 2), (wing.TypeGear, wing.indexImage));
        // After the restart the wing is still there, as type 4 with image 2, with 50 gems left, so
        // the wing cost 600; the level set before the restart and the newgear flag are kept too.
        Assert.Equal((50f, 3, 1), (PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetInt("levelnv"), PlayerPrefs.GetInt("newgear")));
    }

    [Fact]
    public void StaminaStartsAt150AndComesBackAMinuteAPointUpTo150AlsoWhileTheGameWasClosed()
    {
        StartIn("Menu");
        Assert.Equal(150, StaminaControl.Instance.Stamina);
        // Spending 60 of 150 saves 90, and a minute later one point is back, giving 91.
        StaminaControl.Instance.changeStamina(-60);
        Assert.Equal(90f, PlayerPrefs.GetFloat("stamina"));
        Assert.Equal("90", Label("hihihihihi123/stamina"));
        Engine.Wait(60f);
        Assert.Equal(91, StaminaControl.Instance.Stamina);
        Assert.Equal("91", Label("hihihihihi123/stamina"));

        // A clock 30.5 minutes old credits 30 whole minutes on launch: 91 + 30 = 121.
        PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.AddMinutes(-30.5).ToString());
        Restart();
        Assert.Equal(121, StaminaControl.Instance.Stamina);
        // A clock five hours old would give 300 points, but stamina stops at 150, and a further
        // minute adds nothing.
        PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.AddHours(-5).ToString());
        Restart();
        Assert.Equal(150, StaminaControl.Instance.Stamina);
        Engine.Wait(61f);
        Assert.Equal(150, StaminaControl.Instance.Stamina);
    }
}
