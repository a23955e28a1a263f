using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean world with its own save folder, reads what the game printed,
/// and fails if a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string saves = Path.Combine(Path.GetTempPath(), "ninja-test-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("NINJA_SAVE_DIR", saves);
        Engine.Reset();
        Scenes.Register();
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        var thrown = Engine.Exceptions.ToArray();
        Engine.Reset();
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
        Assert.Empty(thrown);
    }

    protected string Log => log.ToString();

    /// <summary>The game's first launch (the Start scene), then the level.</summary>
    protected ControlPlayer StartLevel()
    {
        Engine.LoadScene("Start");
        Engine.LoadScene("Level 01");
        Engine.Run(0.1f);
        return ControlPlayer.Instance;
    }

    protected static T Make<T>(string name, float x = 0, float y = 0, string tag = "Untagged") where T : Component, new()
    {
        T component = null;
        Engine.Build(() => component = Scenes.Make(name, x, y, tag: tag).AddComponent<T>());
        return component;
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>A box with a tag, to touch triggers with; it moves only when a test moves it.</summary>
    protected static GameObject Toucher(string tag, float x, float y = 0)
    {
        GameObject go = null;
        Engine.Build(() => Scenes.Box(go = Scenes.Make(tag + "Toucher", x, y, tag: tag), 1, 1, true));
        return go;
    }

    protected static void MoveTo(GameObject go, float x, float y = 0)
    {
        go.transform.position = new Vector3(x, y, 0);
        Engine.Step();
    }

    /// <summary>The z angle between -180 and 180.</summary>
    protected static float AngleZ(Transform t) => Mathf.DeltaAngle(0, t.eulerAngles.z);

    protected int Count(string text) => Log.Split(text).Length - 1;

    protected static ControlPlayer Put(ControlPlayer player, float x, float y = 0)
    {
        player.transform.position = new Vector3(x, y, 0);
        Engine.Run(0.1f);
        return player;
    }

    protected static GameObject Child(string name, GameObject parent, float x = 0, float y = 0) => Scenes.Make(name, x, y, parent.transform);

    protected static GameObject Hidden(string name)
    {
        var go = Scenes.Make(name);
        go.SetActive(false);
        return go;
    }
}
