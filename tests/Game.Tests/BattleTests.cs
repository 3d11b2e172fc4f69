// The battle (issue 7): set-up, controls, waves, hits, kills and drops, level-up, win and lose, the
// end panels, the sale offer, the boss, the intro tutorial and try mode, played through the HUD.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    /// <summary>
    /// Reads the singleton's state on every access, so the conditions handed to Fight see the state
    /// as it changes from frame to frame rather than a value captured once.
    /// </summary>
    static GameStatesControl.GameState State => GameStatesControl.Instance.gameState;

    /// <summary>
    /// Holds a direction button for a number of seconds. The On and Out buttons are tapped as a
    /// press and release pair; a hero left holding On keeps moving into the next step.
    /// </summary>
    static void Walk(string dir, float seconds)
    {
        Tap("InitUIPlayerControl", "On" + dir + "Bt");
        // With the HUD test's figures, the hero covers about 5 units a second: one second from x =
        // -5 ends near 0.
        Engine.Wait(seconds);
        Tap("InitUIPlayerControl", "Out" + dir + "Bt");
        // One frame after the release lets the hero stop before the caller reads its position or
        // state.
        Engine.Frame();
    }

    /// <summary>Walks on until the first wave has come; its nearest enemy.</summary>
    static EnemyBase FirstWave()
    {
        // 1.8 seconds of walking from the start carries the hero past the point where the first
        // wave is triggered, as the wave test checks. The 3-second wait lets all four of its
        // enemies appear before the nearest is taken.
        Walk("Right", 1.8f);
        Engine.Wait(3);
        return Nearest();
    }

    /// <summary>Walks up to the enemy and turns to face it, without attacking.</summary>
    static void Reach(EnemyBase e) => Fight(() => Math.Abs(e.transform.position.x - Hero.transform.position.x) < 1.5f
        && (e.transform.position.x - Hero.transform.position.x) * Hero.transform.right.x > 0, 10, false);

    /// <summary>
    /// The prefs are set in Arrive's callback. The expected damage 20 + 2*5 + 2*3*1/2f is 20 + 10 +
    /// 3 = 33; the last term is float division, so 6 / 2 gives exactly 3.
    /// </summary>
    [Fact]
    public void BattleStartsWithTheSelectedMapAndTheSavedHero()
    {
        Arrive("GamePlay", () => { PlayerPrefs.SetString("selectmap", "mapnormal12"); PlayerPrefs.SetInt("indexbody", 2); PlayerPrefs.SetFloat("attacks", 2); });
        Assert.Equal("Player2", Hero.name);
        Assert.IsType<HeroControl>(Hero);
        Assert.Equal(new Vector3(-5, -1.7f, -1), Hero.transform.position);
        Assert.Equal(20 + 2 * 5 + 2 * 3 * 1 / 2f, Hero.OriDamage);
        Assert.Equal((12, "normal", 12), (WaveInfo.Instace.indexMap, WaveInfo.Instace.modeMap, WaveManager.Instance.level));
        Assert.Equal("普通 2-2", Label("TopUi/modeplay"));
        Assert.Equal("Dark Legend", Label("TopUi/name"));
        Assert.Equal("血量: 200/200", Label("TopUi/hp/text"));
        // The map is recorded at battle start under lose3times. This is the record the third-loss
        // tip test builds on.
        Assert.Equal("mapnormal12", PlayerPrefs.GetString("lose3times"));
        Assert.Equal(GameStatesControl.GameState.playing, State);
        Assert.Equal(HeroControl.PlayerState.idle, Hero.playerState);
    }

    /// <summary>
    /// ulskill2 set to 0 leaves the second skill locked, so the test expects OnSkill2 to be ignored
    /// while OnSkill1 still casts.
    /// </summary>
    [Fact]
    public void HudButtonsMoveJumpDashAndCastTheUnlockedSkills()
    {
        Arrive("GamePlay", () => PlayerPrefs.SetInt("ulskill2", 0));
        Walk("Right", 1);
        Assert.InRange(Hero.transform.position.x, -0.2f, 0.1f);
        Assert.Equal(HeroControl.PlayerState.idle, Hero.playerState);
        Tap("InitUIPlayerControl", "OnJumpBt");
        Engine.Wait(0.3f);
        // 0.3 s after the jump the hero must be above -1, and 2 s later back on the ground at -1.7
        // to two decimals.
        Assert.True(Hero.transform.position.y > -1);
        Engine.Wait(2);
        Assert.Equal(-1.7f, Hero.transform.position.y, 2);
        Tap("InitUIPlayerControl", "DashBt");
        Engine.Wait(0.5f);
        // Half a second of dash takes the hero from about 0 to about 3.
        Assert.Equal(3, Hero.transform.position.x, 0);
        Tap("InitUIPlayerControl", "DashBt");
        // A second tap right after the first leaves the count at 1; only after the 3-second wait
        // does another tap raise it to 2.
        Assert.Equal(1, Hero.countDash);
        Engine.Wait(3);
        Tap("InitUIPlayerControl", "DashBt");
        Assert.Equal(2, Hero.countDash);
        Engine.Wait(1);
        Tap("InitUIPlayerControl", "OnSkill2");
        Assert.NotEqual("Skill2", Hero.anim.currentState);
        Tap("InitUIPlayerControl", "OnSkill1");
        Assert.Equal("Skill1", Hero.anim.currentState);
        // Skill1 sets the current damage to three times the fresh hero's base of 20, so 60.
        Assert.Equal(20 * 3, Hero.CurrentDame);
        Engine.Wait(1);
        // One second later a second Skill1 tap must not put the hero back into the Skill1 state.
        Tap("InitUIPlayerControl", "OnSkill1");
        Assert.NotEqual("Skill1", Hero.anim.currentState);
    }

    /// <summary>
    /// Nothing spawns while the hero stands still: after a second the enemy list is empty and
    /// GameManager's go object is still active. The walk deactivates it and locks the camera limits
    /// to 3 and 4.
    /// </summary>
    [Fact]
    public void WavesStartAsTheHeroAdvancesAndTheTimerRuns()
    {
        Arrive("GamePlay");
        Engine.Wait(1);
        Assert.Empty(WaveManager.Instance.ListEBase);
        Assert.True(GameManager.Instance.go.activeSelf);
        Walk("Right", 1.8f);
        Assert.False(GameManager.Instance.go.activeSelf);
        Assert.Equal((3f, 4f), (CameraControl.Instance.minX, CameraControl.Instance.MaxX));
        Engine.Wait(3);
        Assert.Equal(4, WaveManager.Instance.ListEBase.Count);
        // Every enemy must lie between 3 - 3.375 + 1 = 0.625 and 4 + 3.375 - 1 = 6.375. That is
        // one unit inside 3.375 either side of the camera limits.
        Assert.All(WaveManager.Instance.ListEBase, e => Assert.InRange(e.transform.position.x, 3 - 3.375f + 1, 4 + 3.375f - 1));
        Assert.Equal("波次 1/2", Label("TopUi/wave"));
        Assert.Equal("击杀敌人: 0/4", Label("TopUi/misson"));
        // 2:57 matches the three seconds waited after the walk that started the wave.
        Assert.Equal("2:57", Label("TopUi/Timeobj"));
        Walk("Right", 2);
        // Walking right is capped at 4 + 3.375 - 0.5 = 6.875, half a unit inside the right edge of
        // the span the enemies use.
        Assert.Equal(4 + 3.375f - 0.5f, Hero.transform.position.x);
    }

    /// <summary>
    /// attack1value 50 gives a 1.5 multiplier. The first hit does 20 * 1 * 1.5 = 30, so the enemy
    /// loses 30 and the newest normal damage label reads "30".
    /// </summary>
    [Fact]
    public void HitsDealComboDamageWithCritsAndTheComboCounter()
    {
        Arrive("GamePlay", () => PlayerPrefs.SetFloat("attack1value", 50));
        var e = FirstWave();
        Reach(e);
        Tap("InitUIPlayerControl", "OnAttackBt");
        Engine.Frame();
        Assert.Equal(20 * 1f * 1.5f, Hero.CurrentDame);
        Assert.Equal(e.OriHp - 30, e.hp);
        Assert.Equal("30", Engine.FindAll<hpControl>().Last(h => h.name == "TextHpnormal").t.text);
        Engine.Wait(0.4f);
        // Holding attack steps the combo multiplier from 1 to 1.1 after 0.4 s and to 1.5 after a
        // further 0.35 s. At 1.5 the damage is 20 * 1.5 * 1.5 = 45.
        Assert.Equal(20 * 1.1f * 1.5f, Hero.CurrentDame, 3);
        Engine.Wait(0.35f);
        Assert.Equal(20 * 1.5f * 1.5f, Hero.CurrentDame, 3);
        Tap("InitUIPlayerControl", "OutAttackBt");
        // By the release the combo counter shows between 3 and 9 hits.
        Assert.Matches("^[3-9] hit!$", Engine.Texts(GameObject.Find("HitText")).First().text);
        PlayerPrefs.SetFloat("Passiveskill3value", 100);
        // Passiveskill3value 100 is only read when GetInforPlayer runs again. A crit label is then
        // expected, showing twice the current damage rounded to a whole number.
        Hero.GetInforPlayer();
        Fight(() => Engine.FindAll<hpControl>().Any(h => h.name == "TextHpCrits"), 5);
        Assert.Equal(Hero.CurrentDame * 2, float.Parse(Engine.FindAll<hpControl>().First(h => h.name == "TextHpCrits").t.text), 0);
    }

    /// <summary>
    /// With both prefs at 100 the first crit records 20 * 2 * 2 = 80.
    /// </summary>
    [Fact]
    public void TheLargestCritStaysTheProfilesMaxCritDamage()
    {
        Arrive("GamePlay", () => { PlayerPrefs.SetFloat("Passiveskill3value", 100); PlayerPrefs.SetFloat("attack1value", 100); });
        FirstWave();
        Fight(() => PlayerPrefs.HasKey("MaxCritDamage"), 10);
        Assert.Equal(20 * 2 * 2, PlayerPrefs.GetFloat("MaxCritDamage"));
        // Lowering attack1value must not lower the record: a later crit label below 80 appears,
        // yet MaxCritDamage stays 80.
        PlayerPrefs.SetFloat("attack1value", 0);
        Fight(() => Engine.FindAll<hpControl>().Any(h => h.name == "TextHpCrits" && float.Parse(h.t.text) < 80), 10);
        Assert.Equal(80, PlayerPrefs.GetFloat("MaxCritDamage"));
    }

    /// <summary>
    /// Fight's last argument false keeps the hero from attacking. An enemy hit must cost 10 - 5 = 5
    /// hp, taking 200 to 195, and the HUD text must follow.
    /// </summary>
    [Fact]
    public void EnemyHitsTakeHpLessTheShieldUntilTheHeroDiesAndLoses()
    {
        Arrive("GamePlay", () => PlayerPrefs.SetFloat("countlose", 0));
        Walk("Right", 1.8f);
        Fight(() => Hero._hp < Hero.hp, 20, false);
        Assert.Equal(200 - (10 - 5), Hero._hp);
        Assert.Equal("血量: 195/200", Label("TopUi/hp/text"));
        Fight(() => State != GameStatesControl.GameState.playing, 200, false);
        Assert.Equal(GameStatesControl.GameState.gameover, State);
        Assert.Equal("Die", Hero.anim.currentState);
        // The lose panel comes 2.5 s after death. On a first loss countlose goes from 0 to 1 and
        // no end-game tip appears.
        Engine.Wait(2.5f);
        Assert.True(Find<LoseUiControl>() != null);
        Assert.Equal(1, PlayerPrefs.GetInt("countlose"));
        Assert.Null(Find<notiEndgame>());
    }

    /// <summary>
    /// With countlose at 2 this loss is the third in a row. Cutting the countdown to 2 s makes the
    /// timer end the battle within 2.2 s while the hero is still alive.
    /// </summary>
    [Fact]
    public void TheThirdLossInARowOnAMapShowsATipAndATimeOutLosesToo()
    {
        Arrive("GamePlay", () => PlayerPrefs.SetInt("countlose", 2));
        Walk("Right", 1.8f);
        WaveManager.Instance.timeCountDown = 2;
        Engine.Wait(2.2f);
        Assert.Equal(GameStatesControl.GameState.gameover, State);
        // The end text uses sprite 2 of the HUD's text animation for this loss.
        Assert.Same(InitUIPlayerControl.Instance.textAnim.spr[2], Find<TextEndControl>().anh.sprite);
        Engine.Wait(2.5f);
        Assert.True(Find<LoseUiControl>() != null);
        // The third loss resets the count to 0 and shows the tip about dashing.
        Assert.Equal(0, PlayerPrefs.GetInt("countlose"));
        Assert.Equal("您好像不喜欢使用冲刺.冲刺可以躲避伤害,请多多使用.", Find<notiEndgame>().t.text);
    }

    /// <summary>
    /// Kills add onto the saved 5, and the time played is expected between 5 and 30 seconds after
    /// this short battle.
    /// </summary>
    [Fact]
    public void ALostBattleCountsItsKillsAndTimeInTheProfile()
    {
        Arrive("GamePlay", () => PlayerPrefs.SetFloat("enemykilled", 5));
        FirstWave();
        Fight(() => GameManager.Instance.countEDie > 0, 20);
        WaveManager.Instance.timeCountDown = 1;
        Engine.Wait(4);
        Assert.True(Find<LoseUiControl>() != null);
        Assert.Equal(5 + GameManager.Instance.countEDie, PlayerPrefs.GetFloat("enemykilled"));
        Assert.InRange(PlayerPrefs.GetFloat("timeplayed"), 5, 30);
    }

    /// <summary>
    /// Passiveskill1value 50 gives the 1.5 gold factor applied to picked-up coins below.
    /// </summary>
    [Fact]
    public void AKillGivesExpASoulGoldAndTheFirstGearAndPickingThemUpPays()
    {
        Arrive("GamePlay", () => PlayerPrefs.SetFloat("Passiveskill1value", 50));
        var e = FirstWave();
        Fight(() => e.enemyState == EnemyBase.EnemyState.die, 20);
        int kills = GameManager.Instance.countEDie;
        // Calling die and DieCall again on an enemy that is already dead must not count the kill
        // twice.
        e.die();
        e.DieCall();
        Assert.Equal(kills, GameManager.Instance.countEDie);
        Assert.Equal(kills * e.expValue, PlayerPrefs.GetFloat("exp"));
        Assert.Equal("击杀敌人: " + kills + "/4", Label("TopUi/misson"));
        Assert.NotEmpty(Engine.FindAll<soulControl>());
        var r = WaveManager.Instance.rewaredNormal;
        // Each kill drops one coin worth expValue * 0.05 * scalegold * scaleExp. The saved gold is
        // kills times that times 1.5.
        float coin = e.expValue * 0.05f * r.scalegold * r.scaleExp;
        Assert.Equal(kills, Engine.FindAll<goldControl>().Count());
        var drop = Find<GearInGameControl>();
        // The drop is expected on the gold layer after a second, before Collect walks over it.
        Engine.Wait(1);
        Assert.Equal("gold", LayerMask.LayerToName(drop.gameObject.layer));
        Collect();
        Assert.Equal(kills * coin * 1.5f, PlayerPrefs.GetFloat("gold"), 3);
        Assert.Equal(kills * coin * 1.5f, GameManager.Instance.goldLevel, 3);
        Assert.Single(GameManager.Instance.gbase);
        // The first scheduled gear is type 0 with image 1.
        Assert.Equal((0, 1), (GameManager.Instance.gbase[0].TypeGear, GameManager.Instance.gbase[0].indexImage));
    }

    /// <summary>
    /// Level 5 needs 2127 exp and 2124 are saved, so the first kill crosses the threshold. The
    /// skill points go from 1 to 3 and the second skill unlocks.
    /// </summary>
    [Fact]
    public void ExpPastTheThresholdLevelsUpAndUnlocksTheNextSkill()
    {
        Arrive("GamePlay", () => { PlayerPrefs.SetInt("levelnv", 5); PlayerPrefs.SetFloat("exp", 2124); PlayerPrefs.SetInt("skillpoint", 1); });
        Assert.Equal("经验: 2124/2127", Label("TopUi/exp/text"));
        Walk("Right", 1.8f);
        Fight(() => GameManager.Instance.countEDie > 0, 20);
        Assert.Equal(6, PlayerPrefs.GetInt("levelnv"));
        Assert.Equal((3, 1), (PlayerPrefs.GetInt("skillpoint"), PlayerPrefs.GetInt("ulskill2")));
        // The surplus carries over. For example, a battle gain of 10 exp leaves 2124 + 10 - 2127 =
        // 7.
        Assert.Equal(2124 + GameManager.Instance.exp - 2127, PlayerPrefs.GetFloat("exp"));
        Assert.Equal("6", Label("TopUi/ava/level"));
        Assert.Equal("LEVEL UP", Label("levelup(Clone)"));
        // The level-up text is shown, but no LevelUpControl panel is open during the battle.
        Assert.Null(Find<LevelUpControl>());
    }

    /// <summary>The saved stars of a normal level: each mission's, then the total.</summary>
    static int[] Stars(int n) => new[] { "countStarmapnormal" + n + "-1", "countStarmapnormal" + n + "-2", "countStarmapnormal" + n + "-3", "countStarnormal" + n }
        .Select(k => PlayerPrefs.GetInt(k)).ToArray();

    /// <summary>
    /// Arriving with AutoPlay armed shows the button and clears the saved autoplay pref to 0. The
    /// loop gives the hero at most 5400 frames to win alone.
    /// </summary>
    [Fact]
    public void AnArmedAutoPlayFightsTheLevelAndItsButtonSwitchesItOff()
    {
        Arrive("GamePlay", () => { PowerUpControl.AutoPlay = true; PlayerPrefs.SetInt("autoplay", 1); });
        Assert.True(InitUIPlayerControl.Instance.AutoPlayBt.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("autoplay"));
        for (int i = 0; i < 90 * 60 && State == GameStatesControl.GameState.playing; i++) Engine.Frame();
        Assert.Equal(GameStatesControl.GameState.win, State);
        Tap("InitUIPlayerControl", "ChangeAutoPlay");
        Assert.False(Hero.AutoPlay);
    }

    /// <summary>
    /// Wins the default or prefs-chosen level by fighting. The 6-second wait leaves time for the
    /// win panel to appear.
    /// </summary>
    static void Win(Action prefs = null)
    {
        Arrive("GamePlay", prefs);
        Fight(() => State != GameStatesControl.GameState.playing);
        Assert.Equal(GameStatesControl.GameState.win, State);
        Engine.Wait(6);
    }

    /// <summary>
    /// tur is set after the title has loaded. Three tutorial clicks and 2.2 s later the battle has
    /// started with 140 stamina.
    /// </summary>
    [Fact]
    public void TheGuidedTutorialLeadsANewPlayerThroughTheFirstBattleToWearTheGearAndUpgrade()
    {
        Engine.LoadScene("Title");
        Engine.Frames(1);
        PlayerPrefs.SetInt("tur", 1);
        Tap("tabtostartControl", "DownNow");
        Engine.Wait(3);
        for (int i = 0; i < 3; i++) Tap("TutorialMenu", "ClickButton");
        Engine.Wait(2.2f);
        Assert.Equal(("GamePlay", 140f), (Engine.SceneName, PlayerPrefs.GetFloat("stamina")));
        Fight(() => State != GameStatesControl.GameState.playing);
        Engine.Wait(6);
        Tap("TutorialMenu", "ClickButton");
        Engine.Wait(2.2f);
        // After the battle the menu opens with ftur at 4 and the inventory shown. The later clicks
        // must select the first weapon and open the character panel.
        Assert.Equal(("Menu", 4), (Engine.SceneName, PlayerPrefs.GetInt("ftur")));
        Assert.True(MenuControl.Instance.UIInventory.activeInHierarchy);
        Tap("TutorialMenu", "ClickButtonSkip");
        for (int i = 0; i < 5; i++) Tap("TutorialMenu", "ClickButton");
        Assert.True(AddGearControl.listweapon.listweapon[0].isSelect);
        Assert.True(MenuControl.Instance.CharacterPanel.gameObject.activeSelf);
        Tap("TutorialMenu", "ClickButtonSkip");
        Engine.Frames(1);
        // The last skip removes the tutorial one frame later.
        Assert.Null(Find<TutorialMenu>());
    }

    /// <summary>
    /// The default level has 2 waves of 4 enemies, so 8 kills are saved. All three stars go to each
    /// mission's key and a total of 3 goes to countStarnormal1.
    /// </summary>
    [Fact]
    public void ClearingTheLastWavePaysTheMapUnlocksTheNextLevelAndSavesTheStars()
    {
        Win();
        var panel = Find<winUiControl>();
        Assert.Equal(3, panel.Star.Count(s => s.activeSelf));
        // The level pays 110 gold on top of the coins picked up in the battle, and 105 exp, which
        // lifts the hero to level 3.
        Assert.Equal(110 + GameManager.Instance.goldLevel, PlayerPrefs.GetFloat("gold"), 3);
        Assert.EndsWith("(+105)", Label("Win/exp"));
        Assert.EndsWith("(+110)", Label("Win/gold"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelnv"));
        Assert.Equal("Lv.3", Label("LevelUp/obj/lv"));
        // Winning level 1 unlocks level 2 and selects it.
        Assert.Equal(2, PlayerPrefs.GetInt("unlocklevelnormal"));
        Assert.Equal("mapnormal2", PlayerPrefs.GetString("selectmap"));
        Assert.Equal(new[] { 1, 1, 1, 3 }, Stars(1));
        Assert.Equal(8, PlayerPrefs.GetFloat("enemykilled"));
        Assert.InRange(PlayerPrefs.GetFloat("timeplayed"), 10, 60);
        Assert.Equal("幻影之剑", Label("Win/do1/name"));
        Assert.Equal("免费道具", Label("Win/do2/name"));
        Assert.Equal("120秒内通关.", Label("Win/mission2"));
        Assert.Null(Find<SaleInventoryIngame>());
    }

    /// <summary>
    /// Waiting 121 s before walking misses the 120-second mission. Dropping to 85% hp or below
    /// misses another, so only the first star is lit.
    /// </summary>
    [Fact]
    public void SlowOrCostlyWinsMissThoseStarsButKeepTheBestEarned()
    {
        Arrive("GamePlay", () => { PlayerPrefs.SetString("selectmap", "mapnormal3"); PlayerPrefs.SetInt("levelnv", 3); PlayerPrefs.SetInt("unlocklevelnormal", 7); PlayerPrefs.SetInt("countStarmapnormal3-2", 1); });
        Engine.Wait(121);
        Walk("Right", 1.8f);
        Fight(() => Hero._hp <= Hero.hp * 0.85f, 60, false);
        Fight(() => State != GameStatesControl.GameState.playing);
        Engine.Wait(5);
        Assert.Equal(new[] { true, false, false }, Find<winUiControl>().Star.Select(s => s.activeSelf));
        // Mission 2's saved star stays 1 from before, so the total is 2. The higher unlock of 7
        // stays, while the selected map still moves on to 4.
        Assert.Equal(new[] { 1, 1, 0, 2 }, Stars(3));
        Assert.Equal(7, PlayerPrefs.GetInt("unlocklevelnormal"));
        Assert.Equal("mapnormal4", PlayerPrefs.GetString("selectmap"));
    }

    [Theory]
    [InlineData("Next", 2)]
    [InlineData("RePlay", 1)]
    public void NextAndReplayPayStaminaAndLoadTheirLevel(string button, int level)
    {
        Win();
        Tap("GameManager", button, button == "RePlay" ? "GamePlay" : null);
        // Both buttons leave 140 stamina, and after 2 s the battle runs on the next level for Next
        // or the same level for RePlay.
        Assert.Equal(140, PlayerPrefs.GetFloat("stamina"));
        Engine.Wait(2);
        Assert.Equal(("GamePlay", level), (Engine.SceneName, WaveInfo.Instace.indexMap));
    }

    [Fact]
    public void EndPanelButtonsGoBackToTheMenuPanelTheyName()
    {
        // With 5 stamina left, Next stays in GamePlay, keeps the 5 stamina, records GamePlay as
        // the next scene and leaves time running.
        Arrive("GamePlay", () => StaminaControl.Instance.changeStamina(-145));
        Tap("GameManager", "Next");
        Engine.Wait(1.5f);
        Assert.Equal(("GamePlay", 5f, "GamePlay"), (Engine.SceneName, PlayerPrefs.GetFloat("stamina"), PlayerPrefs.GetString("nextscenes")));
        Assert.Equal(1, Time.timeScale);
        foreach (var b in new[] { "Home", "Upgrade", "Skill", "Inventory" }) Tap("GameManager", b);
        // Each end-panel button raises its own menu flag. Afterwards the next scene is Menu and
        // time is stopped.
        Assert.Equal((true, true, true, true), (MenuControl.slm, MenuControl.openUpgrade, MenuControl.openskill, MenuControl.openinventory));
        Assert.Equal(("Menu", 0f), (PlayerPrefs.GetString("nextscenes"), Time.timeScale));
    }

    [Fact]
    public void AHeroWearingTwoPiecesOfASetIsOfferedTheThirdAtTheEndAndItsBuyIsUnpaid()
    {
        Arrive("GamePlay");
        // A weapon and a helmet from set 4 and set 5 are created, added and worn, then the hero
        // re-reads its stats before the timed-out loss.
        var weapon = CreateGearControl.Instance.CreateGear(4, 0);
        var helmet = CreateGearControl.Instance.CreateGear(5, 1);
        AddGearControl.AddGear(weapon);
        AddGearControl.AddGear(helmet);
        AddGearControl.EquidWeapon(weapon, null);
        AddGearControl.EquidHelmet(helmet, null);
        Hero.GetInforPlayer();
        Walk("Right", 1.8f);
        WaveManager.Instance.timeCountDown = 1;
        Engine.Wait(4);
        var sale = Find<SaleInventoryIngame>();
        // The lose panel offers the missing body armour of the yellow set under product salearmor2
        // for 1.99 $.
        Assert.Equal(("您想要黄色套装的盔甲吗", "salearmor2", "1.99 $"), (sale.tms.text, sale.idProduct, sale.priceText.text));
        Tap("SaleInventoryIngame", "Buy");
        // Buy completes no purchase here: no body armour is added and the reward object stays
        // hidden.
        Assert.Empty(AddGearControl.listbody.listbody);
        Assert.False(sale.rewardedObj.activeSelf);
    }

    /// <summary>
    /// The boss banner stops time: timeScale is 0 and the HP bar starts full. After 1.6 s time runs
    /// again and the banner is gone.
    /// </summary>
    [Fact]
    public void TheBossComesWithItsBannerAndBarAndItsGrabHoldsTheHero()
    {
        Arrive("GamePlay", () => { PlayerPrefs.SetString("selectmap", "mapnormal5"); PlayerPrefs.SetInt("levelnv", 4); });
        Fight(() => Find<Boss3Control>() != null);
        var boss = Find<Boss3Control>();
        Assert.Equal((0f, "BOSS"), (Time.timeScale, Label("UIBoss(Clone)")));
        Assert.Equal(boss.OriHp + "/" + boss.OriHp, Label("BossHp/text"));
        Engine.Wait(1.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("UIBoss(Clone)"));
        Fight(() => Hero.playerState == HeroControl.PlayerState.stun, 30);
        // The grab's damage label is twice the boss damage less the shield, rounded.
        Assert.Contains(Mathf.Round(boss.damage * 2 - Hero.shield) + "", Engine.FindAll<hpControl>().Where(h => h.name == "TextHpPlayer").Select(h => h.t.text));
        Walk("Left", 0.5f);
        // Walking left while stunned must leave the hero at the grabbing skill's x, and the stun
        // ends within 1.2 s.
        Assert.Equal(boss.skill3.transform.position.x, Hero.transform.position.x);
        Engine.Wait(1.2f);
        Assert.NotEqual(HeroControl.PlayerState.stun, Hero.playerState);
        Fight(() => State != GameStatesControl.GameState.playing);
        Assert.Equal(GameStatesControl.GameState.win, State);
        Assert.Null(Find<BossHp>());
    }

    /// <summary>
    /// The scheduled kill numbers from 1 to 8 give one gear each, counted whether picked up or
    /// still lying.
    /// </summary>
    [Fact]
    public void GearDropsOnTheScheduledKillsAtTheTablesOdds()
    {
        Win(() => { PlayerPrefs.SetString("selectmap", "mapnormal2"); PlayerPrefs.SetFloat("enemykilled", 1); });
        var due = WaveManager.Instance.indexdo.Where(i => i >= 1 && i <= 8).Distinct().Count();
        Assert.Equal(due, GameManager.Instance.gbase.Count + Engine.FindAll<GearInGameControl>().Count());
        var imgs = CreateGearControl.Instance.ListImgWeapon.ToList();
        int[] Lying() => new[] { 0, 1, 2, 3 }.Select(k => Engine.FindAll<GearInGameControl>().Count(g => imgs.IndexOf(g.spr.sprite) == k)).ToArray();
        var before = Lying();
        // 400 drops at the origin are tallied by weapon image. The exact total of 400 means each
        // new drop uses one of the first four images.
        for (int i = 0; i < 400; i++) GameManager.Instance.CreateDo(Vector3.zero);
        var made = Lying().Zip(before, (a, b) => a - b).ToArray();
        Assert.Equal(400, made.Sum());
        // The ranges sit around 60%, 30% and 10% of 400, that is 240, 120 and 40, with room for
        // chance. Image 3 is left unchecked.
        Assert.InRange(made[0], 210, 270);
        Assert.InRange(made[1], 95, 145);
        Assert.InRange(made[2], 20, 60);
    }

    [Fact]
    public void TheIntroTutorialWalksThroughItsStepsToTheMenu()
    {
        Engine.LoadScene("Title");
        Engine.Frames(1);
        // The intro tutorial loads its own battle scene with hero 11 and weapon 11.
        Engine.LoadScene("spl");
        Engine.Wait(2.2f);
        Assert.Equal(("GamePlayTur", "Player11", "weapon11"), (Engine.SceneName, Hero.name, Hero.Sword.GetChild(0).name));
        string Say() => TutorialControl.Instance.tttt.text;
        // Seven skips reach the movement hint, and walking right brings the praise line. The
        // following skips and fights step through the lines beginning 酷 and 哇.
        for (int i = 0; i < 7; i++) Tap("TutorialControl", "ClickSkip");
        Assert.True(GameObject.Find("MoveTor") != null);
        Walk("Right", 2);
        Assert.StartsWith("干得好", Say());
        for (int i = 0; i < 5; i++) Tap("TutorialControl", "ClickSkip");
        Fight(() => Say().StartsWith("酷"), 20);
        Tap("TutorialControl", "ClickSkip");
        Fight(() => Say().StartsWith("哇"), 20);
        Tap("TutorialControl", "ClickSkip");
        Tap("TutorialControl", "ClickSkip");
        Engine.Wait(1.5f);
        // A Demon is the nearest enemy 1.5 s after the last skips. The hero then stands without
        // attacking until the line beginning 哦，不 appears.
        Assert.Equal("Demon", Nearest().name);
        Fight(() => Say().StartsWith("哦，不"), 60, false);
        // Waiting out the countdown plus 3 s lets the tutorial's end show. The final skip sets tur
        // to 1, stops time and names Menu as the next scene.
        Engine.Wait(WaveManager.Instance.timeCountDown + 3);
        Tap("TutorialControl", "ClickSkip");
        Assert.Equal(("Menu", 1, 0f), (PlayerPrefs.GetString("nextscenes"), PlayerPrefs.GetInt("tur"), Time.timeScale));
    }

    [Fact]
    public void TryModeLendsTheSetsHeroAgainstEndlessEnemiesUntilHome()
    {
        // Try mode with set 1 lends hero 13 with weapon image 13, which the assertion checks.
        Arrive("GamePlayTry", () => { MenuControl.indexGeartry = 1; GameStatesControl.Instance.gameType = GameStatesControl.GameType.trymode; });
        Assert.Equal(("Player13", 13), (Hero.name, Hero.wp.indexImage));
        Fight(() => Nearest() != null && Nearest().enemyState != EnemyBase.EnemyState.spawn, 10, false);
        var first = Nearest();
        Fight(() => first.enemyState == EnemyBase.EnemyState.die, 20);
        Engine.Wait(2);
        // After the first enemy dies another is present 2 s later. The timer label is empty and
        // the second skill can be cast.
        Assert.NotNull(Nearest());
        Assert.Equal("", Label("TopUi/Timeobj"));
        Tap("InitUIPlayerControl", "OnSkill2");
        Assert.Equal("Skill2", Hero.anim.currentState);
        Tap("GameManager", "HomeNotSL");
        // HomeNotSL returns to the menu and keeps the try set index at 1.
        Assert.Equal(("Menu", 1), (PlayerPrefs.GetString("nextscenes"), MenuControl.indexGeartry));
    }

    [Fact]
    public void ARewardedAdOnTheWinPanelMultipliesTheGoldAndTheExp()
    {
        Win();
        var panel = Find<winUiControl>();
        // The ad multiplier comes from the button's sprite: sprite 0 in the panel's list means x2,
        // sprite 1 means x3.
        int scale = Array.IndexOf(panel.spr, panel.btx2exp.sprite) + 2;
        float gold = PlayerPrefs.GetFloat("gold"), coins = (int)GameManager.Instance.goldLevel, exp = GameManager.Instance.exp;
        int battleExp = int.Parse(Label("Win/exp").Split(' ')[0]);
        Tap("winUiControl", "showAdGold");
        Engine.Frames(1);
        // Gold gains the battle's coins truncated to int times (scale - 1); for x2 that is the
        // coins once more. Exp gains the win label's first number times (scale - 1) in the same
        // way.
        Assert.Equal(gold + coins * (scale - 1), PlayerPrefs.GetFloat("gold"));
        Tap("winUiControl", "showAdExp");
        Engine.Frames(1);
        Assert.Equal(exp + battleExp * (scale - 1), GameManager.Instance.exp);
    }

    [Fact]
    public void AnAdOnTheEndPanelsFreeSlotGivesAGear()
    {
        Win(() => PlayerPrefs.SetFloat("enemykilled", 1));
        // The free slot is the first one after the picked-up gears, so it sits at index
        // gbase.Count.
        var slot = Find<winUiControl>().doG[GameManager.Instance.gbase.Count];
        int Gear() => AddGearControl.listweapon.listweapon.Count + AddGearControl.listhelmet.listhelmet.Count + AddGearControl.listbody.listbody.Count + AddGearControl.listring.listring.Count;
        int before = Gear();
        Tap("UIGearEndGame@" + slot.name, "ShowAds");
        Engine.Frames(2);
        // The ad adds exactly one gear across the four lists and replaces the slot's free-item
        // label.
        Assert.Equal(before + 1, Gear());
        Assert.NotEqual("免费道具", slot.t.text);
    }

    /// <summary>Walks over every coin and gear drop lying on the ground.</summary>
    static void Collect()
    {
        // Up to 600 rounds each walk to the first coin or gear found.
        for (int i = 0; i < 600; i++)
        {
            var item = Engine.FindAll<goldControl>().Select(g => g.transform).Concat(Engine.FindAll<GearInGameControl>().Select(g => g.transform)).FirstOrDefault();
            if (item == null) return;
            // Dividing the distance by 5 uses the walking speed of about 5 units a second.
            Walk(item.position.x > Hero.transform.position.x ? "Right" : "Left", Math.Abs(item.position.x - Hero.transform.position.x) / 5);
            // The extra frame gives the pickup time to remove the item before the next search.
            Engine.Frame();
        }
    }
}
