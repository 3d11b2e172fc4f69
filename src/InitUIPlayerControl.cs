/*
 * The battle HUD. Its buttons pass presses and releases to the hero (PlayerControl.Instance) and
 * switch auto-play; its labels show the map, stage, mission, time left, name and level. It also
 * ends the battle: WinCall works out the three missions, pays the map's gold and exp, unlocks the
 * next level and selects it (for Next; RePlay selects this one again), saves the stars and opens
 * the win panel; LoseCall counts the loss, opens the lose panel and, after three losses in a row
 * on the same map, a tip. Either end adds the battle's kills and time to the profile and, when the
 * hero wears two pieces of a set, offers the third (the sale panel). During the guided first battle
 * (ftur 1) either end also shows the menu tutorial's next step.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitUIPlayerControl : MonoBehaviour
{
    public static InitUIPlayerControl Instance;
    public GameObject AutoPlayBt;
    public Text StartTower, _lvText, nameText, titleText, stageText, missionText, timeText;
    public HitTextControl hitTextControl;
    public LevelUpControl lvUp;
    public Animator mauAnimator;
    public NotiModeControl notisl;
    public OutOffGoldControl outof;
    public TextEndControl textAnim;
    public winUiControl winUi;
    public LoseUiControl loseUi;
    public SaleInventoryIngame sale;
    public GameObject tip, tutorial;
    float playTime;
    bool ended;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _lvText.text = PlayerPrefs.GetInt("levelnv") + "";
        nameText.text = PlayerPrefs.GetString("name");
    }

    void Update()
    {
        if (GameStatesControl.Instance.gameState == GameStatesControl.GameState.playing) playTime += Time.deltaTime;
    }

    public void OnLeftBt()
    {
        PlayerControl.Instance.OnLeftBt(true);
    }

    public void OutLeftBt()
    {
        PlayerControl.Instance.OutLeftBt(true);
    }

    public void OnRightBt()
    {
        PlayerControl.Instance.OnRightBt(true);
    }

    public void OutRightBt()
    {
        PlayerControl.Instance.OutRightBt(true);
    }

    public void OnJumpBt()
    {
        PlayerControl.Instance.OnJumpBt(true);
    }

    public void OnAttackBt()
    {
        PlayerControl.Instance.OnAttackBt(true);
    }

    public void OutAttackBt()
    {
        PlayerControl.Instance.OutAttackBt(true);
    }

    public void OnSkill1()
    {
        PlayerControl.Instance.OnSkill1(true);
    }

    public void OutSkill1()
    {
        PlayerControl.Instance.OutSkill1(true);
    }

    public void OnSkill2()
    {
        PlayerControl.Instance.OnSkill2(true);
    }

    public void OutSkill2()
    {
        PlayerControl.Instance.OutSkill2(true);
    }

    public void OnSkill3()
    {
        PlayerControl.Instance.OnSkill3(true);
    }

    public void OutSkill3()
    {
        PlayerControl.Instance.OutSkill3(true);
    }

    public void DashBt()
    {
        PlayerControl.Instance.DashBt(true);
    }

    public void ChangeAutoPlay()
    {
        PlayerControl.Instance.AutoPlay = !PlayerControl.Instance.AutoPlay;
    }

    public void ChangeTitleMap(string mapName)
    {
        titleText.text = WaveInfo.replaceWaveInfo(mapName);
    }

    public void ChangeStageText(int current, int total)
    {
        stageText.text = "波次 " + current + "/" + total;
    }

    public void ChangeMissionText(int typeMission, int count, int countMission)
    {
        missionText.text = (typeMission == 1000 ? "击杀敌人: " : "击杀目标: ") + count + "/" + countMission;
    }

    public void ChangeTextMission(int totalKill)
    {
        missionText.text = "击杀: " + totalKill;
    }

    public void ChangeTextTime(int time)
    {
        timeText.text = time / 60 + ":" + (time % 60).ToString("00");
    }

    public void Upgrade()
    {
        GameManager.Instance.Upgrade();
    }

    public void Inventory()
    {
        GameManager.Instance.Inventory();
    }

    public void WinCall()
    {
        if (ended) return;
        ended = true;
        var pc = PlayerControl.Instance;
        var gm = GameManager.Instance;
        int time = (int)playTime;
        int n = WaveInfo.Instace.indexMap;
        string mode = WaveInfo.Instace.modeMap;
        bool tower = GameStatesControl.Instance.gameType == GameStatesControl.GameType.tower;
        bool[] missions = tower ? new[] { true, pc.DamageTaken > 0, pc.DamageTaken2 > 0 } : new[] { true, time <= 120, pc.DamageTaken > 0 };
        int exp = (int)gm.exp;
        int gold = (int)gm.goldLevel;
        PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") + 100 + 10 * n);
        gm.ChangeExp(100 + 5 * n * n, true);
        if (!tower)
        {
            if (PlayerPrefs.GetInt("unlocklevel" + mode) < n + 1) PlayerPrefs.SetInt("unlocklevel" + mode, n + 1);
            int stars = 0;
            for (int i = 1; i <= 3; i++)
            {
                if (missions[i - 1]) PlayerPrefs.SetInt("countStarmap" + mode + n + "-" + i, 1);
                stars += PlayerPrefs.GetInt("countStarmap" + mode + n + "-" + i);
            }
            PlayerPrefs.SetInt("countStar" + mode + n, stars);
            if (n < 30) PlayerPrefs.SetString("selectmap", "map" + mode + (n + 1));
        }
        PlayerPrefs.SetFloat("enemykilled", PlayerPrefs.GetFloat("enemykilled") + gm.countEDie);
        PlayerPrefs.SetFloat("timeplayed", PlayerPrefs.GetFloat("timeplayed") + time);
        winUi.Init(missions, exp, gold, time);
        if (tower)
        {
            winUi.mission[1].GetComponent<Text>().text = "受到伤害少于15%HP.";
            winUi.mission[2].GetComponent<Text>().text = "受到伤害少于5%HP.";
        }
        OpenSale();
        if (PlayerPrefs.GetInt("ftur") == 1) ((GameObject)Instantiate(tutorial, transform)).GetComponent<TutorialMenu>().Init(false);
    }

    public void LoseCall()
    {
        if (ended) return;
        ended = true;
        PlayerPrefs.SetInt("countlose", PlayerPrefs.GetInt("countlose") + 1);
        PlayerPrefs.SetFloat("enemykilled", PlayerPrefs.GetFloat("enemykilled") + GameManager.Instance.countEDie);
        PlayerPrefs.SetFloat("timeplayed", PlayerPrefs.GetFloat("timeplayed") + (int)playTime);
        loseUi.Init((int)GameManager.Instance.exp, (int)GameManager.Instance.goldLevel, (int)playTime);
        OpenSale();
        if (PlayerPrefs.GetInt("countlose") >= 3 && PlayerPrefs.GetString("lose3times") == PlayerPrefs.GetString("selectmap"))
        {
            PlayerPrefs.SetInt("countlose", 0);
            ((GameObject)Instantiate(tip, transform)).GetComponent<notiEndgame>().Init(PlayerControl.Instance.countDash == 0 ? 0 : Random.Range(1, 6));
        }
        if (PlayerPrefs.GetInt("ftur") == 1) ((GameObject)Instantiate(tutorial, transform)).GetComponent<TutorialMenu>().Init();
    }

    /// <summary>Offers the missing piece of the set the hero wears two pieces of.</summary>
    void OpenSale()
    {
        int[] s = PlayerControl.Instance.CheckDo();
        if (s == null)
        {
            return;
        }
        sale.gameObject.SetActive(true);
        sale.Init(s[1], s[0]);
    }
}
