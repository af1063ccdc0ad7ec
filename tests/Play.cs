using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a scene as the example builds it, typing the example's commands.</summary>
public abstract class Play
{
    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "tests-playerprefs.txt"));
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Physics.gravity = new Vector3(0, -9.81f, 0); // as the menu leaves it
        UnityEngine.Random.InitState(7);
        Input.horizontal = 0;
        Input.acceleration = Vector3.zero;
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Do(c);
    }

    /// <summary>Taps whenever tapNow says so, one frame down and one up, until done or 30 seconds.</summary>
    protected static void TapUntil(Func<bool> done, Func<bool> tapNow)
    {
        for (int frame = 0; frame < 60 * 30 && !done(); frame++)
        {
            Input.mouseHeld = !Input.mouseHeld && tapNow();
            Engine.Frame();
        }
        Input.mouseHeld = false;
        Assert.True(done());
    }

    protected static T Find<T>() where T : Component => Object.FindObjectsOfType<T>().First();

    protected static GameObject Panel(string name) => Scenes.panels.First(p => p.name == name);

    protected static string Text(string name) => Object.FindObjectsOfType<UnityEngine.UI.Text>().First(t => t.name == name).text;
}
