// Tower mode and the endless run (issue 8): the tower panel and its floors, a floor's battle and its
// star rewards, Next / RePlay between floors, and the endless run's waves and kill count.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests : Play
{
    /// <summary>
    /// Fight runs until this turns false, i.e. until the battle has left the playing state.
    /// </summary>
    static bool Playing() => GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing;

    /// <summary>Tower progress: the player's level and the highest floor open (0 = the first).</summary>
    static void Progress(int level, int indexTower)
    {
        // Passed to Arrive as its prefs callback in the tests below, so the progress is saved
        // before the scene reads it.
        PlayerPrefs.SetInt("levelnv", level);
        PlayerPrefs.SetInt("indexTower", indexTower);
    }

    /// <summary>Opens the tower panel and climbs to that floor (1 = the first) through its popup's
    /// Fight and the loading screen.</summary>
    static void Climb(int floor)
    {
        Tap("MenuControl", "EndLessMode");
        Tap("UILevelTower@floor" + floor, "OnChose");
        Tap("SelectLevelControl", "Play", "true");
        // The 2.2 s wait covers the loading screen; the assert stops the test at once if the
        // battle scene did not load.
        Engine.Wait(2.2f);
        Assert.Equal("GamePlay", Engine.SceneName);
    }

    /// <summary>
    /// Floors here are 0-based, so Stars(4) reads the three star keys of floor 5.
    /// </summary>
    static int[] Stars(int floor) => Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetInt("startower" + floor + "-" + i)).ToArray();

    [Fact]
    public void TheTowerOpensFromLevelTenListsItsFloorsAndStartsTheChosenOne()
    {
        Arrive(prefs: () => { Progress(9, 2); PlayerPrefs.SetInt("startower0-0", 1); PlayerPrefs.SetInt("startower0-2", 1); });
        Tap("MenuControl", "EndLessMode");
        // At level 9 the tower refuses with the notice; setting level 10 opens it.
        Assert.False(MenuControl.Instance.TowerPanel.activeSelf);
        Assert.True(MenuControl.Instance.notiEndless.gameObject.activeSelf);
        PlayerPrefs.SetInt("levelnv", 10);
        Tap("MenuControl", "EndLessMode");
        var floors = TowerControl.Instance.floors;
        Assert.Equal(21, floors.Length);
        // Floor 1 has stars 0 and 2 saved, so its label carries two star sprites; floors 2 and 4
        // have none.
        Assert.Equal(new[] { "Level 1<sprite=8><sprite=8>", "Level 2", "Level 4" }, new[] { 0, 1, 3 }.Select(i => floors[i].levelText.text));
        // With indexTower at 2, the first three floors use background sprite 0 and the fourth uses
        // sprite 1.
        Assert.Equal(new[] { 0, 0, 0, 1 }, floors.Take(4).Select(f => Array.IndexOf(f.sprBg, f.bg.sprite)));

        Climb(3);
        // Floor 3 costs 10 stamina (150 − 10 = 140) and is saved 0-based as selecttower 2.
        Assert.Equal((140f, 2), (PlayerPrefs.GetFloat("stamina"), PlayerPrefs.GetInt("selecttower")));
        Assert.Equal(GameStatesControl.GameType.tower, GameStatesControl.Instance.gameType);
        Assert.Equal((3, "tower", 20), (WaveInfo.Instace.indexMap, WaveInfo.Instace.modeMap, WaveManager.Instance.level));
        Assert.Equal(new[] { "地狱 Tower 3", "阶段 1", "波次 1/1" }, new[] { "TopUi/modeplay", "TopUi/startTower", "TopUi/wave" }.Select(Label));
        Engine.Wait(3.1f);
        Assert.Equal("2:57", Label("TopUi/Timeobj"));
        Assert.Equal(4, WaveManager.Instance.ListEBase.Count);
    }

    [Fact]
    public void ClearingEveryMiniWaveWinsTheFloorPaysItsStarsAndUnlocksTheNext()
    {
        Arrive(prefs: () => Progress(40, 4));
        Climb(5);
        Fight(() => !Playing());
        Assert.Equal((GameStatesControl.GameState.win, "击杀: 9"), (GameStatesControl.Instance.gameState, Label("TopUi/misson")));
        Engine.Wait(6);
        var won = Find<winUiControl>().Star.Select(s => s.activeSelf ? 1 : 0).ToArray();
        Assert.Equal(new[] { "通关", "受到伤害少于15%HP.", "受到伤害少于5%HP." }, new[] { 1, 2, 3 }.Select(i => Label("Win/mission" + i)));
        Assert.Equal(won, Stars(4));
        // The first star is always earned; each star after it pays 30 or 40 gems, e.g. all three
        // pay 70. Winning the frontier floor moves indexTower from 4 to 5.
        Assert.Equal((1, 30 * won[1] + 40 * won[2], 5), (won[0], (int)PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetInt("indexTower")));
        Assert.Equal((4, 0), (AddGearControl.listwing.listwing.Single().TypeGear, AddGearControl.listwing.listwing[0].indexImage));
        Assert.Equal(150, PlayerPrefs.GetFloat("gold"));

        Tap("GameManager", "HomeNotSL");
        Engine.Wait(2.2f);
        Tap("MenuControl", "EndLessMode");
        // Back on the panel, floor 5 shows one star sprite per star earned, and floor 6 switches
        // to background sprite 0.
        Assert.Equal("Level 5" + string.Concat(Enumerable.Repeat("<sprite=8>", won.Sum())), TowerControl.Instance.floors[4].levelText.text);
        Assert.Same(TowerControl.Instance.floors[5].sprBg[0], TowerControl.Instance.floors[5].bg.sprite);
    }

    [Fact]
    public void AStarPaysOnlyTheFirstTimeAndOnlyTheFrontierFloorMovesTheTowerOn()
    {
        Arrive(prefs: () => { Progress(10, 3); for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("startower0-" + i, 1); });
        Climb(1);
        Fight(() => !Playing());
        Engine.Wait(6);
        // All stars of floor 1 were already saved, so a win pays no gems, hides all reward slots,
        // and leaves the frontier at 3.
        Assert.Equal((0f, 3), (PlayerPrefs.GetFloat("gem"), PlayerPrefs.GetInt("indexTower")));
        Assert.All(Find<winUiControl>().rewaredEndGame, r => Assert.False(r.gameObject.activeSelf));
        Assert.Equal(new[] { 1, 1, 1 }, Stars(0));
    }

    [Fact]
    public void NextClimbsForTwentyStaminaUpToTheLastFloorAndRePlayRepeatsIt()
    {
        Arrive(prefs: () => Progress(10, 20));
        Climb(20);
        Tap("GameManager", "Next");
        Engine.Wait(2.2f);
        // Next costs 20 stamina (140 → 120) and moves from floor 20 to 21.
        Assert.Equal((120f, 20, 21), (PlayerPrefs.GetFloat("stamina"), PlayerPrefs.GetInt("selecttower"), WaveInfo.Instace.indexMap));
        Tap("GameManager", "Next");
        Engine.Frame();
        // On the last floor Next only shows the notice and charges nothing.
        Assert.True(InitUIPlayerControl.Instance.notisl.gameObject.activeSelf);
        Assert.Equal((120f, 20), (PlayerPrefs.GetFloat("stamina"), PlayerPrefs.GetInt("selecttower")));
        Tap("GameManager", "RePlay", "GamePlay");
        Engine.Wait(2.2f);
        // RePlay costs 20 more (120 → 100) and repeats floor 21, which has three waves.
        Assert.Equal((100f, 21, 3), (PlayerPrefs.GetFloat("stamina"), WaveInfo.Instace.indexMap, WaveManager.Instance.listWave.Count));
    }

    [Fact]
    public void AFloorOpensItsPopupOverThePanelWhoseFightStartsItWithTheArmedPowerUp()
    {
        Arrive(prefs: () => { Progress(10, 2); PlayerPrefs.SetInt("startower1-2", 1); PlayerPrefs.SetInt("powerupAttack", 1); });
        Tap("MenuControl", "EndLessMode");
        Tap("UILevelTower@floor2", "OnChose");
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        // The back key closes only the floor popup; the tower panel stays open.
        Assert.Equal((false, true), (MenuControl.Instance.popup.gameObject.activeSelf, MenuControl.Instance.TowerPanel.activeSelf));
        Tap("UILevelTower@floor2", "OnChose");
        var popup = Find<PopUpSlLevelControl>();
        Assert.Equal("TOWER 2", popup.txtLevel.text);
        Assert.Equal(new[] { "通关.", "受到伤害少于15%HP.", "受到伤害少于5%HP." }, popup.textMission.Select(t => t.text));
        // Floor 2 reads its stars from startower1-*, so only the third mission shows as done.
        Assert.Equal(new[] { false, false, true }, popup.starMission.Select(s => s.activeSelf));
        Tap("PopUpSlLevelControl", "OnPOwerAttack");
        Tap("SelectLevelControl", "Play", "true");
        Engine.Wait(2.2f);
        // The armed attack power-up is used up on start (1 → 0), next to the usual 10-stamina
        // cost.
        Assert.Equal(("GamePlay", 2, 140f, 0), (Engine.SceneName, WaveInfo.Instace.indexMap, PlayerPrefs.GetFloat("stamina"), PlayerPrefs.GetInt("powerupAttack")));
        // Damage is the level-10 base times 1.2, compared to three decimal places.
        Assert.Equal(Hero.CalculatorBaseDamage(10) * 1.2f, Hero.OriDamage, 3);
    }

    [Fact]
    public void AFloorAboveTheFrontierOrWithoutTheStaminaDoesNotStart()
    {
        Arrive(prefs: () => Progress(10, 1));
        Tap("MenuControl", "EndLessMode");
        Tap("UILevelTower@floor3", "OnChose");
        // indexTower 1 opens floors up to 2, so floor 3's popup does not open.
        Assert.False(MenuControl.Instance.popup.gameObject.activeSelf);
        // 150 − 145 leaves 5, too little for a floor, so Play stays on the menu, takes nothing,
        // and shows the prompt.
        StaminaControl.Instance.changeStamina(-145);
        Tap("UILevelTower@floor2", "OnChose");
        Tap("SelectLevelControl", "Play", "true");
        Engine.Wait(2.2f);
        Assert.Equal(("Menu", 5f), (Engine.SceneName, PlayerPrefs.GetFloat("stamina")));
        Assert.True(MenuControl.Instance.outOff.gameObject.activeSelf);
    }

    [Fact]
    public void TheEndlessRunSendsWaveAfterWaveAndCountsTheKills()
    {
        Arrive(prefs: () => Progress(10, 0));
        // Endless mode is set directly and its scene is loaded through CallNext instead of the
        // tower panel.
        GameStatesControl.Instance.gameType = GameStatesControl.GameType.endless;
        PlayerPrefs.SetString("nextscenes", "GamePlay");
        LoadingControl.Instance.CallNext();
        Engine.Wait(5);
        var run = EndLessMode.Instance;
        Assert.Equal(("endless", 1, 4), (WaveInfo.Instace.modeMap, run.wave, WaveManager.Instance.ListEBase.Count));
        Fight(() => run.countKill == 4);
        Assert.Equal("击杀: 4", Label("TopUi/misson"));
        Engine.Wait(4.5f);
        Assert.Equal(2, run.wave);
        Assert.Equal(6, WaveManager.Instance.ListEBase.Count);
        // Wave 2 has six enemies; each one's OriHp is 60 or 150 times 11 to the power 1.2,
        // rounded.
        Assert.All(WaveManager.Instance.ListEBase, e => Assert.Contains(e.OriHp, new[] { 60f, 150f }.Select(h => Mathf.Round(h * Mathf.Pow(11, 1.2f)))));
        Assert.True(Playing());
    }
}
