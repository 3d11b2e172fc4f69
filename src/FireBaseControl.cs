/*
 * Analytics for the whole run: events, ad rewards and user properties go to the analytics SDK.
 */
using UnityEngine;

public class FireBaseControl : MonoBehaviour
{
    public static FireBaseControl Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LogEvent(string name)
    {
        Analytics.Events.LogEvent(name);
    }

    public void LogEventAds(string name)
    {
        Analytics.Events.LogEvent("ads_reward", "placement", name);
    }

    public void SetUserProperties(string name, string value)
    {
        Analytics.Events.SetUserProperty(name, value);
    }
}
