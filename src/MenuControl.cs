/*
 * Runs the main menu scene: Start loads the saved coins, gems and stamina into properties that
 * also refresh every on-screen counter. It spawns the character preview, then acts on at most one
 * pending request left in static flags by other scenes, or runs the first-run tutorial, rate
 * prompt or sale popup. The button methods open one panel at a time through CloseAllPanel, and
 * Update closes the topmost open panel on each back-key press. The reward methods fill the shared
 * itemShop slots in rewaredObj, and the VIP purchase handlers save the tier, grant gear and
 * rebuild the preview.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MenuControl : MonoBehaviour
{
    public Camera came;
    /// <summary>
    /// Assigned in Awake, so other components can reach this menu from their own Start; CheckApp
    /// also calls IsAppInstalled through it.
    /// </summary>
    public static MenuControl Instance;
    public static int wincount;
    /// <summary>
    /// 100 means no gear index is pending; any other value lets Start open the hot-sale menu with
    /// that index, but only when this object's name matches the check there.
    /// </summary>
    public static int indexGeartry=100;
    public GameObject infoPanel;
    public GameObject storePanel;
    public GameObject settingpanel;
    public GameObject TowerPanel;
    public GameObject sllv2;
    public CharacterTab CharacterPanel;
    public StoreControl sto;
    public GameObject sllv;
    public GameObject login7days;
    public GameObject Black;
    public GameObject UIInventory;
    public Transform pos;
    public Transform bg;
    public GameObject EffXoay;
    public ParticleSystem particleXoay;
    /// <summary>
    /// 4 means no shop tab is pending; Start opens tab openShop and then puts 4 back.
    /// </summary>
    public static int openShop=4;
    /// <summary>
    /// These static flags keep their values across scene loads; another scene sets one so that the
    /// next menu Start opens that panel, and Start clears it as it is used.
    /// </summary>
    public static bool openUpgrade;
    public static bool slm;
    public static bool openskill;
    public static bool openinventory;
    /// <summary>
    /// Static, so once set it stays true for the rest of the process and the sale popup in Start's
    /// last branch is not shown again.
    /// </summary>
    static bool isFirst;
    public PopUpSlLevelControl popup;
    public SettingMenu settingMenu;
    public OutOffGoldControl outOff;
    public GetoShopMenu getToShop;
    public NotiModeControl notiMode;
    public GameObject quitObj;
    public notiEnless notiEndless;
    public ProfileControl profil;
    public Transform Cv1;
    public Transform Cv2;
    public Transform Cv3;
    float gold;
    /// <summary>
    /// Setting Gold saves the value under "gold", calls upgradeButton.Check and rewrites every
    /// label in TextGold, so upgradeButton and the label arrays must be assigned before Start sets
    /// it.
    /// </summary>
    public float Gold { get => gold; set { gold = value;PlayerPrefs.SetFloat("gold",gold); upgradeButton.Check();
            for(int i=0;i<TextGold.Length;i++){
                    TextGold[i].text = GetString(gold);
                }
            } }
    float gem;
    /// <summary>
    /// Saves under "gem" and rewrites every TextGem label; EndSaleGem1 relies on the saved value
    /// matching this field.
    /// </summary>
    public float Gem { get => gem; set {gem=value;PlayerPrefs.SetFloat("gem",gem);
            for(int i=0;i<TextGem.Length;i++){

                TextGem[i].text = GetString(gem);
                }
            } }
    float stamina;
    /// <summary>
    /// Unlike Gold and Gem, this setter writes no PlayerPrefs key; only the TextStamina labels
    /// change.
    /// </summary>
    public float Stamina { get => stamina; set  {
            stamina = value;
             for(int i=0;i<TextStamina.Length;i++){
                TextStamina[i].text = GetString(stamina);
                }}}
    public BaseGame[] baseGame;
    public GameObject ratenow;
    public GameObject rewaredObj;
    public DailyBonusControl Dailybonus;
    public Sprite[] spriteItem;
    public itemRewardShop[] itemShop;
    public SpinControl spin;
    public VipUIControl vipUI;
    /// <summary>
    /// Formats a counter, e.g. 9999.7 gives "9999" because the cast truncates, 12345 gives "12.3K",
    /// 2500000 gives "2.5M" and 3e12 gives "3.0T"; negative values take the first branch.
    /// </summary>
    private string GetString(float value)
    {
        if (value < 10000)
        {
            return ((int)value).ToString();
        }
        else if (value < 1000000)
        {
            value = value / 1000; return value.ToString("F1") + "K";
        }
        else if (value < 1000000000)
        {
            value = value / 1000000; return value.ToString("F1") + "M";
        }
        else if (value < 1000000000000)
        {
            value =value/ 1000000000; return value.ToString("F1") + "B";
        }
        value = value / 1000000000000; return value.ToString("F1") + "T";

    }
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Requires PlayerControl.Instance to exist, so Start calls CreatePlayer before this; moving
    /// the anchor's parent to x -4.0 and then snapping the player to pos sets the menu layout.
    /// </summary>
    public void ShowCharMenu()
    {
         Cv1.gameObject.SetActive(true);
        pos.parent.localPosition=new Vector3(-4.0f,-1.77f,1.48f);
        PlayerControl.Instance.transform.position=pos.position;
        bg.gameObject.SetActive(true);
        
    }
    /// <summary>
    /// Inventory layout: the anchor moves to x -2.7 and the background and Cv1 are hidden;
    /// CloseAllPanel undoes this through ShowCharMenu.
    /// </summary>
    public void ShowCharInventory()
    {
        Cv1.gameObject.SetActive(false);
        pos.parent.localPosition=new Vector3(-2.7f,-1.77f,1.48f);
        if(PlayerControl.Instance!=null){
        PlayerControl.Instance.transform.position=pos.position;}
        bg.gameObject.SetActive(false);
    }
/// <summary>
/// Once both saved flags equal 1, the promotion icon, the more-games panel and the rewarded object
/// are destroyed.
/// </summary>
public void checkGalaxy()
    {
        if(PlayerPrefs.GetInt("rategalaxy") == 1&& PlayerPrefs.GetInt("rateidletap") == 1)
        {
            Destroy(iconGalaxy);
            if (moreGameGalaxy != null)
            {
                Destroy(moreGameGalaxy);
            }
            if (rewaredGalaxy!=null)
            {
                Destroy(rewaredGalaxy.gameObject);
            }
        }
    }
    public void OpenGalaxy()
    {
        if (moreGameGalaxy != null)
        {
            moreGameGalaxy.SetActive(false);
        }
    }
     /// <summary>
     /// Asks the Android package manager for the package's launch intent; a null intent or a thrown
     /// exception, which is only logged, both give false.
     /// </summary>
     public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        //if the app is installed, no errors. Else, doesn't get past next line
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }

        if (launchIntent == null)
            return false;
        return true;
    }
    public RewardedGalaxy rewaredGalaxy;
    public Image twerBt;
    public GearUIControl gearUI;
    public Sprite[] sprTower;
    public UpgradeButton upgradeButton;
    public infoGroundControl infogroud;
    public Text[] TextGold;
    public Text[] TextGem;
    public Text[] TextStamina;
    public SelectLevelControl Slmap;
    bool isDrag;
    Vector3 LastPos;
    public GameObject moreGameGalaxy;
    public GameObject iconGalaxy;

    /// <summary>
    /// Sets up the menu on every scene load; the if/else chain below handles at most one pending
    /// action per load, in this priority: first-run tutorial, gear try, upgrade, inventory, skills,
    /// shop, campaign, then the rate prompt or sale popup.
    /// </summary>
    void Start()
    {
        
        isDrag = false;
        // Restores normal time in case a previous scene left the game paused.
        Time.timeScale = 1;
        wincount = 0;
        PlayerPrefs.SetInt("unlockleveleasy",30);
        // The orthographic size is half the view height, so this keeps the visible width at 2 ×
        // 800/180 ≈ 8.89 world units; a 1080×1920 portrait screen gives 4.44 × 1920/1080 ≈ 7.9.
        came.orthographicSize = (800f/ 180f) * Screen.height / Screen.width;
        Gold = PlayerPrefs.GetFloat("gold");
        Gem = PlayerPrefs.GetFloat("gem");
        Stamina = PlayerPrefs.GetFloat("stamina");
        // The preview must exist before ShowCharMenu moves PlayerControl.Instance.
        CreatePlayer(PlayerPrefs.GetInt("indexbody"));
        GameStatesControl.Instance.gameState = GameStatesControl.GameState.menu;
        ShowCharMenu();
        checkGalaxy();
        // Same level 10 threshold that EndLessMode checks before opening the tower panel.
        if (PlayerPrefs.GetInt("levelnv")>=10)
        {
            twerBt.sprite = sprTower[0];
        }
        else
        {
            twerBt.sprite = sprTower[1];
        }
        // First run: the tutorial is created under Cv3, Gold is overwritten with 100, and ftur and
        // tur are moved forward so this branch and the tur check below do not run again.
        if(PlayerPrefs.GetInt("ftur")==0){
            GameObject tut=(GameObject)Instantiate(Resources.Load("tutorial"),Cv3);
            tut.GetComponent<TutorialMenu>().Init(true);
            Gold=100;
            FireBaseControl.Instance.LogEvent("endtutorial");
            PlayerPrefs.SetInt("ftur",1);
            PlayerPrefs.SetInt("tur",2);
            isFirst=true;
        }
        else if(indexGeartry!=100){
            // The hot-sale menu is created only when this object has exactly this name.
            if(gameObject.name=="hihihihihi123"){
            HotPackMenuControl h=((GameObject)Instantiate(Resources.Load("HotSaleMenu"),Cv3)).GetComponent<HotPackMenuControl>();
            h.Init(indexGeartry,true);
            }
        }
        else if(openUpgrade){
            openUpgrade=false;
            UpgreadBt(0);
        }
        else if(openinventory)
        {
            openinventory=false;
            InventoryBt(true);
        }
        else if(openskill)
        {
            openskill=false;
            UpgreadBt(1);
        }
         else if(openShop!=4)
        {
            // Binds to the single-parameter OpenShop overload, because an exact match is preferred
            // over the overload with an optional parameter.
            OpenShop(openShop);
            openShop=4;
        }
        else if(slm){
            slm=false;
            Campain(true);
        }
        else{
            // Shows the rate prompt when the player has not rated, the countdown is at or below 0
            // and unlocklevelnormal is at least 10. The countdown then restarts at 5, and each
            // later ordinary entry takes one off (4, 3, 2, 1, 0), so the prompt returns on the
            // sixth.
            if(PlayerPrefs.GetInt("rate") == 0 &&PlayerPrefs.GetInt("countrate") <= 0 && PlayerPrefs.GetInt("unlocklevelnormal") >= 10)
            {
                ratenow.SetActive(true);
                PlayerPrefs.SetInt("countrate", 5);
            }
            else
            {
                
                PlayerPrefs.SetInt("countrate", PlayerPrefs.GetInt("countrate")-1);
            if(PlayerPrefs.GetInt("tur") <= 1)
            {
                PlayerPrefs.SetInt("tur",2);
                isFirst=true;
            }
            else if(!isFirst&&gameObject.name=="hihihihihi123")
            {
                isFirst=true;
                HotPackMenuControl h=((GameObject)Instantiate(Resources.Load("HotSaleMenu"),Cv3)).GetComponent<HotPackMenuControl>();
            h.Init(5,true); 
            }
            }
        }
        AudioControl.Instance.OpenMusic(0);
        // The dash passive is unlocked on the first menu entry whatever the level.
        if(PlayerPrefs.GetInt("ulPassiveskill5") == 0)
        {
            PlayerPrefs.SetInt("ulPassiveskill5",1);
            PlayerPrefs.SetInt("Passiveskill5",1);
            FireBaseControl.Instance.SetUserProperties("Level_Dash_Skill", "1");
        }
        // The unlock checks are chained with else-if, so at most one skill unlocks per Start, in
        // order, at levels 6, 10, 12, 20 and 30. A level 25 player with none unlocked needs four
        // menu entries to unlock the first four, and the fifth still waits for level 30.
        if(PlayerPrefs.GetInt("ulskill2") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 6)
            {
                PlayerPrefs.SetInt("ulskill2", 1);
                FireBaseControl.Instance.SetUserProperties("Level_EnchantHand_Skill", "1");
            }
        }
        else if(PlayerPrefs.GetInt("ulPassiveskill1") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 10)
            {
                PlayerPrefs.SetInt("ulPassiveskill1", 1);
                FireBaseControl.Instance.SetUserProperties("Level_GoldGain_Skill", "1");
            }
        }
        else if(PlayerPrefs.GetInt("ulskill3") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 12)
            {
                PlayerPrefs.SetInt("ulskill3", 1);
                FireBaseControl.Instance.SetUserProperties("Level_RollingSmash_Skill", "1");
            }
        }
        else if (PlayerPrefs.GetInt("ulPassiveskill2") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 20)
            {
                PlayerPrefs.SetInt("ulPassiveskill2", 1);
                FireBaseControl.Instance.SetUserProperties("Level_MaxHp_Skill", "1");
            }
        }
        else if (PlayerPrefs.GetInt("ulPassiveskill3") == 0)
        {
            if (PlayerPrefs.GetInt("levelnv") >= 30)
            {
                PlayerPrefs.SetInt("ulPassiveskill3", 1);
                FireBaseControl.Instance.SetUserProperties("Level_Crit_Skill", "1");
            }
        }

        // Without a canvas the method returns here, so the hierarchy walks below do not run.
        var uiRoot = this.GetUIRoot();
        if (uiRoot == null)
        {
            AndroidAgent.log("unity::canvas::null");
            return;
        }
        AndroidAgent.log("unity::canvas::ok");

        // Walks the parent of the dimmer, the quit dialog and the settings panel, hiding the named
        // objects and replacing the quit prompt text; see Recursive.
        Recursive(Black.transform.parent.gameObject);
        Recursive(quitObj);
        Recursive(settingpanel);
    }
    public void callDailyBonus()
    {
        Dailybonus.checkStart();
    }
    public void ActiveDailyBonus()
    {
        AudioControl.Instance.OnButton(0);
        Dailybonus.Active();
    }
    /// <summary>
    /// While dragging, the preview's yaw changes by the pointer's horizontal movement, one degree
    /// per pixel, so moving 30 px right turns it -30 degrees.
    /// </summary>
    private void Update()
    {
        if (isDrag)
        {
            PlayerControl.Instance.transform.eulerAngles += new Vector3(0, -Input.mousePosition.x + LastPos.x, 0);
            LastPos = Input.mousePosition;
        }

        // Each back-key press closes only the first open item in the order below. While the
        // tutorial exists the key does nothing, and when nothing is open and no child of Cv2 or
        // Cv3 is active, PlatformAction.ExitGame is called.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (TutorialMenu.Instance != null)
            {
                return;
            }
            else
            {
                // Reward popup first, so a pending reward is collected before any panel underneath
                // it closes.
                if(rewaredObj.activeInHierarchy){
                    Collect();
                    return;
                }
                if (outOff.gameObject.activeInHierarchy)
                {
                    outOff.NotNow();
                    return;
                }
                if (notiMode.gameObject.activeInHierarchy)
                {

                    notiMode.Deactive();
                    return;
                }
                if (Slmap.popUp.activeInHierarchy)
                {
                    Slmap.ClosePopUp();
                    return;
                }
                if (Slmap.gameObject.activeInHierarchy)
                {
                    Slmap.deActive();
                    return;
                }
                if (sllv2.activeInHierarchy)
                {
                    sllv2.SetActive(false);
                    return;
                }
                if (TowerPanel.activeInHierarchy)
                {
                    TowerPanel.SetActive(false);
                    return;
                }
                if (login7days.activeInHierarchy)
                {
                    login7days.SetActive(false);
                    return;
                }
                if (UIInventory.activeInHierarchy)
                {
                    CloseAllPanel();
                    return;
                }
                if (storePanel.gameObject.activeInHierarchy)
                {
                    CloseAllPanel();
                    return;
                }
                if (CharacterPanel.gameObject.activeInHierarchy)
                {
                    CloseAllPanel();
                    return;
                }
                if (infoPanel.gameObject.activeInHierarchy)
                {
                    CloseAllPanel();
                    return;
                }
                if (settingpanel.gameObject.activeInHierarchy)
                {
                    CloseAllPanel();
                    return;
                }
                if (spin.gameObject.activeInHierarchy && spin)
                {

                    spin.close();
                    return;
                }
                if (vipUI.gameObject.activeInHierarchy)
                {

                    vipUI.gameObject.SetActive(false);
                    return;
                }
                if (Dailybonus.gameObject.activeInHierarchy)
                {

                    Dailybonus.gameObject.SetActive(false);
                    return;
                }
                if (getToShop.gameObject.activeInHierarchy)
                {
                    getToShop.Close();
                    return;
                }
                // Any active popup created under Cv2 or Cv3 (tutorial, hot sale) blocks the exit;
                // those handle the key themselves or stay open.
                for(int i=0;i<Cv2.childCount;i++){
                    if(Cv2.GetChild(i).gameObject.activeInHierarchy){
                        return;
                    }
                }
                for(int i=0;i<Cv3.childCount;i++){
                    if(Cv3.GetChild(i).gameObject.activeInHierarchy){
                        return;
                    }
                }

                PlatformAction.ExitGame();


            }
        }
    }
    /// <summary>
    /// Records the start position so that the first delta in Update is measured from where the drag
    /// began.
    /// </summary>
    public void OnDragM()
    {
        isDrag = true;
        LastPos = Input.mousePosition;
    }
    public void OutDragM()
    {
        isDrag = false;
    }
    public void notNowQuit()
    {
        quitObj.SetActive(false);
    }
    public void okeQuit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Takes a body model named "Player" plus the index from PoolPlayer and initialises it with the
    /// saved weapon, helmet and wing; a missing wing key defaults to 100. A weapon index of 100
    /// skips the weapon lookup. The player is then unparented and placed exactly at pos before its
    /// shadow is made.
    /// </summary>
    public void CreatePlayer(int index)
    {
        Transform player = PoolPlayer.Instance.CreatePlayer("Player" + index);
        player.GetComponent<PlayerControl>().Init(PlayerPrefs.GetInt("indexweapon"), PlayerPrefs.GetInt("indexhelmet"), PlayerPrefs.GetInt("indexwing", 100), pos.position + new Vector3(0, 0, -2), true);

        if (PlayerPrefs.GetInt("indexweapon") != 100)
        {
            GearBase gb = CreateGearControl.Instance.GetWeaponChar();
            player.GetComponent<PlayerControl>().indexKiem = gb.indexImage;
            player.GetComponent<PlayerControl>().wp = gb;
        }
        player.parent = null;
        player.position = pos.position;
        PlayerControl.Instance.createshadow();
    }
    /// <summary>
    /// Does nothing if the character panel is already open; otherwise other panels close first, so
    /// only one panel shows at a time.
    /// </summary>
    public void UpgreadBt(int index)
    {
        if (!CharacterPanel.gameObject.activeInHierarchy)
        {
            CloseAllPanel();
            CharacterPanel.Open(index);
            AudioControl.Instance.OnButton(0);
        }
    }
    /// <summary>
    /// The same open pattern is used by infoBt and settingBt: skip if open, close all, show the
    /// panel and the Black dimmer, then play the button sound.
    /// </summary>
    public void storeBt()
    {
        if (!storePanel.gameObject.activeInHierarchy)
        {
            CloseAllPanel();
            storePanel.SetActive(true);
            Black.SetActive(true);
            AudioControl.Instance.OnButton(0);
        }
    }
    public void infoBt()
    {
        if (!infoPanel.gameObject.activeInHierarchy)
        {
            CloseAllPanel();

            infoPanel.SetActive(true);
            Black.SetActive(true);
            AudioControl.Instance.OnButton(0);
        }
    }
    public void settingBt()
    {
        if (!settingpanel.gameObject.activeInHierarchy)
        {
            CloseAllPanel();
            settingpanel.SetActive(true);
            Black.SetActive(true);
            AudioControl.Instance.OnButton(0);
        }
    }
    /// <summary>
    /// The second inventory tutorial step runs only while ftur is 3, and moving it to 4 keeps it
    /// from running again.
    /// </summary>
    public void InventoryBt(bool isMenu)
    {
        ShowCharInventory();
        gearUI.Init(0);
        if(PlayerPrefs.GetInt("ftur")==3){
            GameObject tut=(GameObject)Instantiate(Resources.Load("tutorial"),Cv3);
        tut.GetComponent<TutorialMenu>().Init(false);
        PlayerPrefs.SetInt("ftur",4);
        }
        
    }
    public void CustomerBt(bool isMenu)
    {
        ShowCharInventory();
        gearUI.Init(1);
    }
    // đóng các bảng lại
    public void CloseAllPanel()
    {
        Black.SetActive(false);
        if (spin.gameObject.activeInHierarchy)
        {
            spin.close();
        }

        if (login7days.activeInHierarchy)
        {
            login7days.SetActive(false);
        }
        if(rewaredObj.activeInHierarchy){
            rewaredObj.SetActive(false);
        }
        if(Dailybonus.gameObject.activeInHierarchy){
            Dailybonus.gameObject.SetActive(false);
        }
        if(UIInventory.activeInHierarchy){
            ShowCharMenu();
            UIInventory.SetActive (false);
        }
        if (CharacterPanel.gameObject.activeInHierarchy)
        {
            CharacterPanel.gameObject.SetActive(false);
        }
        if (infoPanel.gameObject.activeInHierarchy)
        {
            infoPanel.SetActive(false);
        }
        if (storePanel.gameObject.activeInHierarchy)
        {
            storePanel.SetActive(false);
        }
        if (settingpanel.gameObject.activeInHierarchy)
        {
            settingpanel.SetActive(false);
        }
        if (sllv.gameObject.activeInHierarchy)
        {
            sllv.SetActive(false);
        }
        if (TowerPanel.activeInHierarchy)
        {
            TowerPanel.SetActive(false);
        }
        if (sllv2.activeInHierarchy)
        {
            sllv2.SetActive(false);
        }
    }
    // lắc vòng quay
    public void OnspinBt()
    {
        spin.Init();
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// The game type is set to campaign before the level select opens, so OpenShop called
    /// afterwards also closes the other panels.
    /// </summary>
    public void Campain(bool isMenu)
    {
        
        CloseAllPanel();
        GameStatesControl.Instance.gameType = GameStatesControl.GameType.campaign;
        sllv.SetActive(true);
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Below level 10 the tower panel stays shut and notiEndless is shown with 12.
    /// </summary>
    public void EndLessMode()
    {
        AudioControl.Instance.OnButton(0);
            if(PlayerPrefs.GetInt("levelnv")>=10){
        TowerPanel.SetActive(true);}
        else{
            notiEndless.Init(12);
        }
    }
    /// <summary>
    /// With close true, the panels that are already open stay open even in campaign mode; either
    /// way the store and dimmer open and the tab is chosen by sto.OpenPanel.
    /// </summary>
    public void OpenShop(int index,bool close=false)
    {
        if(GameStatesControl.Instance.gameType==GameStatesControl.GameType.campaign&&!close){
        CloseAllPanel();}
        if (!storePanel.gameObject.activeInHierarchy)
        {
            storePanel.gameObject.SetActive(true);
            Black.SetActive(true);
        }
        
        AudioControl.Instance.OnButton(0);
        sto.OpenPanel(index);
    }
    public void OpenShop(int index)
    {
        if(GameStatesControl.Instance.gameType==GameStatesControl.GameType.campaign){
        CloseAllPanel();}
        if (!storePanel.gameObject.activeInHierarchy)
        {
            storePanel.gameObject.SetActive(true);
            Black.SetActive(true);
        }
        AudioControl.Instance.OnButton(0);
        sto.OpenPanel(index);
    }
    public void TopButton(string category)
    {

    }
    public void ShowInven()
    {
        if(gameObject.name!="hihihihihi123"){
            return;
        }
        HotPackMenuControl h=((GameObject)Instantiate(Resources.Load("HotSaleMenu"),Cv3)).GetComponent<HotPackMenuControl>();
            h.Init(0,false);
        
    }
    public void Rate()
    {
        ratenow.SetActive(true);
    }
    /// <summary>
    /// Fills only slot 0 and hides slots 1 and up; slot 0 is not activated here, and an index
    /// outside 0–10 leaves slot 0 with its previous contents.
    /// </summary>
    public void ShowNormalItemShop(int indexitem, float count)
    {
        rewaredObj.SetActive(true);
        switch (indexitem)
        {
            case 0:
                itemShop[0].Init(spriteItem[0],"Coins",count);
                break;
            case 1:
                itemShop[0].Init(spriteItem[1],"Gems",count);
                break;
            case 2:
                itemShop[0].Init(spriteItem[2],"Stamina",count);
                break;
            case 3:
                itemShop[0].Init(spriteItem[3],"Boost Item",count);
                break;
            case 4:
                itemShop[0].Init(spriteItem[4],"Boost Item",count);
                break;
            case 5:
                itemShop[0].Init(spriteItem[5],"Boost Item",count);
                break;
            case 6:
                itemShop[0].Init(spriteItem[6],"Auto Item",count);
                break;
            case 7:
                itemShop[0].Init(spriteItem[7], "Vip Blue", count);
                break;
            case 8:
                itemShop[0].Init(spriteItem[8], "Vip Yellow", count);
                break;
            case 9:
                itemShop[0].Init(spriteItem[9], "Vip Red", count);
                break;
            case 10:
                itemShop[0].Init(spriteItem[10], "Spin", count);
                break;
           
        }
        for (int i = 1; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// TypeGear 0–4 picks the weapon, helmet, body, ring or wing list, and indexImage picks both
    /// the sprite and the name from it.
    /// </summary>
    public void showInventory(GearBase g, float count)
    {
        rewaredObj.SetActive(true);
        switch (g.TypeGear) {
            case 0:
                itemShop[0].Init(CreateGearControl.Instance.ListImgWeapon[g.indexImage],CreateGearControl.Instance.ListNameWeapon[g.indexImage],count);
                break;
            case 1:
            itemShop[0].Init(CreateGearControl.Instance.ListImgHelmet[g.indexImage],CreateGearControl.Instance.ListNameHelmet[g.indexImage],count);
                break;
            case 2:
            itemShop[0].Init(CreateGearControl.Instance.ListImgBody[g.indexImage],CreateGearControl.Instance.ListNameBody[g.indexImage],count);
                break;
            case 3:
            itemShop[0].Init(CreateGearControl.Instance.ListImgRing[g.indexImage],CreateGearControl.Instance.ListNameRing[g.indexImage],count);
                break;
            case 4:
            itemShop[0].Init(CreateGearControl.Instance.ListImgWing[g.indexImage],CreateGearControl.Instance.ListNameWing[g.indexImage],count);
                break;
        }
        for (int i = 1; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Needs itemShop and countItem at least as long as indexIte; slot i shows indexIte[i], is
    /// activated if hidden, and every slot after the last used one is hidden.
    /// </summary>
    public void ShowAllNormalItem(int[] indexIte, float[] countItem)
    {
        rewaredObj.SetActive(true);
        for (int i = 0; i < indexIte.Length; i++)
        {
            if (!itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(true);
            }
            switch (indexIte[i])
            {
                case 0:
                    itemShop[i].Init(spriteItem[0],"金币",countItem[i]);
                    break;
                case 1:
                    itemShop[i].Init(spriteItem[1],"宝石",countItem[i]);
                    break;
                case 2:
                    itemShop[i].Init(spriteItem[2],"体力",countItem[i]);
                    break;
                case 3:
                    itemShop[i].Init(spriteItem[3],"加速道具",countItem[i]);
                    break;
                case 4:
                    itemShop[i].Init(spriteItem[4],"加速道具",countItem[i]);
                    break;
                case 5:
                    itemShop[i].Init(spriteItem[5],"加速道具",countItem[i]);
                    break;
                case 6:
                    itemShop[i].Init(spriteItem[6],"自动道具",countItem[i]);
                    break;
                case 7:
                    itemShop[i].Init(spriteItem[7], "会员蓝", countItem[i]);
                    break;
                case 8:
                    itemShop[i].Init(spriteItem[8], "会员黄", countItem[i]);
                    break;
                case 9:
                    itemShop[i].Init(spriteItem[9], "会员红", countItem[i]);
                    break;
                case 10:
                    itemShop[i].Init(spriteItem[10], "抽奖", countItem[i]);
                    break;
            }
        }
        for (int i = indexIte.Length; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }
    }
    public void ShowLogin7days()
    {
        login7days.SetActive(true); 
    }
    /// <summary>
    /// Slot i shows g[i] with count[i] and is activated if hidden; every slot after the last used
    /// one is hidden.
    /// </summary>
    public void ShowAllInventory(GearBase[] g,float[] count)
    {
        rewaredObj.SetActive(true);
        
            for (int i = 0; i < g.Length; i++)
            {
             itemShop[i].gameObject.SetActive(true);
             switch (g[i].TypeGear)
            {
                case 0:
                    itemShop[i].Init(CreateGearControl.Instance.ListImgWeapon[g[i].indexImage], CreateGearControl.Instance.ListNameWeapon[g[i].indexImage], count[i]);
                    break;
                case 1:
                    itemShop[i].Init(CreateGearControl.Instance.ListImgHelmet[g[i].indexImage], CreateGearControl.Instance.ListNameHelmet[g[i].indexImage],count[i]);
                    break;
                case 2:
                    itemShop[i].Init(CreateGearControl.Instance.ListImgBody[g[i].indexImage], CreateGearControl.Instance.ListNameBody[g[i].indexImage], count[i]);
                    break;
                case 3: 
                    itemShop[i].Init(CreateGearControl.Instance.ListImgRing[g[i].indexImage], CreateGearControl.Instance.ListNameRing[g[i].indexImage], count[i]);
                    break;
                case 4:
                    itemShop[i].Init(CreateGearControl.Instance.ListImgWing[g[i].indexImage], CreateGearControl.Instance.ListNameWing[g[i].indexImage], count[i]);
                    break;
            }
           }
        for (int i = g.Length; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Normal items take slots 0 to n−1 and gear takes slots n to n+m−1, with count indexed across
    /// both; EndIapVip1 passes {7}, one gear item and {1, 1}, so slot 0 shows the VIP item and slot
    /// 1 the gear with count[1].
    /// </summary>
    public void ShowAll(int[] indexIte, GearBase[] g, float[] count)
    {
        rewaredObj.SetActive(true);
        for (int i = 0; i < indexIte.Length; i++)
        {
            if (!itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(true);
                
            }
            switch (indexIte[i])
            {
                case 0:
                    itemShop[i].Init(spriteItem[0], "金币", count[i]);
                    break;
                case 1:
                    itemShop[i].Init(spriteItem[1], "宝石", count[i]);
                    break;
                case 2:
                    itemShop[i].Init(spriteItem[2], "体力", count[i]);
                    break;
                case 3:
                    itemShop[i].Init(spriteItem[3], "道具", count[i]);
                    break;
                case 4:
                    itemShop[i].Init(spriteItem[4], "道具", count[i]);
                    break;
                case 5:
                    itemShop[i].Init(spriteItem[5], "道具", count[i]);
                    break;
                case 6:
                    itemShop[i].Init(spriteItem[6], "道具", count[i]);
                    break;
                case 7:
                    itemShop[i].Init(spriteItem[7], "会员蓝", count[i]);
                    break;
                case 8:
                    itemShop[i].Init(spriteItem[8], "会员黄", count[i]);
                    break;
                case 9:
                    itemShop[i].Init(spriteItem[9], "会员红", count[i]);
                    break;
                case 10:
                    itemShop[i].Init(spriteItem[10], "抽奖", count[i]);
                    break;
            }
        }
            for (int i = 0; i < g.Length; i++)
            {
                itemShop[i+indexIte.Length].gameObject.SetActive(true);
                switch (g[i].TypeGear)
                {
                    case 0:
                        itemShop[i+indexIte.Length].Init(CreateGearControl.Instance.ListImgWeapon[g[i].indexImage], CreateGearControl.Instance.ListNameWeapon[g[i].indexImage], count[i+indexIte.Length]);
                        break;
                    case 1:
                        itemShop[i+indexIte.Length].Init(CreateGearControl.Instance.ListImgHelmet[g[i].indexImage], CreateGearControl.Instance.ListNameHelmet[g[i].indexImage], count[i+indexIte.Length]);
                        break;
                    case 2:
                        itemShop[i+indexIte.Length].Init(CreateGearControl.Instance.ListImgBody[g[i].indexImage], CreateGearControl.Instance.ListNameBody[g[i].indexImage], count[i+indexIte.Length]);
                        break;
                    case 3:
                        itemShop[i+indexIte.Length].Init(CreateGearControl.Instance.ListImgRing[g[i].indexImage], CreateGearControl.Instance.ListNameRing[g[i].indexImage], count[i+indexIte.Length]);
                        break;
                    case 4:
                        itemShop[i+indexIte.Length].Init(CreateGearControl.Instance.ListImgWing[g[i].indexImage], CreateGearControl.Instance.ListNameWing[g[i].indexImage], count[i+indexIte.Length]);
                        break;
                }
            }
        for (int i = g.Length + indexIte.Length; i < itemShop.Length; i++)
        {
            if (itemShop[i].gameObject.activeInHierarchy)
            {
                itemShop[i].gameObject.SetActive(false);
            }
        }
    }
    public void Collect()
    {
        rewaredObj.SetActive(false);
    }
    /// <summary>
    /// Saves the tier and an end time 30 days from now in the current culture's default DateTime
    /// text format, so the code that reads timeendvip must parse it the same way. Then one gear
    /// item is granted and shown. The old preview is removed before vipCur is reloaded for the new
    /// tier and the preview is rebuilt.
    /// </summary>
    public void EndIapVip1()
    {
        PlayerPrefs.SetInt("currentvip", 1);
        PlayerPrefs.SetString("timeendvip",(System.DateTime.Now+new System.TimeSpan(30, 0, 0, 0)).ToString());
        vipUI.Init();
        GearBase[] g1 = new GearBase[1];
        // Random.Range with integers excludes the maximum, so the first argument is 0–3 here, 4–7
        // for tier 2 and 8–11 for tier 3.
        g1[0] = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(0, 4), UnityEngine.Random.Range(0, 4), 101);
        AddGearControl.AddGear(g1[0]);
        ShowAll(new int[] { 7 },g1,new float[]{1,1});
        infogroud.change();
        PlayerControl.Instance.Des();
        GameStatesControl.Instance.vipCur = Resources.Load("Database/vip/vip" + PlayerPrefs.GetInt("currentvip")) as VipInfo;
        CreatePlayer(PlayerPrefs.GetInt("indexbody"));
    }
    public void EndIapVip2()
    {
        PlayerPrefs.SetInt("currentvip", 2);
        PlayerPrefs.SetString("timeendvip",(System.DateTime.Now+new System.TimeSpan(30, 0, 0, 0)).ToString());
        vipUI.Init();
        GearBase[] g1 = new GearBase[1];
        g1[0] = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(4, 8), UnityEngine.Random.Range(0, 4), 101);
        AddGearControl.AddGear(g1[0]);
        ShowAll(new int[] { 8 }, g1, new float[] { 1, 1 });
        infogroud.change();
        PlayerControl.Instance.Des();
        GameStatesControl.Instance.vipCur = Resources.Load("Database/vip/vip" + PlayerPrefs.GetInt("currentvip")) as VipInfo;
        CreatePlayer(PlayerPrefs.GetInt("indexbody"));
    }
    public void EndIapVip3()
    {
        PlayerPrefs.SetInt("currentvip", 3);
        PlayerPrefs.SetString("timeendvip",(System.DateTime.Now+new System.TimeSpan(30, 0, 0, 0)).ToString());
        vipUI.Init();
        GearBase[] g1 = new GearBase[1];
        g1[0] = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(8, 12), UnityEngine.Random.Range(0, 4), 101);
        AddGearControl.AddGear(g1[0]);
        ShowAll(new int[] { 9 }, g1, new float[] { 1, 1 });
        infogroud.change();
        PlayerControl.Instance.Des();
        GameStatesControl.Instance.vipCur = Resources.Load("Database/vip/vip" + PlayerPrefs.GetInt("currentvip")) as VipInfo;
        CreatePlayer(PlayerPrefs.GetInt("indexbody"));
    }
    public void EndSaleGem1()
    {
        // Adds to the saved value, which equals the gem field because the Gem setter writes both.
        Gem = PlayerPrefs.GetFloat("gem") + 50;
        ShowNormalItemShop(1, 50);
    }
    public void Tryopen()
    {
        LoadingControl.Instance.CallNext();
        PlayerPrefs.SetString("nextscenes", "GamePlayTry");
        GameStatesControl.Instance.gameType = GameStatesControl.GameType.trymode;
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Returns 1 or 0 for the first promoted app that is installed and not yet rewarded, checked in
    /// that order, or 1000 when neither applies.
    /// </summary>
    public int CheckApp()
    {
        if(PlayerPrefs.GetInt("rateidletap")==0 &&Instance.IsAppInstalled("com.idle.tap.tap.heroes.stickman")){
            return 1;
        }
        if(PlayerPrefs.GetInt("rategalaxy")==0&&Instance.IsAppInstalled("com.phoenix.galaxy.shooter.sky.strike.force.attack.reloaded")){
            return 0;
        }
        return 1000;
    }
    /// <summary>
    /// Mirror of CheckApp: 1 or 0 for the first promoted app that is not yet rewarded and not
    /// installed, otherwise 1000.
    /// </summary>
    public int CheckFailApp()
    {
        if(PlayerPrefs.GetInt("rateidletap")==0 &&!Instance.IsAppInstalled("com.idle.tap.tap.heroes.stickman")){
            return 1;
        }
        if(PlayerPrefs.GetInt("rategalaxy")==0&&!Instance.IsAppInstalled("com.phoenix.galaxy.shooter.sky.strike.force.attack.reloaded")){
            return 0;
        }
        return 1000;
    }
    public void CreateRndWing()
    {
        GearBase g = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(0,3), 4, 101);
        AddGearControl.AddGear(g);
    }
    /// <summary>
    /// Depth-first walk over the object and all its children. Objects named policy, load, save or
    /// login are deactivated, but the walk still goes into them, and any Text containing "Do you
    /// want to" is replaced with a fixed Chinese quit prompt.
    /// </summary>
    private void Recursive(GameObject parentGameObject)
    {
        AndroidAgent.log("menu::enter");
        if(parentGameObject.transform.parent!=null){
        AndroidAgent.log("unity::gameObject::recrsive::"+parentGameObject.transform.parent.gameObject.name+"==>"+parentGameObject.name);}

        if (parentGameObject.name == "policy") 
        {
            parentGameObject.SetActive(false);
        } 
        else if (parentGameObject.name == "load") 
        {
            parentGameObject.SetActive(false);
        } 
        else if (parentGameObject.name == "save")  
        {
            parentGameObject.SetActive(false);
        } 
        else if (parentGameObject.name == "login") 
        {
            parentGameObject.SetActive(false);
        }

        //Thay đổi ngôn ngữ lời thoại
        var text = parentGameObject.GetComponent<Text>();
        if (text != null) { 
            AndroidAgent.log("unity::gameObject::"+parentGameObject.name+"::"+text.text);
            if(text.text.Contains("Do you want to"))
            {
                text.text = "现在退出游戏吗?\n记得回来领取奖励.";
            }
        }

            // This is the expansion of a foreach over the transform: the enumerator is disposed
            // even if a child's recursion throws.
            IEnumerator enumerator = parentGameObject.transform.GetEnumerator();     
            try {     
                while (enumerator.MoveNext())  
                {     
                    Transform child = (Transform) enumerator.Current;    
                    this.Recursive (child.gameObject);
                }     
            }  
            finally {     
                IDisposable disposable = enumerator as IDisposable;     
                if (disposable != null) 
                {     
                    disposable.Dispose ();     
                }     
            }     
    }
    /// <summary>
    /// FindObjectOfType only returns active canvases; the fallback looks for an object named
    /// "Canvas", and if that is missing the .gameObject access throws, which is caught, logged, and
    /// turned into a null return.
    /// </summary>
    private GameObject GetUIRoot()
    {
        try
        {
            if (FindObjectOfType<Canvas>() != null)
            {
                return FindObjectOfType<Canvas>().gameObject;
            }
            else
            {
                return GameObject.Find("Canvas").gameObject;
            }
        }
        catch (Exception ex)
        {
            Debug.Log("获取根节点失败原因：" + ex);
        }

        return null;
    }
}
