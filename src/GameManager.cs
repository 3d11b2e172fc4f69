/*
 * Drives one battle scene by loading the selected map, spawning the hero for the current game type
 * and then serving the other scene scripts through the static Instance. Awake picks the map and
 * reads the saved experience, and Start spawns the player and draws the first experience bar, so
 * Start relies on the fields Awake has set. During play, other code calls in to spawn floating
 * numbers, gear drops and experience gains. ChangeExp keeps expLevel and the "exp" PlayerPrefs key
 * in step and handles level-ups. The navigation methods set MenuControl flags or the "nextscenes"
 * key, charge stamina where needed and hand off to LoadingControl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using PathologicalGames;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can only reach this object after its Awake has run; a second
    /// GameManager would replace the reference.
    /// </summary>
    public static GameManager Instance;
    public string[] E;
    public Transform Ca;
    public GameObject go;
    public int indexPlayer;
    public int countEDie;
    public float damageCrital;
    public float ScreenWidth;
    public float ScreenHeight;
    public float goldLevel;
    /// <summary>
    /// Experience already earned toward the next level; it is loaded from the "exp" key in Awake
    /// and saved back after every ChangeExp call.
    /// </summary>
    public float expLevel;
    /// <summary>
    /// Total experience gained in this battle after multipliers; it starts at zero in Awake and
    /// only goes up.
    /// </summary>
    public float exp;
    public Transform Cv1;
    public Transform CV2;
    public GameObject Ava;
    public GameObject ParAva;
    public GameObject ButtonG;
    public GameObject ParButtonG;
    public GameObject TimeTxtObj;
    public GameObject TimeTxtObjPar;
    public BossHp bosHp;
    /// <summary>
    /// Set to true by ChangeExp only when it opens the level-up panel; Start resets it to false.
    /// </summary>
    public bool LevelUp;
    public List<GearBase> gbase;
    /// <summary>
    /// Holds the end-game panel passed to showVideoGetGear so that endadsGear can show the reward
    /// there once the ad finishes.
    /// </summary>
    UIGearEndGame uiGearRewarded;
    private void Awake()
    {
        Instance = this;
        // Only campaign and tower types load a map prefab here; other game types keep the scene's
        // existing layout.
        switch (GameStatesControl.Instance.gameType)
        {
            case GameStatesControl.GameType.campaign:
                // The prefab path comes from the saved "selectmap" name, so that key must name a
                // prefab under Resources/map or Instantiate gets nothing to copy.
                GameObject go = (GameObject)Instantiate(Resources.Load("map/" + PlayerPrefs.GetString("selectmap"), typeof(GameObject)));
                go.transform.parent = transform;
                // The map is placed at local z -100, behind the hero, who spawns at z -1.
                go.transform.localPosition = new Vector3(0, 0, -100);
                break;
            case GameStatesControl.GameType.tower:
                // The saved tower index counts from zero while the prefab names count from one, so
                // "selecttower" 0 loads "map/tower1".
                GameObject go1 = (GameObject)Instantiate(Resources.Load("map/tower" + (PlayerPrefs.GetInt("selecttower") + 1), typeof(GameObject)));
                go1.transform.parent = transform;
                go1.transform.localPosition = new Vector3(0, 0, -100);
                break;
        }
        // Set after the map loads so ChangeExp and the other scripts see a battle in progress.
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.playing;
        expLevel = PlayerPrefs.GetFloat("exp");
        exp = 0;
        gbase = new List<GearBase>();
    }

    void Start()
    {
        var pa = PlatformAction.Instance;
        switch (GameStatesControl.Instance.gameType)
        {
            case GameStatesControl.GameType.trymode:
                AndroidAgent.log("player:" + MenuControl.indexGeartry);
                // Try mode uses a fixed body and the same index for the first two Init arguments,
                // with 100 as the third, matching the default wing value in the normal path; cases
                // 0 and 5 give the same setup.
                switch (MenuControl.indexGeartry)
                {
                    case 0:
                        Transform TF = PoolPlayer.Instance.CreatePlayer("Player" + 11);
                        TF.GetComponent<PlayerControl>().Init(11, 11, 100, new Vector3(-5, -1.7f, -1), false);
                        //Weapon
                        TF.GetComponent<PlayerControl>().wp = new GearBase();
                        TF.GetComponent<PlayerControl>().wp.indexImage = 11;
                        // Setting parent to null moves the spawned hero to the scene root, so it
                        // is no longer under the pool's object.
                        TF.parent = null;
                        break;
                    case 1:
                        Transform TF1 = PoolPlayer.Instance.CreatePlayer("Player" + 13);
                        TF1.GetComponent<PlayerControl>().Init(13, 13, 100, new Vector3(-5, -1.7f, -1), false);
                        //Weapon
                        TF1.GetComponent<PlayerControl>().wp = new GearBase();
                        TF1.GetComponent<PlayerControl>().wp.indexImage = 13;
                        TF1.parent = null;
                        break;
                    case 2:
                        Transform TF2 = PoolPlayer.Instance.CreatePlayer("Player" + 14);
                        TF2.GetComponent<PlayerControl>().Init(14, 14, 100, new Vector3(-5, -1.7f, -1), false);
                        //Weapon
                        TF2.GetComponent<PlayerControl>().wp = new GearBase();
                        TF2.GetComponent<PlayerControl>().wp.indexImage = 14;
                        TF2.parent = null;
                        break;
                    case 3:
                        Transform TF3 = PoolPlayer.Instance.CreatePlayer("Player" + 12);
                        TF3.GetComponent<PlayerControl>().Init(12, 12, 100, new Vector3(-5, -1.7f, -1), false);
                        //Weapon
                        TF3.GetComponent<PlayerControl>().wp = new GearBase();
                        TF3.GetComponent<PlayerControl>().wp.indexImage = 12;
                        TF3.parent = null;
                        break;
                    case 5:
                        Transform TF4 = PoolPlayer.Instance.CreatePlayer("Player" + 11);
                        TF4.GetComponent<PlayerControl>().Init(11, 11, 100, new Vector3(-5, -1.7f, -1), false);
                        //Weapon
                        TF4.GetComponent<PlayerControl>().wp = new GearBase();
                        TF4.GetComponent<PlayerControl>().wp.indexImage = 11;
                        TF4.parent = null;
                        break;
                }

                break;
            case GameStatesControl.GameType.tutorial:
                Transform TF5 = PoolPlayer.Instance.CreatePlayer("Player" + 11);
                // The tutorial hero is spawned like try-mode case 0 but with 0 as the third Init
                // argument, and the tutorial start is logged.
                TF5.GetComponent<PlayerControl>().Init(11, 11, 0, new Vector3(-5, -1.7f, -1), false);
                FireBaseControl.Instance.LogEvent("starttutorial");
                TF5.parent = null;
                break;
            default:
                Transform Tf = PoolPlayer.Instance.CreatePlayer("Player" + PlayerPrefs.GetInt("indexbody"));
                // The saved body, weapon, helmet and wing choices come from PlayerPrefs, and the
                // wing falls back to 100 when no value is stored.
                Tf.GetComponent<PlayerControl>().Init(PlayerPrefs.GetInt("indexweapon"), PlayerPrefs.GetInt("indexhelmet"), PlayerPrefs.GetInt("indexwing", 100), new Vector3(-5, -1.7f, -1), false);
                Tf.parent = null;
                if (GameStatesControl.Instance.gameType == GameStatesControl.GameType.endless)
                {
                    // Endless mode builds its run only after the hero exists.
                    EndLessMode.Instance.CreateGame();
                }
                break;
        }
        // Viewport (0,0) is the bottom-left corner of the main camera, so these hold the world x
        // and y of the screen's left and bottom edges, not a width and height.
        ScreenWidth = Camera.main.ViewportToWorldPoint(new Vector2(0, 0)).x;
        ScreenHeight = Camera.main.ViewportToWorldPoint(new Vector2(0, 0)).y;
        // Fills the experience bar with the fraction, the current amount and the needed amount;
        // for example, 10 of 21 at level 1 gives about 0.48.
        ExpPlayerControl.Instance.change(expLevel / CalculatorExp(PlayerControl.Instance.level), (int)expLevel, (int)CalculatorExp(PlayerControl.Instance.level));
        AudioControl.Instance.OpenMusic(12);
        // Saves the current map name under "lose3times" each time a battle starts.
        PlayerPrefs.SetString("lose3times", PlayerPrefs.GetString("selectmap"));
        LevelUp = false;
        countDo = 0;
    }
    public void CreateTextLevelUp()
    {
        Instantiate(Resources.Load("levelup"), CV2);
    }
    int countDo;
    /// <summary>
    /// Only a campaign battle whose wave reward is weapon, ring, helmet or armor drops gear, and
    /// one drop object is spawned from the "item" pool per call.
    /// </summary>
    public void CreateDo(Vector3 pos)
    {
        if ( GameStatesControl.Instance.gameType == GameStatesControl.GameType.campaign && WaveManager.Instance.rewaredNormal != null)
        {
            if (WaveManager.Instance.rewaredNormal.rewaredType == BaseRewardedEndGame.Rewared.weapon
            || WaveManager.Instance.rewaredNormal.rewaredType == BaseRewardedEndGame.Rewared.ring
            || WaveManager.Instance.rewaredNormal.rewaredType == BaseRewardedEndGame.Rewared.helmet
            || WaveManager.Instance.rewaredNormal.rewaredType == BaseRewardedEndGame.Rewared.armor
            )
            {
                float mult = 0;
                // The first pass adds up all entry rates to get the top of the random range; for
                // example, rates 1 and 3 give 4.
                for (int i = 0; i < WaveManager.Instance.rewaredNormal.rewaredNormals.Length; i++)
                {
                    mult += WaveManager.Instance.rewaredNormal.rewaredNormals[i].rate;
                }
                // Picks a point on that scale; with rates 1 and 3, a roll below 1 chooses the
                // first entry and a roll from 1 up to 4 chooses the second, so the chances are 25%
                // and 75%.
                float rand = UnityEngine.Random.Range(0.0f, mult);
                // Reset so the second pass can rebuild the running totals and stop at the first
                // total greater than the roll.
                mult = 0;
                Transform GID;
                GID = PoolManager.Pools["item"].Spawn("do");
                
               GearBase gb=new GearBase();
                for (int i = 0; i < WaveManager.Instance.rewaredNormal.rewaredNormals.Length; i++)
                {
                    mult += WaveManager.Instance.rewaredNormal.rewaredNormals[i].rate;
                    if(rand < mult)
                    {
                        switch (WaveManager.Instance.rewaredNormal.rewaredType)
                        {
                            case BaseRewardedEndGame.Rewared.weapon:
                               // The second CreateGear argument sets the slot, 0 to 3 for weapon,
                               // helmet, armor and ring, and the last is an integer roll from 0 to
                               // 5.
                               gb= CreateGearControl.Instance.CreateGear(WaveManager.Instance.rewaredNormal.rewaredNormals[i].id,0, 101, UnityEngine.Random.Range(0, 6));
                                GID.GetComponent<GearInGameControl>().Init(pos, gb);
                                break;
                            case BaseRewardedEndGame.Rewared.helmet:
                                gb = CreateGearControl.Instance.CreateGear(WaveManager.Instance.rewaredNormal.rewaredNormals[i].id, 1, 101, UnityEngine.Random.Range(0, 6));
                                GID.GetComponent<GearInGameControl>().Init(pos, gb);
                                break;
                            case BaseRewardedEndGame.Rewared.armor:
                                gb = CreateGearControl.Instance.CreateGear(WaveManager.Instance.rewaredNormal.rewaredNormals[i].id, 2, 101, UnityEngine.Random.Range(0, 6));
                                GID.GetComponent<GearInGameControl>().Init(pos, gb);
                                break;
                            case BaseRewardedEndGame.Rewared.ring:
                                gb = CreateGearControl.Instance.CreateGear(WaveManager.Instance.rewaredNormal.rewaredNormals[i].id, 3, 101, UnityEngine.Random.Range(0, 6));
                                GID.GetComponent<GearInGameControl>().Init(pos, gb);
                                break;
                        }
                        // Stops after the first matching entry so only one gear item is made.
                        break;
                    }
                }
                // No entry matched (no rates, or a roll at the top of the range): the drop goes back.
                if (rand >= mult)
                {
                    PoolManager.Pools["item"].Despawn(GID);
                }
                
                
            }
        }
    }

    /// <summary>
    /// Starts a rewarded ad that calls endadsGear when it finishes, and keeps the panel that will
    /// show the prize.
    /// </summary>
    public void showVideoGetGear(UIGearEndGame uiEnd)
    {
        PlatformAction.DoAction("herofight.reward.gear");
        AdsControl.Instance.ShowReward(endadsGear);
        uiGearRewarded = uiEnd;
    }

    void endadsGear()
    {

        // The integer roll runs from 0 to 3, so each of the four gear kinds has a 25% chance,
        // scaled to the current map mode and index.
        int rand = UnityEngine.Random.Range(0, 4);
        GearBase gb = new GearBase();
        if (rand == 0)
        {
            gb =CreateGearControl.Instance.CreateNewWeapon(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
        }
        else if (rand == 1)
        {
            gb = CreateGearControl.Instance.CreateNewHelmet(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
        }
        else if (rand == 2)
        {
            gb = CreateGearControl.Instance.CreateNewBody(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
        }
        else if (rand == 3)
        {
            gb = CreateGearControl.Instance.CreateNewRing(WaveInfo.Instace.modeMap, WaveInfo.Instace.indexMap);
        }
        FireBaseControl.Instance.LogEventAds("get_inv_endgame");
        // The gear is saved to the inventory before the panel shows it, using the panel reference
        // kept by showVideoGetGear.
        AddGearControl.AddGear(gb);
        uiGearRewarded.Init(gb, false);
    }
    /// <summary>
    /// Chooses the text style by priority: player damage first, then a critical hit, then normal
    /// damage.
    /// </summary>
    public void CreateTextHp(Transform trs, float value, bool isCreat, bool isPlayer = false)
    {
        Transform GID = null;
        if (isPlayer == true)
        {
            GID = PoolPlayer.Instance.CreatTxt("TextHpPlayer", Ca);
        }
        else if (isCreat == true)
        {
            GID = PoolPlayer.Instance.CreatTxt("TextHpCrits", Ca);

        }
        else
        {
            GID = PoolPlayer.Instance.CreatTxt("TextHpnormal", Ca);
        }
        // Adds a random vertical offset of up to 0.5 units in each direction so numbers landing at
        // the same spot don't overlap exactly.
        GID.GetComponent<hpControl>().Init(isCreat, value, trs.position + new Vector3(0, UnityEngine.Random.Range(-0.5f, 0.5f), 0), isPlayer);
    }
    public void CreateTextGold(float vale, Vector3 trs)
    {
        Transform GID = PoolPlayer.Instance.CreatTxt("TextHpgold", Ca);
        GID.GetComponent<hpControl>().InitGold(vale, trs);
    }
    public void CreateTextExp(float vale, Vector3 trs)
    {
        Transform GID = PoolPlayer.Instance.CreatTxt("TextHpExp", Ca);
        GID.GetComponent<hpControl>().InitExp(vale, trs);
    }
    public void CreateTextBonusHp(float vale, Vector3 trs)
    {
        Transform GID = PoolPlayer.Instance.CreatTxt("TextHpBonusHp", Ca);
        GID.GetComponent<hpControl>().InitBonusHp(vale, trs);
    }
    /// <summary>
    /// Shows the falling effect at the target x first, then spawns the Rock 0.8 seconds later
    /// slightly below it, so the effect always comes before the hazard.
    /// </summary>
    IEnumerator CreateRock(Vector3 pos)
    {
        Transform GID = PoolManager.Pools["effect"].Spawn("ParRockFall");
        GID.position = new Vector3(pos.x, 5.8f, 0);
        yield return new WaitForSeconds(0.8f);
        Transform GID1 = PoolManager.Pools["enemy"].Spawn("Rock");
        GID1.position = new Vector3(pos.x, 5.2f, 0);
    }

    /// <summary>
    /// The parameter exp shadows the field, so the field is written as this.exp.
    /// </summary>
    public void ChangeExp(float exp, bool ischeck = false)
    {

        float exp1 = 0;
        // Gear and VIP experience bonuses are added and applied as a percentage, and the wave
        // reward's scaleExp also applies when a reward is set.
        if (WaveManager.Instance.rewaredNormal != null)
        {
            exp1 = exp * (1 + ((PlayerControl.Instance.rtValue.Exp + GameStatesControl.Instance.vipCur.boostExp) / 100)) * WaveManager.Instance.rewaredNormal.scaleExp;
        }
        else
        {
            exp1 = exp * (1 + ((PlayerControl.Instance.rtValue.Exp + GameStatesControl.Instance.vipCur.boostExp) / 100));
        }
        expLevel += exp1;
        this.exp += exp1;
        // At most one level is gained per call; the amount past the threshold stays in expLevel
        // for the new level.
        if (expLevel >= CalculatorExp(PlayerControl.Instance.level))
        {
            expLevel -= CalculatorExp(PlayerControl.Instance.level);
            PlayerControl.Instance.level++;
            AudioControl.Instance.OnFxSound(0);
            Transform GID = PoolManager.Pools["effect"].Spawn("EffelevelUp");
            Instantiate(Resources.Load("levelup"), CV2);
            GID.position = new Vector3(PlayerControl.Instance.transform.position.x, -1.4f, PlayerControl.Instance.transform.position.z - 2);
            PlayerPrefs.SetInt("levelnv", PlayerControl.Instance.level);
            // Each level gives two skill points, and the new level is saved before the unlock
            // checks read "levelnv".
            PlayerPrefs.SetInt("skillpoint", PlayerPrefs.GetInt("skillpoint") + 2);
            InitUIPlayerControl.Instance._lvText.text = PlayerControl.Instance.level + "";
            // This else-if chain looks only at the first skill still locked, in the order skill1,
            // skill2, passive1, skill3, passive2, passive3, at levels 1, 6, 10, 12, 20 and 30. So
            // one level-up unlocks at most one skill. For example, reaching level 6 unlocks skill2
            // only if skill1 is already unlocked.
            if (PlayerPrefs.GetInt("ulskill1") == 0)
            {
                if (PlayerPrefs.GetInt("levelnv") >= 1)
                {
                    PlayerPrefs.SetInt("ulskill1", 1);
                }
            }
            else if (PlayerPrefs.GetInt("ulskill2") == 0)
            {
                if (PlayerPrefs.GetInt("levelnv") >= 6)
                {
                    PlayerPrefs.SetInt("ulskill2", 1);
                }
            }
            else if (PlayerPrefs.GetInt("ulPassiveskill1") == 0)
            {
                if (PlayerPrefs.GetInt("levelnv") >= 10)
                {
                    PlayerPrefs.SetInt("ulPassiveskill1", 1);
                }
            }
            else if (PlayerPrefs.GetInt("ulskill3") == 0)
            {
                if (PlayerPrefs.GetInt("levelnv") >= 12)
                {
                    PlayerPrefs.SetInt("ulskill3", 1);
                }
            }
            else if (PlayerPrefs.GetInt("ulPassiveskill2") == 0)
            {
                if (PlayerPrefs.GetInt("levelnv") >= 20)
                {
                    PlayerPrefs.SetInt("ulPassiveskill2", 1);
                }
            }
            else if (PlayerPrefs.GetInt("ulPassiveskill3") == 0)
            {
                if (PlayerPrefs.GetInt("levelnv") >= 30)
                {
                    PlayerPrefs.SetInt("ulPassiveskill3", 1);
                }
            }
            // The level-up panel opens only when ischeck is true and the game is no longer
            // playing. It compares damage, defense and HP at PlayerControl.oldLevel with the new
            // level.
            if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.playing && ischeck == true)
            {
                int level = PlayerPrefs.GetInt("levelnv");
                float baseExp = (Instance.expLevel) / CalculatorExp(level);
                float dmg1 = PlayerControl.Instance.CalculatorBaseDamage(PlayerControl.Instance.oldLevel);
                float dmg2 = PlayerControl.Instance.CalculatorBaseDamage(level);
                float def1 = PlayerControl.Instance.CalculatorBaseDef(PlayerControl.Instance.oldLevel);
                float def2 = PlayerControl.Instance.CalculatorBaseDef(level);
                float hp1 = PlayerControl.Instance.CalculatorBaseHp(PlayerControl.Instance.oldLevel);
                float hp2 = PlayerControl.Instance.CalculatorBaseHp(level);
                InitUIPlayerControl.Instance.lvUp.Init(level, baseExp, dmg1, dmg2, def1, def2, hp1, hp2);
                InitUIPlayerControl.Instance.lvUp.ActiveNow();
                LevelUp = true;
            }

        }
        // Saved on every call, so progress survives leaving the scene without ending the battle.
        PlayerPrefs.SetFloat("exp", expLevel);
        ExpPlayerControl.Instance.change(expLevel / CalculatorExp(PlayerControl.Instance.level), (int)expLevel, (int)CalculatorExp(PlayerControl.Instance.level));

        FireBaseControl.Instance.SetUserProperties("Level_Char", "" + PlayerControl.Instance.level);
    }
    /// <summary>
    /// Gives the experience needed to pass the given level: 4 × ((level + 1)^4.4 + 5) / 5, rounded.
    /// Level 1 needs round(4 × 26.11 / 5) = 21, and level 2 needs round(4 × 130.70 / 5) = 105.
    /// </summary>
    float CalculatorExp(int level)
    {
        return Mathf.Round(4 * (((Mathf.Pow(level + 1, 4.4f) + 5) / 5)));
    }
    /// <summary>
    /// Like HomeNotSL, but it first sets MenuControl.slm for the menu scene to read.
    /// </summary>
    public void Home()
    {
        MenuControl.slm = true;

        LoadingControl.Instance.CallNext();
        PlayerPrefs.SetString("nextscenes", "Menu");
        AudioControl.Instance.OnButton(0);

    }
    public void HomeNotSL()
    {
        LoadingControl.Instance.CallNext();
        PlayerPrefs.SetString("nextscenes", "Menu");
        AudioControl.Instance.OnButton(0);

    }
    /// <summary>
    /// Replaying a non-tower battle costs 10 stamina and resets the map selection, while a tower
    /// battle costs 20. In both cases "nextscenes" is left as it is, and when stamina is short only
    /// the out-of-stamina panel opens.
    /// </summary>
    public void RePlay(string screenOn)
    {
        if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.tower)
        {
            if (StaminaControl.Instance.CheckStamina(10))
            {
                WaveManager.Instance.ResetSelectMap();
                LoadingControl.Instance.CallNext();
                AudioControl.Instance.OnButton(0);
                StaminaControl.Instance.changeStamina(-10);
            }
            else
            {
                InitUIPlayerControl.Instance.outof.InitGameObj(3);
            }
        }
        else
        {
            if (StaminaControl.Instance.CheckStamina(20))
            {
                LoadingControl.Instance.CallNext();
                AudioControl.Instance.OnButton(0);
                StaminaControl.Instance.changeStamina(-20);
            }
            else
            {
                InitUIPlayerControl.Instance.outof.InitGameObj(3);
            }

        }
    }
    public void Next()
    {

        if (GameStatesControl.Instance.gameType != GameStatesControl.GameType.tower)
        {
            // Stamina is checked first and taken only after the load starts, so a failed check
            // changes nothing.
            if (StaminaControl.Instance.CheckStamina(10))
            {
            // Chooses the gameplay scene by map index: 0 to 9 load "GamePlay", 10 to 19 load
            // "GamePlay 1", 20 to 29 load "GamePlay 2", and anything above goes back to
            // "GamePlay". For example, index 15 loads "GamePlay 1".
            if (WaveInfo.Instace.indexMap <= 9)
            {
                PlayerPrefs.SetString("nextscenes", "GamePlay");
            }
            else if (WaveInfo.Instace.indexMap <= 19)
            {
                PlayerPrefs.SetString("nextscenes", "GamePlay 1");
            }
            else if (WaveInfo.Instace.indexMap <= 29)
            {
                PlayerPrefs.SetString("nextscenes", "GamePlay 2");
            }
            else
            {
                PlayerPrefs.SetString("nextscenes", "GamePlay");
            }
                LoadingControl.Instance.CallNext();
                AudioControl.Instance.OnButton(0);
                StaminaControl.Instance.changeStamina(-10);
            }
            else
            {
                InitUIPlayerControl.Instance.outof.InitGameObj(3);
            }
        }
        else
        {
            // Tower floors advance only while "selecttower" is below 20, and each step costs 20
            // stamina. At 20 or above, the notice panel opens instead and nothing is charged.
            if (PlayerPrefs.GetInt("selecttower") < 20)
            {
                if (StaminaControl.Instance.CheckStamina(20))
                {
                    // Moving to the next floor means Awake loads the next tower prefab when the
                    // scene reloads.
                    PlayerPrefs.SetInt("selecttower", PlayerPrefs.GetInt("selecttower") + 1);
                    LoadingControl.Instance.CallNext();
                    AudioControl.Instance.OnButton(0);
                    StaminaControl.Instance.changeStamina(-20);
                }
                else
                {
                    InitUIPlayerControl.Instance.outof.InitGameObj(3);
                }
            }
            else
            {
                InitUIPlayerControl.Instance.notisl.Init(0);
            }
        }
    }

    /// <summary>
    /// Upgrade, Skill and Inventory each set their own MenuControl flag before returning to "Menu"
    /// so the menu can open that panel.
    /// </summary>
    public void Upgrade()
    {
        MenuControl.openUpgrade = true;
        LoadingControl.Instance.CallNext();
        PlayerPrefs.SetString("nextscenes", "Menu");
        AudioControl.Instance.OnButton(0);
    }
    public void Skill()
    {
        MenuControl.openskill = true;
        LoadingControl.Instance.CallNext();
        PlayerPrefs.SetString("nextscenes", "Menu");
        AudioControl.Instance.OnButton(0);
    }
    public void Inventory()
    {
        MenuControl.openinventory = true;
        LoadingControl.Instance.CallNext();
        PlayerPrefs.SetString("nextscenes", "Menu");
        AudioControl.Instance.OnButton(0);
    }
}
