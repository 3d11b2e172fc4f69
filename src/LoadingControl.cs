/*
 * Runs a loading overlay that persists across scene loads and is reachable through the static
 * Instance set in Awake. Start pauses time, records in PlayerPrefs under "nextscenes" whether the
 * tutorial or the menu scene comes next, sets the matching game type, then walks its own hierarchy
 * to log and relabel text. CallNext shows the overlay again with a random tip and pauses time.
 * OnChaneLevel loads the scene named under "nextscenes", and OutLoading restores time and hides
 * the overlay; neither is called within this file.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingControl : MonoBehaviour {

    public static LoadingControl Instance;
    public Animator anim;
    public Text txt;
    public string[] ListTip;
    public string[] mListTip;

    void Awake()
    {
        Instance = this;
        // Keeps the overlay alive while OnChaneLevel loads the next scene, so the same object can
        // be shown again through CallNext.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {        
        // Freezes time-scaled updates while loading; OutLoading sets the scale back to 1.
        Time.timeScale = 0;
        anim.Play("LoadingIdle", 0, 0);
        // A missing key reads as 0, so a first run at level 1 or below goes to the tutorial;
        // setting "tur" to 1 keeps later starts on the menu path.
        if (PlayerPrefs.GetInt("tur") == 0 && PlayerPrefs.GetInt("levelnv") <= 1)
        {
            PlayerPrefs.SetString("nextscenes", "GamePlayTur");
            GameStatesControl.Instance.gameType = GameStatesControl.GameType.tutorial;
            PlayerPrefs.SetInt("tur", 1);
        }
        else
        {
            PlayerPrefs.SetString("nextscenes", "Menu");
            GameStatesControl.Instance.gameType = GameStatesControl.GameType.campaign;
        }
        Recursive(this.gameObject);
    }

    public void CallNext()
    {
        gameObject.SetActive(true);
        anim.Play("LoadingIdle", 0, 0);
        LoadingControl.Instance.ListTip = LoadingControl.Instance.getListTip();
        // Random.Range with ints excludes the upper bound, so with 17 tips the index is 0 to 16.
        txt.text = "TIP: " + ListTip[UnityEngine.Random.Range(0, ListTip.Length)];
        Time.timeScale = 0;
        for (int i = 0; i < ListTip.Length; i++)
        {
            AndroidAgent.log("unity:tip:" + ListTip[i]);

        }
    }

    void ChangeTimeScale(int value)
    {
        Time.timeScale = value;
    }

    void OnChaneLevel()
    {
        anim.Play("New Animation", 0, 0);
        // Uses the scene name that Start wrote to PlayerPrefs.
        Application.LoadLevel(PlayerPrefs.GetString("nextscenes"));
    }
    void OutLoading()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
    public string[] getListTip()
    {
        if (mListTip != null || mListTip.Length == 0)
        {
            mListTip = new string[] {"使用冲刺技能来躲避小怪和BOSS的攻击",
			 "你不能冲破那只长着尖的海龟",
			 "BOSS螳螂皇后是无法使用冲刺",
			 "结合跳跃和冲刺技能以躲避更多的攻击",
			 "结合跳跃和攻击可以造成更多的伤害并击倒一些敌人",
			 "使用特殊技能可以让人物进入无敌状态",
			 "提升等级可以使你的属性伤害增加",
			 "提升技能等级可以减少技能的冷却时间和施放能量哦",
			 "争金币在游戏胜利前要记得全部捡起来哦",
			 "注意游戏中小怪和BOSS的动作",
			 "可以通过连击来提高人物的暴击几率哦",
			 "可以通过出售物品换取宝石",
			 "通关无尽塔可以获得奖励",
			 "升级装备会更容易通关哦~",
			 "通关无尽塔第三层可以解锁人物翅膀",
			 "跳跃然后冲刺躲闪水牛的冲锋攻击",
			 "商城可以领取免费的硬币"
            };
        }
        return mListTip;
    }

    /// <summary>
    /// Visits the object and all descendants depth-first, logs each parent-to-child link and each
    /// Text value, and replaces two exact, case-sensitive English labels with fixed replacement
    /// strings.
    /// </summary>
    void Recursive(GameObject parentGameObject)
    {
        if (parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }
        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObjectName::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            string txt = parentGameObject.GetComponent<Text>().text;
            if (txt.Equals("Loading"))
            {
                parentGameObject.GetComponent<Text>().text = "载入中";
            }
            else if (txt.Equals("Your feedback is extremely essential to the development of our game."))
            {
                parentGameObject.GetComponent<Text>().text = ("客服邮箱：support@studio.example");
            }
        }
        foreach (Transform child in parentGameObject.transform)
        {

            Recursive(child.gameObject);
        }

    }
}
