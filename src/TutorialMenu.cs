/*
 * Runs the menu-side tutorial as a step machine keyed by index. Init(bool) starts at step 0 on a
 * first run; otherwise it resumes at the inventory or equipment hint, depending on game state.
 * Init() with no arguments jumps to the loss hint at index 12. Each InitN sets index to N+1, plays
 * a clip, sets the hint text, moves Effect onto its target and swaps the hint sprite. ClickButton
 * and ClickButtonSkip then dispatch on index to perform the highlighted action and advance.
 * Instance is assigned only when an Init overload runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMenu : MonoBehaviour
{
    public static TutorialMenu Instance;
    public Text text;
    /// <summary>
    /// Holds the next step: for example Init2 sets 3 and Init10 sets 11, while Init() sets 12.
    /// </summary>
    int index;
    public Image img;
    public Animator anim;
    public Transform Effect;
    public Sprite[] spr;

    public void Init(bool first)
    {
        Instance = this;
        if (first)
        {
            index = 0;
            Init0();
        }
        else
        {
            // Outside the menu state Init3 points at the inventory; in the menu state Init4
            // introduces the equipment.
            if (GameStatesControl.Instance.gameState != GameStatesControl.GameState.menu)
            {
                Init3();
            }
            else
            {
                Init4();
            }
        }
    }
    public void Init()
    {
        Instance = this;
        GameManager.Instance.LevelUp = false;
        index = 12;
        anim.Play("anim7", 0, 0);
        text.text = "你输了.请提升能力和装备.";
        // GameObject.Find matches only an active object with this exact name.
        Effect.position = GameObject.Find("Upgrade").transform.position;
        // Sprites are read by index up to 8, so spr needs at least nine entries.
        img.sprite = spr[8];
        img.SetNativeSize();
        img.transform.localScale = new Vector3(0.8f, 0.8f, 1);
    }
    public void ClickButtonSkip()
    {
        // Skip acts only at 5, moving on to gear selection, and at 11, removing the tutorial
        // object; other indices are ignored.
        switch (index)
        {
            case 5:
                Init5();
                Debug.Log(2);
                break;
            case 11:
                Destroy(gameObject);
                break;
        }
    }
    public void ClickButton()
    {
        switch (index)
        {
            // Cases 3, 4 and 12 perform their action without changing index. Cases 5 and 11 do
            // nothing here and are handled by ClickButtonSkip.
            case 1:
                MenuControl.Instance.Campain(false);
                Init1();
                break;
            case 2:
                // Clicks the first level button before moving the highlight to Fight.
                GameObject.Find("level1").GetComponent<levelControl>().ClickMe();
                Init2();
                break;
            case 3:
                MenuControl.Instance.Slmap.Play(true);
                break;
            case 4:
                PlayerPrefs.SetInt("ftur", 3);
                InitUIPlayerControl.Instance.Inventory();
                break;
            case 5:
                break;
            case 6:
                Init6();
                break;
            case 7:
                Init7();
                break;
            case 8:
                Init8();
                break;
            case 9:
                Init9();
                break;
            case 10:
                Init10();
                break;
            case 11:
                break;
            case 12:
                PlayerPrefs.SetInt("ftur", 7);
                InitUIPlayerControl.Instance.Upgrade();
                break;
        }
    }
    void Init0()
    {
        index = 1;
        anim.Play("anim6", 0, 0);
        text.text = "按“开始闯关”进入关卡。";
        Effect.position = GameObject.Find("campain").transform.position;
        img.sprite = spr[0];
        img.SetNativeSize();
    }
    void Init1()
    {
        index = 2;
        anim.Play("anim6", 0, 0);
        text.text = "按这里战斗。";
        Effect.position = GameObject.Find("level1").transform.position;
        img.sprite = spr[1];
        img.SetNativeSize();
        img.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
    }
    void Init2()
    {
        index = 3;
        anim.Play("anim6", 0, 0);
        text.text = "点此战斗.";
        Effect.position = GameObject.Find("Fight").transform.position;
        img.sprite = spr[2];
        img.SetNativeSize();
        img.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    void Init3()
    {
        GameManager.Instance.LevelUp = false;
        index = 4;
        anim.Play("anim7", 0, 0);
        text.text = "这里是装备.";
        Effect.position = GameObject.Find("inventory").transform.position;
        img.sprite = spr[3];
        img.SetNativeSize();
        img.transform.localScale = new Vector3(0.8f, 0.8f, 1);
    }
    void Init4()
    {
        index = 5;
        anim.Play("anim1", 0, 0);
        text.text = "这里放着你的装备.";
        Effect.gameObject.SetActive(false);
    }
    void Init5()
    {
        index = 6;
        anim.Play("anim5", 0, 0);
        Effect.gameObject.SetActive(true);
        Effect.position = GearUIControl.Instance.GearObjList[0].transform.position;
        // The hint image is hidden by an alpha of 0.005 rather than disabled; Init6 restores alpha
        // 1.
        img.color = new Color(1, 1, 1, 0.005f);
    }
    void Init6()
    {
        index = 7;
        // Selects the first gear so that its info panel exists before the highlight moves to the
        // child at path 0/2 of that panel.
        GearUIControl.Instance.GearObjList[0].ClickMe();
        anim.Play("anim6", 0, 0);
        text.text = "点击使用.";
        Effect.position = GearUIControl.Instance.inforGear.transform.GetChild(0).GetChild(2).position;
        img.color = new Color(1, 1, 1, 1);
        img.sprite = spr[4];
        img.SetNativeSize();
        img.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    void Init7()
    {
        index = 8;
        anim.Play("anim7", 0, 0);
        text.text = "现在返回菜单.";
        // Equips the selected gear as the step advances to 8.
        GearUIControl.Instance.inforGear.Equid();
        // Targets are found by fixed child indices, so reordering these hierarchies moves the
        // highlight to a different object.
        Effect.position = GearUIControl.Instance.transform.GetChild(2).transform.GetChild(0).transform.GetChild(4).position;
        img.sprite = spr[5];
        img.SetNativeSize();
    }
    void Init8()
    {
        index = 9;
        // Closes the gear panel before pointing at the upgrade area in Cv1.
        GearUIControl.Instance.Close();
        anim.Play("anim6", 0, 0);
        text.text = "这里是升级栏.";
        Effect.position = MenuControl.Instance.Cv1.GetChild(3).transform.GetChild(2).position;
        img.sprite = spr[6];
        img.SetNativeSize();
    }
    void Init9()
    {
        index = 10;
        // Calls UpgreadBt(0) before the highlight moves to a button nested inside CharacterPanel.
        MenuControl.Instance.UpgreadBt(0);
        anim.Play("anim6", 0, 0);
        text.text = "点此升级.";
        Effect.position = MenuControl.Instance.CharacterPanel.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(3).position;
        img.sprite = spr[7];
        img.SetNativeSize();
    }
    void Init10()
    {
        index = 11;
        anim.Play("anim1", 0, 0);
        text.text = "祝您游戏愉快!";
        Effect.gameObject.SetActive(false);
    }
}
