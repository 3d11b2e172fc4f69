/*
 * Schedules local Android reminders when the object starts. Start first clears earlier reminders,
 * either by the three ids stored in PlayerPrefs or all at once. It then schedules three reminders
 * at 8, 24 and 48 hours, each with a randomly picked title and message. CallNotiRepeat is the
 * shared scheduling helper, and CallNotiOpenBox is a static entry point for a reward-box reminder.
 */
using UnityEngine;

public class NotificationControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The three stored ids are cancelled only when IdNoti exists. IdNoti1 and IdNoti2 are
        // still read if they are missing, and GetInt then returns 0.
        if (PlayerPrefs.HasKey("IdNoti"))
        {
            Assets.SimpleAndroidNotifications.NotificationManager.Cancel(PlayerPrefs.GetInt("IdNoti"));
            Assets.SimpleAndroidNotifications.NotificationManager.Cancel(PlayerPrefs.GetInt("IdNoti1"));
            Assets.SimpleAndroidNotifications.NotificationManager.Cancel(PlayerPrefs.GetInt("IdNoti2"));
        }
        else
            Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();

        // Random.Range with int bounds returns 0 to 4, so exactly one case runs and default is
        // never reached. The same holds for the 24-hour and 48-hour picks below.
        switch (Random.Range(0, 5))
        {
            case 0:
                // The final argument differs per delay (1, 2 or 3) and is passed through as index,
                // which tells the three scheduled reminders apart.
                CallNotiRepeat(8,"FROZEN TREELINE is waiting for you to clear the dark monsters!","Join now!",1);
                break;
            case 1:
                CallNotiRepeat(8,"We need your assistance!","The light has vanished",1);
                break;
            case 2:
                CallNotiRepeat(8, "Fight now!", "Stamina is fully filled",1);
                break;
            case 3:
                CallNotiRepeat(8, "Don't  forget your daily bonus", "Don't  forget your daily bonus",1);
                break;
            case 4:
                CallNotiRepeat(8, "Unleash your power and fulfill your duty!", "Unleash your power and fulfill your duty!",1);
                break;
            default:
                break;
        }

        switch (Random.Range(0, 5))
        {
            case 0:
                CallNotiRepeat(24, "FROZEN TREELINE is waiting for you to clear the dark monsters!", "Join now!", 2);
                break;
            case 1:
                CallNotiRepeat(24, "We need your assistance!", "The light has vanished",2);
                break;
            case 2:
                CallNotiRepeat(24, "Fight now!", "Stamina is fully filled",2);
                break;
            case 3:
                CallNotiRepeat(24, "Don't  forget your daily bonus", "Don't  forget your daily bonus",2);
                break;
            case 4:
                CallNotiRepeat(24, "Unleash your power and fulfill your duty!", "Unleash your power and fulfill your duty!",2);
                break;
            default:
                break;
        }
        switch (Random.Range(0, 5))
        {
            case 0:
                CallNotiRepeat(48, "FROZEN TREELINE is waiting for you to clear the dark monsters!", "Join now!", 3);
                break;
            case 1:
                CallNotiRepeat(48, "We need your assistance!", "The light has vanished",3);
                break;
            case 2:
                CallNotiRepeat(48, "Fight now!", "Stamina is fully filled",3);
                break;
            case 3:
                CallNotiRepeat(48, "Don't  forget your daily bonus", "Don't  forget your daily bonus",3);
                break;
            case 4:
                CallNotiRepeat(48, "Unleash your power and fulfill your duty!", "Unleash your power and fulfill your duty!",3);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// timedelay is in hours, so 8 schedules a reminder eight hours from now. Every reminder uses
    /// the same light-blue tint and message icon.
    /// </summary>
    public void CallNotiRepeat(float timedelay, string TitleText, string MessageText, int index)
    {
        Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(System.TimeSpan.FromHours(timedelay), TitleText, MessageText, new Color(0, 0.6f, 1), Assets.SimpleAndroidNotifications.NotificationIcon.Message, false, index );
    }

    /// <summary>
    /// The delay is in minutes, so 30 schedules the reminder half an hour ahead. It passes 0 where
    /// CallNotiRepeat passes its index.
    /// </summary>
    public static void CallNotiOpenBox(int min)
    {
        Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(System.TimeSpan.FromMinutes(min), "Reward box is ready to open!", "Come get it!", new Color(0, 0.6f, 1), Assets.SimpleAndroidNotifications.NotificationIcon.Message, false, 0);
    }


}
