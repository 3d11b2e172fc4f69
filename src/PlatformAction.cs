/*
 * Bridges Unity to the Android player activity. A singleton component created on demand survives
 * scene loads and caches the UnityPlayer class and its current activity in static fields. Static
 * helpers call the activity's doAction and doExitGame methods, each fetching the activity itself
 * instead of reading the cached field.
 */
using UnityEngine;
public class PlatformAction : MonoBehaviour {
    private static PlatformAction _instance;
    public static PlatformAction Instance
    {
        get
        {
            // Reuses an instance already in the scene if there is one; otherwise it creates a new
            // GameObject kept across scene loads.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PlatformAction)) as PlatformAction;
                if (_instance == null)
                {
                    _instance = new GameObject("PlatformAction").AddComponent<PlatformAction>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }

    public static AndroidJavaClass jc;
    public static AndroidJavaObject currentActivity;

    public static void DoAction(string action)
    {
        // These handles are short-lived and disposed by the using blocks, separate from the static
        // jc and currentActivity fields.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            activity.Call("doAction", action);
        }
    }

    void Awake()
    {
        // The first instance to awake becomes the singleton and any later duplicate destroys its
        // own GameObject; Init still runs in both cases because it is static.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
        Init();
    }
    public static void Init()
    {
        // Caches only once and only on Android, so on other platforms both static fields stay
        // null.
        if(currentActivity == null && Application.platform == RuntimePlatform.Android)
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    public void OnActionReceived(string productId)
    {
    }

    public static void ExitGame()
    {
        // Looks the activity up again on each call rather than using currentActivity.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("doExitGame");
    }
}
