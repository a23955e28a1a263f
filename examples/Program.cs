// The start: this program does the engine's part with the stand-ins in stubs/. It loads the
// Start scene as the game does, presses start, goes through Loading to "Level 01" and plays it
// through the on-screen buttons, then prints what the game saved.
using System;
using MadLevelManager;
using SIS;
using UnityEngine;

public static class Program
{
    static void Press(string button) => Engine.PointerDown(GameObject.Find(button));
    static void Release(string button) => Engine.PointerUp(GameObject.Find(button));

    static void RunUntil(Func<bool> done, float seconds = 20)
    {
        for (double end = Time.time + seconds; !done() && Time.time < end;) Engine.Step();
    }

    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Start");
        Engine.Run(0.5f);
        StartNinja.startNinjaInstant.StartButton();
        RunUntil(() => Application.loadedLevelName == "Level 01");
        Engine.Run(0.5f);
        var ninja = ControlPlayer.Instance;
        Func<float> x = () => ninja.transform.position.x;

        Press("MoveRight");
        RunUntil(() => x() >= 7);
        Release("MoveRight");
        Press("At3");
        Engine.Run(1);
        Press("MoveRight");
        RunUntil(() => !ninja.isControl);
        RunUntil(() => ninja.isControl);
        Release("MoveRight");
        Press("MoveRight");
        RunUntil(() => x() >= 16.2f);
        Press("Jump");
        RunUntil(() => GameObject.Find("PanelComplete") != null);
        Engine.Run(0.5f);

        Console.WriteLine("Lives: " + ninja.numLife + ", gold: " + ninja.numGold + ", stars: " + ninja.numStar);
        foreach (var property in new[] { "star_1", "star_2", "star_3", "completed" })
            Console.WriteLine("Level 01 " + property + ": " + MadLevelProfile.GetLevelBoolean("Level 01", property));
        Console.WriteLine("Saved funds: " + DBManager.GetFunds("coins") + " coins, " + DBManager.GetFunds("gems") + " gems");
    }
}
