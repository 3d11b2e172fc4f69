// Test helper: boots the engine stand-in with fresh PlayerPrefs in a temporary folder and drives
// the real content as a player would.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Debug.Sink = null;
        Engine.Boot(Data, 7);
    }

    /// <summary>Launches the game (the Title scene and its persistent objects) and goes straight
    /// to a scene, as a player arriving there from the title would.</summary>
    protected static void StartIn(string scene)
    {
        Engine.LoadScene("Title");
        Engine.Frames(1);
        Engine.LoadScene(scene);
        Engine.Frames(1);
    }

    /// <summary>Launches the game as a returning player past the tutorials and comes through the
    /// loading screen to that scene, prefs set once the loading screen has started.</summary>
    protected static void Arrive(string scene = "Menu", Action prefs = null)
    {
        Engine.LoadScene("Title");
        Engine.Frames(1);
        PlayerPrefs.SetInt("tur", 2);
        PlayerPrefs.SetInt("ftur", 7);
        Engine.LoadScene("spl");
        Engine.Frames(1);
        prefs?.Invoke();
        PlayerPrefs.SetString("nextscenes", scene);
        Engine.Wait(2.2f);
        Assert.Equal(scene, Engine.SceneName);
    }

    /// <summary>The label at that path under the battle's Canvas.</summary>
    protected static string Label(string path) => Engine.Texts(GameObject.Find("Canvas")).First(t => t.path == "/Canvas/" + path).text;

    protected static PlayerControl Hero => PlayerControl.Instance;

    protected static EnemyBase Nearest() => WaveManager.Instance.ListEBase
        .Where(e => e.gameObject.activeInHierarchy && e.enemyState != EnemyBase.EnemyState.die && e.gameObject.layer == LayerMask.NameToLayer("enemy"))
        .OrderBy(e => Math.Abs(e.transform.position.x - Hero.transform.position.x)).FirstOrDefault();

    /// <summary>Plays through the HUD as a player would: holds attack and the move button toward the
    /// nearest enemy (or on while the "go" arrow shows) until done, for at most that many seconds.</summary>
    protected static void Fight(Func<bool> done, float seconds = 120, bool attack = true)
    {
        if (attack) Tap("InitUIPlayerControl", "OnAttackBt");
        string held = null;
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            var e = Nearest();
            float dx = e != null ? e.transform.position.x - Hero.transform.position.x : GameManager.Instance.go.activeInHierarchy ? 9 : 0;
            string want = dx > 1 ? "Right" : dx < -1 ? "Left" : dx * Hero.transform.right.x < -0.3f ? (dx > 0 ? "Right" : "Left") : null;
            if (want != held)
            {
                if (held != null) Tap("InitUIPlayerControl", "Out" + held + "Bt");
                if (want != null) Tap("InitUIPlayerControl", "On" + want + "Bt");
                held = want;
            }
            Engine.Frame();
        }
        if (held != null) Tap("InitUIPlayerControl", "Out" + held + "Bt");
        Tap("InitUIPlayerControl", "OutAttackBt");
    }

    /// <summary>Ends this run as the host's quit does and starts the game again on the same data.</summary>
    protected void Restart(string scene = "Title")
    {
        Assert.Equal(0, Engine.ExceptionCount);
        PlayerPrefs.Save();
        Engine.Boot(Data, 7);
        Engine.LoadScene(scene);
    }

    protected static T Find<T>(string objectName = null) where T : Component
        => Engine.FindAll<T>().FirstOrDefault(c => objectName == null || c.name == objectName);

    protected static void Tap(string target, string method, string arg = null)
        => Assert.StartsWith("tapped", Engine.Tap(target, method, arg));

    public void Dispose()
    {
        Assert.Equal(0, Engine.ExceptionCount);
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
