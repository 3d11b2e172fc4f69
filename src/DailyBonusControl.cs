/*
 * The daily bonus calendar. Its tiles (ItemDailyBonusControl, days 1 to items.Length) are the days
 * of the calendar and indextime is today's tile: it moves one tile on with every calendar day since
 * the day kept in "timedailybonus", and after the last tile the calendar starts over at the first
 * with every "CollectDay{n}" cleared. checkStart opens the panel when today's tile is not yet
 * taken; Active opens it whatever the state.
 */
using System;
using UnityEngine;

public class DailyBonusControl : MonoBehaviour
{
    public static DailyBonusControl Instance;
    public ItemDailyBonusControl[] items;
    public int indextime;

    void Awake()
    {
        Instance = this;
    }

    public void checkStart()
    {
        CheckDay();
        if (PlayerPrefs.GetInt("CollectDay" + indextime) == 0)
        {
            Active();
        }
    }

    public void Active()
    {
        CheckDay();
        gameObject.SetActive(true);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Init(indextime);
        }
    }

    /// <summary>
    /// Brings indextime to today's tile; DailyBonusButton calls it for its red dot while the panel
    /// is still closed.
    /// </summary>
    public void CheckDay()
    {
        if (!PlayerPrefs.HasKey("timedailybonus") || PlayerPrefs.GetString("timedailybonus") == string.Empty)
        {
            PlayerPrefs.SetInt("indextime", 1);
            PlayerPrefs.SetString("timedailybonus", DateTime.Now.ToString());
        }
        else
        {
            int days = (DateTime.Now.Date - Convert.ToDateTime(PlayerPrefs.GetString("timedailybonus")).Date).Days;
            if (days > 0)
            {
                int next = PlayerPrefs.GetInt("indextime") + days;
                if (next > items.Length)
                {
                    next = (next - 1) % items.Length + 1;
                    for (int i = 1; i <= items.Length; i++)
                    {
                        PlayerPrefs.DeleteKey("CollectDay" + i);
                    }
                }
                PlayerPrefs.SetInt("indextime", next);
                PlayerPrefs.SetString("timedailybonus", DateTime.Now.ToString());
            }
        }
        indextime = PlayerPrefs.GetInt("indextime");
    }
}
