/*
 * Runs the in-level tutorial as a numbered step counter. Start sets countTur to 1, and ClickSkip
 * dispatches on it to a Skip method. Each step reparents the HUD element it explains under
 * ImgcanvasTur to spotlight it, moves and scales the Eff highlight over it, plays an animator
 * clip, sets the dialogue text and advances the counter. Steps 8, 14, 16 and 19 are missing from
 * the ClickSkip switch and are public, so the counter passes those values only through those
 * methods, around practice segments built by WaveManager. Recursive walks a hierarchy, logging
 * object names and replacing certain English label text with Chinese.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one returned.
    /// </summary>
    public static TutorialControl Instance;
    public Transform ImgcanvasTur, Eff;
    public GameObject TopUi, BottomUi;
    public GameObject CanvasTur;
    public Animator anim;
    public Text tttt;
    public Transform ava, nameTextObj;
    public Transform pas1, pas2, pas3;
    public Transform pausebt, Timeobj, modeplay, wave, misson;
    public Transform move, jump, dash, skill1, skill2, skill3, attack;
    /// <summary>
    /// Current tutorial step. Most handlers add one, so a click at step 3 runs Skip3 and leaves the
    /// counter at 4.
    /// </summary>
    int countTur;
    public GameObject MoveTor;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // Marks the tutorial flag "tur" as 1 as soon as the tutorial begins.
        PlayerPrefs.SetInt("tur", 1);
        // Both HUD bars start hidden; Skip1 reveals TopUi and Skip6 reveals BottomUi.
        TopUi.gameObject.SetActive(false);
        BottomUi.gameObject.SetActive(false);
        anim.Play("anim1", 0, 0);
        // Inserts the name stored under the "name" key into the greeting.
        tttt.text = "欢迎, " + PlayerPrefs.GetString("name") + ". 你很勇敢地选择了这次危险的冒险。\n让我给您展示一些基本的操作来帮助您旅行。\n";
        countTur = 1;
        Eff.gameObject.SetActive(true);
        // Eff ends inactive here; Skip1 activates it on the first highlighted element.
        Eff.gameObject.SetActive(false);
        // Translates labels across the whole tutorial hierarchy once at start.
        Recursive(gameObject);
    }

    public void ClickSkip()
    {
        // The button sound plays on every press, even when no case matches.
        AudioControl.Instance.OnButton(0);
        // At 8, 14, 16 and 19 no case matches, so a click only plays the sound and the tutorial
        // waits for the matching public method.
        switch (countTur)
        {
            case 1:
                Skip1();
                break;
            case 2:
                Skip2();
                break;
            case 3:
                Skip3();
                break;
            case 4:
                Skip4();
                break;
            case 5:
                Skip5();
                break;
            case 6:
                Skip6();
                break;
            case 7:
                Skip7();
                break;
            case 9:
                Skip9();
                break;
            case 10:
                Skip10();
                break;
            case 11:
                Skip11();
                break;
            case 12:
                Skip12();
                break;
            case 13:
                Skip13();
                break;
            case 15:
                Skip15();
                break;
            case 17:
                Skip17();
                break;
            case 18:
                Skip18();
                break;
            case 20:
                Skip20();
                break;
        }
    }
    /// <summary>
    /// Hides every top HUD element, then brings the avatar and name into the spotlight canvas at
    /// 1.5 highlight scale.
    /// </summary>
    void Skip1()
    {
        TopUi.SetActive(true);
        pas1.gameObject.SetActive(false);
        pas2.gameObject.SetActive(false);
        pas3.gameObject.SetActive(false);
        pausebt.gameObject.SetActive(false);
        Timeobj.gameObject.SetActive(false);
        modeplay.gameObject.SetActive(false);
        wave.gameObject.SetActive(false);
        misson.gameObject.SetActive(false);
        Eff.gameObject.SetActive(true);
        Eff.position = ava.position;
        Eff.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        ava.parent = ImgcanvasTur;
        nameTextObj.parent = ImgcanvasTur;
        ava.gameObject.SetActive(true);
        nameTextObj.gameObject.SetActive(true);
        anim.Play("anim2", 0, 0);
        tttt.text = "在这里你可以看到你的健康值，经验，当前水平和你的名字。";
        countTur++;
    }
    /// <summary>
    /// From here on, each step first returns the previous step's elements to their original parent
    /// (TopUi or BottomUi) and then moves the next ones under ImgcanvasTur; if a return is skipped,
    /// that element stays in the overlay.
    /// </summary>
    void Skip2()
    {
        countTur++;
        ava.parent = TopUi.transform;
        nameTextObj.parent = TopUi.transform;
        pas1.gameObject.SetActive(true);
        pas2.gameObject.SetActive(true);
        pas3.gameObject.SetActive(true);
        pas1.parent = ImgcanvasTur;
        pas2.parent = ImgcanvasTur;
        pas3.parent = ImgcanvasTur;
        // Centers the highlight on the middle of the three passive slots and resets the scale from
        // 1.5 to 1.
        Eff.position = pas2.position;
        Eff.localScale = new Vector3(1f, 1f, 1f);
        anim.Play("anim2", 0, 0);
        tttt.text = "上面这些位置展示的是您的被动技能";
    }
    void Skip3()
    {
        countTur++;
        pas1.parent = TopUi.transform;
        pas2.parent = TopUi.transform;
        pas3.parent = TopUi.transform;
        modeplay.gameObject.SetActive(true);
        modeplay.parent = ImgcanvasTur;
        Eff.position = modeplay.position;
        anim.Play("anim2", 0, 0);
        tttt.text = "现在正在玩的是地牢的关卡。";
    }
    void Skip4()
    {
        countTur++;
        modeplay.parent = TopUi.transform;
        wave.gameObject.SetActive(true);
        Timeobj.gameObject.SetActive(true);
        wave.parent = ImgcanvasTur;
        Timeobj.parent = ImgcanvasTur;
        Eff.position = Timeobj.position;
        anim.Play("anim2", 0, 0);
        tttt.text = "啊！注意这个。这显示了你所处的怪物浪潮，最重要的是你在关卡上的剩余时间。\n当时间用完时，你输了，明白吗？";
        // Recursive only changes text that still contains "Time" or "Move to", so running it again
        // here or in Skip5 leaves already translated labels as they are.
        Recursive(Timeobj.gameObject);
    }
    void Skip5()
    {
        countTur++;
        wave.parent = TopUi.transform;
        Timeobj.parent = TopUi.transform;
        misson.gameObject.SetActive(true);
        misson.parent = ImgcanvasTur;
        Eff.position = misson.position;
        anim.Play("anim2", 0, 0);
        tttt.text = "接下来，这是你必须完成的任务，以便进入下一个怪物浪潮。";
        Recursive(Timeobj.gameObject);
    }
    void Skip6()
    {
        countTur++;
        misson.parent = TopUi.transform;
        // Hides every bottom control except move, so only the slider appears in the spotlight.
        jump.gameObject.SetActive(false);
        dash.gameObject.SetActive(false);
        skill1.gameObject.SetActive(false);
        skill2.gameObject.SetActive(false);
        skill3.gameObject.SetActive(false);
        attack.gameObject.SetActive(false);
        move.gameObject.SetActive(true);
        move.parent = ImgcanvasTur;
        // Index 0 makes move the first child of ImgcanvasTur, so it is drawn behind its later
        // siblings there.
        move.SetSiblingIndex(0);
        Eff.position = move.position;
        Eff.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        BottomUi.SetActive(true);
        anim.Play("anim3", 0, 0);
        tttt.text = "好的，继续按按钮。此滑块用于移动角色。\n向右拉可以向右移动，向左拉可以向左移动。很简单，不是吗?";
    }

    /// <summary>
    /// Hides the tutorial canvas and starts the movement practice object; countTur becomes 8, which
    /// ClickSkip ignores until Skip8 runs.
    /// </summary>
    void Skip7()
    {
        countTur++;
        move.parent = BottomUi.transform;
        CanvasTur.SetActive(false);
        MoveTor.SetActive(true);
        // Translates the "Move to" label inside the practice object.
        Recursive(MoveTor.gameObject);
    }
    /// <summary>
    /// Reopens the canvas after movement practice and hides the highlight; the counter moves to 9.
    /// </summary>
    public void Skip8()
    {
        countTur++;
        CanvasTur.SetActive(true);
        Eff.gameObject.SetActive(false);
        anim.Play("anim3", 0, 0);
        tttt.text = "干得好，你学得很快。让我们来教你如何攻击。";
    }
    void Skip9()
    {
        countTur++;
        attack.gameObject.SetActive(true);
        attack.parent = ImgcanvasTur;
        attack.SetSiblingIndex(0);
        // Eff must be reactivated here because Skip8 hid it.
        Eff.gameObject.SetActive(true);
        Eff.position = attack.position;
        Eff.localScale = new Vector3(1.8f, 1.8f, 1.8f);
        anim.Play("anim4", 0, 0);
        tttt.text = "这个按钮是给你正常攻击用的。";
    }
    void Skip10()
    {
        countTur++;
        jump.gameObject.SetActive(true);
        jump.parent = ImgcanvasTur;
        jump.SetSiblingIndex(0);
        Eff.position = jump.position;
        Eff.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        anim.Play("anim4", 0, 0);
        tttt.text = "这是用来跳的。";
    }
    void Skip11()
    {
        countTur++;
        dash.gameObject.SetActive(true);
        dash.parent = ImgcanvasTur;
        dash.SetSiblingIndex(0);
        Eff.position = dash.position;
        Eff.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        anim.Play("anim4", 0, 0);
        tttt.text = "这是用来冲刺的。";
    }
    void Skip12()
    {
        countTur++;
        // Attack, jump and dash all go back to BottomUi together, because Skip9 to Skip11 left
        // them in the overlay.
        attack.parent = BottomUi.transform;
        jump.parent = BottomUi.transform;
        dash.parent = BottomUi.transform;
        Eff.gameObject.SetActive(false);
        anim.Play("anim4", 0, 0);
        tttt.text = "在我们继续之前我们先试试看。";
    }

    /// <summary>
    /// Hides the canvas and builds a practice map; the counter becomes 14 and clicks do nothing
    /// until Skip14.
    /// </summary>
    void Skip13()
    {
        countTur++;
        CanvasTur.SetActive(false);
        WaveManager.Instance.CreateMap();
    }

    public void Skip14()
    {
        // Resumes after one second through Invoke by method name, so the string must match
        // CallSkip14 exactly.
        Invoke("CallSkip14", 1);
    }
    void CallSkip14()
    {
        countTur++;
        PlayerControl.Instance.OutAttackBt(false);
        CanvasTur.SetActive(true);
        anim.Play("anim3", 0, 0);
        tttt.text = "酷！很精彩吧！现在你可以使用跳跃攻击来杀死飞行的敌人。";
    }
    /// <summary>
    /// Same pattern as Skip13; the counter becomes 16 and the tutorial waits for Skip16.
    /// </summary>
    void Skip15()
    {
        countTur++;
        CanvasTur.SetActive(false);
        WaveManager.Instance.CreateMap();
    }
    public void Skip16()
    {
        Invoke("CallSkip16", 1);
    }
    void CallSkip16()
    {
        countTur++;
        CanvasTur.SetActive(true);
        anim.Play("anim3", 0, 0);
        tttt.text = "哇！你刚刚彻底摧毁了那个怪物。一个小提示，冲刺是非常有用的。\n使用它来躲避某些敌人的技能和投射物。";
    }
    void Skip17()
    {
        countTur++;
        Eff.gameObject.SetActive(true);
        // Eff is already a Transform, so Eff.transform is the same object; scale 2 covers the
        // three skills, centered on skill2.
        Eff.transform.localScale = new Vector3(2, 2, 2);
        Eff.position = skill2.position;
        skill1.gameObject.SetActive(true);
        skill2.gameObject.SetActive(true);
        skill3.gameObject.SetActive(true);
        skill1.parent = ImgcanvasTur;
        skill2.parent = ImgcanvasTur;
        skill3.parent = ImgcanvasTur;
        // Each call moves its button to index 0 in turn, so the front of the list ends up as
        // skill3, skill2, skill1.
        skill1.SetSiblingIndex(0);
        skill2.SetSiblingIndex(0);
        skill3.SetSiblingIndex(0);
        anim.Play("anim4", 0, 0);
        tttt.text = "现在，是时候来点炫目的东西了。这是你的三项技能。用它们消灭大量敌人。这些技能每次使用后都需要时间充电，所以要明智地使用它们。\n现在，向那些黑暗生物展示你的能力。\n";
    }
    void Skip18()
    {
        countTur++;
        skill1.parent = BottomUi.transform;
        skill2.parent = BottomUi.transform;
        skill3.parent = BottomUi.transform;
        CanvasTur.SetActive(false);
        WaveManager.Instance.CreateMap();
        // The 60 is assigned before StartCountDown so the countdown begins from it.
        WaveManager.Instance.timeCountDown = 60;
        WaveManager.Instance.StartCountDown();
    }
    /// <summary>
    /// Moves the counter to 20, so the next click runs Skip20 and ends the tutorial.
    /// </summary>
    public void Skip19()
    {
        countTur++;
        CanvasTur.SetActive(true);
        Eff.gameObject.SetActive(false);
        anim.Play("anim3", 0, 0);
        tttt.text = "哦，不！这是一个很强的敌人。目前看来你还没有勇气面对它。通过升级和升级你的装备来训练你自己。\n之后，回来和那个怪物算帐。";
    }
    /// <summary>
    /// Does not advance countTur, so another click runs this again.
    /// </summary>
    void Skip20()
    {
        LoadingControl.Instance.CallNext();
        PlayerPrefs.SetString("nextscenes", "Menu");
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Depth-first walk that logs each node, including a parent-to-child line when a parent exists,
    /// and edits each Text component it finds.
    /// </summary>
    void Recursive(GameObject parentGameObject)
    {
        AndroidAgent.log("menu::enter");
        if (parentGameObject.transform.parent != null)
        {
            AndroidAgent.log("unity::gameObject::recrsive::" + parentGameObject.transform.parent.gameObject.name + "==>" + parentGameObject.name);
        }
        if (parentGameObject.GetComponent<Text>() != null)
        {
            AndroidAgent.log("unity::gameObject::" + parentGameObject.name + "::" + parentGameObject.GetComponent<Text>().text);
            string text = parentGameObject.GetComponent<Text>().text;
            // Both checks test the original text. "Time" is replaced inside the string, but any
            // text containing "Move to" is replaced whole, so "Move to Time" becomes "移动到此".
            if (text.Contains("Time"))
            {
                parentGameObject.GetComponent<Text>().text = text.Replace("Time", "时间");
            }
            if (text.Contains("Move to"))
            {
                parentGameObject.GetComponent<Text>().text = "移动到此";
            }
        }
        foreach (Transform child in parentGameObject.transform)
        {
            Recursive(child.gameObject);
        }
    }
}
