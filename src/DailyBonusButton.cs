/*
 * The menu's daily bonus button: its red dot shows while today's tile of the calendar is not yet
 * taken. Check runs at the start and again after each claim.
 */
using UnityEngine;

public class DailyBonusButton : MonoBehaviour
{
    public static DailyBonusButton Instance;
    public DailyBonusControl daily;
    public GameObject redDot;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Check();
    }

    public void Check()
    {
        daily.CheckDay();
        redDot.SetActive(PlayerPrefs.GetInt("CollectDay" + daily.indextime) == 0);
    }
}
