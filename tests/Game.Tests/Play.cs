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
