/*
 * Keeps a stamina count that regains one point per real minute up to 150, saving the count and a
 * UTC timestamp in PlayerPrefs. On Awake and on resume from pause it credits the whole minutes
 * passed since the saved timestamp and schedules the next tick. Update then adds a point every 60
 * unscaled seconds, and other code spends or grants stamina through changeStamina.
 */
using System;
using UnityEngine;

public class StaminaControl : MonoBehaviour
{
    public static StaminaControl Instance;
    /// <summary>
    /// Unscaled game time at which the next point is due.
    /// </summary>
    public float CurrentTime;
    private float NextTime;

    public int Stamina;

    private void Awake()
    {
        Instance = this;
        if(PlayerPrefs.HasKey("TimeStamina") && PlayerPrefs.GetString("TimeStamina") != string.Empty)
        {
            Stamina = (int)PlayerPrefs.GetFloat("stamina");
            var getOld = Convert.ToDateTime(PlayerPrefs.GetString("TimeStamina"));
            TimeSpan diff = DateTime.UtcNow.Subtract(getOld);
            // Credits one point per whole minute away and keeps the leftover seconds: after 3 min
            // 20 s, +3 points, the next tick comes in 40 s, and the stored time moves back 20 s so
            // those seconds still count.
            changeStamina((int)diff.TotalMinutes);
            CurrentTime = Time.unscaledTime + 60f - diff.Seconds;
            PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.Subtract(new TimeSpan(0,0, diff.Seconds)).ToString());
        }
        else
        {
            // Missing or empty timestamp starts stamina full at 150.
            PlayerPrefs.SetString("TimeStamina",DateTime.UtcNow.ToString());
            Stamina = 150;
            PlayerPrefs.SetFloat("stamina", 150);
            CurrentTime = Time.unscaledTime + 60f;
        }

    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps regeneration running when timeScale changes.
        if(CurrentTime <= Time.unscaledTime)
        {
            CurrentTime = Time.unscaledTime + 60f;
            changeStamina(1);
            PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.ToString());
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // On resume, repeats the Awake catch-up.
        if(!pause)
        {
            if (PlayerPrefs.HasKey("TimeStamina") && PlayerPrefs.GetString("TimeStamina") != string.Empty)
            {
                Stamina = (int)PlayerPrefs.GetFloat("stamina");
                var getOld = Convert.ToDateTime(PlayerPrefs.GetString("TimeStamina"));
                TimeSpan diff = DateTime.UtcNow.Subtract(getOld);
                changeStamina((int)diff.TotalMinutes);
                CurrentTime = Time.unscaledTime + 60f - diff.Seconds;
                PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.Subtract(new TimeSpan(0, 0, diff.Seconds)).ToString());
            }
            else
            {
                PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.ToString());
                Stamina = 150;
                PlayerPrefs.SetFloat("stamina", 150);
                CurrentTime = Time.unscaledTime + 60f;
            }
        }
    }

    public void changeStamina(int value, bool clamp = false)
    {
        // Without clamp, gains are capped at 150 and ignored once stamina is above 150, while
        // losses apply with no floor. With clamp true, the value is added with no bounds. A zero
        // value is still saved.
        if (!clamp)
        {
            if (Stamina <= 150 && value > 0)
            {
                Stamina = Mathf.Clamp(Stamina + value, 0, 150);
            }
            else if (value < 0)
            {
                Stamina = Stamina + value;
            }
        }
        else
        {
            Stamina = Stamina + value;
        }
        // Saved on every call and mirrored to the menu when one exists.
        PlayerPrefs.SetFloat("stamina", Stamina);
        if(MenuControl.Instance != null)
        {
            MenuControl.Instance.Stamina = Stamina;
        }
    }

    public bool CheckStamina(int value)
    {
        return value <= Stamina;
    }
}
