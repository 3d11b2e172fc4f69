/*
 * Keeps one globally reachable instance, kept alive across scene loads, that carries the current
 * game state, game type, VIP data and a few counters. At start it resets the saved VIP level to 0
 * when the stored VIP end time is missing, empty or already past. It then loads the VipInfo asset
 * for that level from Resources.
 */
using UnityEngine;
using System;
public class GameStatesControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it stays null until this object has woken, and a later copy's Awake
    /// overwrites it.
    /// </summary>
    public static GameStatesControl Instance;
    public enum GameState
    {
        menu,
        loading,
        selectmap,
        playing,
        win,
        gameover,
        pause
    }
    public enum GameType
    {
        campaign,
        endless,
        tutorial,
        trymode,
        tower
    }

    public VipInfo vipCur;
    public int indexGear;
    public int countDownGear;
    public int countGemClick;
    public GameStatesControl.GameState gameState;
    public GameStatesControl.GameType gameType;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        // Convert.ToDateTime throws a FormatException if the saved string cannot be parsed as a
        // date.
        if (!PlayerPrefs.HasKey("timeendvip") || PlayerPrefs.GetString("timeendvip") == string.Empty || (DateTime.Compare(System.Convert.ToDateTime(PlayerPrefs.GetString("timeendvip")), DateTime.Now) < 0))
        {
            PlayerPrefs.SetInt("currentvip", 0);
        }
        // The asset path takes the stored level as a suffix, so level 0 loads "Database/vip/vip0";
        // the "as" cast yields null if the asset is missing or is not a VipInfo.
        vipCur = Resources.Load("Database/vip/vip" + PlayerPrefs.GetInt("currentvip")) as VipInfo;
        countDownGear = 0;
        countGemClick = 0;
        indexGear = 100;//số bánh răng mở ra
        if(PlayerPrefs.GetFloat("gem") > 50000)
        {
            PlayerPrefs.SetFloat("gem",1000);
        }
    }
}
