/*
 * Loads the title scene and reads back what start-up writes: first-launch defaults and what a
 * later launch keeps, the VIP tier checked against its saved end date, and the reminder
 * notifications. Each test reads PlayerPrefs, GameStatesControl or NotificationManager right after
 * the scene load.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class StartUpTests : Play
{
    [Fact]
    public void FirstLaunchWritesTheNewPlayerAndALaterOneOnlyReturnsToTheMenuTutorial()
    {
        Engine.LoadScene("Title");
        Assert.Equal(1, PlayerPrefs.GetInt("levelnv"));
        Assert.Equal("Dark Legend", PlayerPrefs.GetString("name"));
        Assert.Equal("mapnormal1", PlayerPrefs.GetString("selectmap"));
        Assert.Equal(0, PlayerPrefs.GetInt("ftur"));
        Assert.Equal(0, PlayerPrefs.GetInt("tur"));
        Assert.Equal(100, PlayerPrefs.GetInt("indexweapon"));

        PlayerPrefs.SetInt("levelnv", 4);
        PlayerPrefs.SetFloat("gold", 250);
        Restart();
        // The second launch only sets ftur to 7 and keeps the level and gold set before it.
        Assert.Equal(7, PlayerPrefs.GetInt("ftur"));
        Assert.Equal(4, PlayerPrefs.GetInt("levelnv"));
        Assert.Equal(250f, PlayerPrefs.GetFloat("gold"));
    }

    [Theory]
    [InlineData(-2, 0)]
    [InlineData(3, 2)]
    public void VipTierLastsUntilItsEndDate(int daysLeft, int tier)
    {
        // An end date 2 days past drops tier 2 to 0, and one 3 days ahead keeps it. In both cases
        // vipCur must be the same object as the loaded vip asset for that tier.
        PlayerPrefs.SetInt("currentvip", 2);
        PlayerPrefs.SetString("timeendvip", DateTime.Now.AddDays(daysLeft).ToString());
        Engine.LoadScene("Title");
        Engine.Frames(1);
        Assert.Equal(tier, PlayerPrefs.GetInt("currentvip"));
        Assert.Equal(tier, GameStatesControl.Instance.vipCur.idVip);
        Assert.Same(Resources.Load("Database/vip/vip" + tier), GameStatesControl.Instance.vipCur);
    }

    [Fact]
    public void StartSchedulesTheThreeReminders()
    {
        Engine.LoadScene("Title");
        Engine.Frames(1);
        // Sorted by id, the pending reminders are due after 8, 24 and 48 hours.
        Assert.Equal(new[] { 8.0, 24.0, 48.0 }, NotificationManager.Pending.OrderBy(n => n.id).Select(n => n.delay.TotalHours));
        Assert.Equal(new[] { 1, 2, 3 }, NotificationManager.Pending.Select(n => n.id).OrderBy(i => i));
    }
}
