// The start: this program does the engine's part with the stand-ins in stubs/. It loads the
// Start scene as the game does, presses start, goes through Loading to "Level 01" and plays it
// through the on-screen buttons, then prints what the game saved.
using System;
using System.Linq;
using MadLevelManager;
using SIS;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Start");
        Engine.Run(0.5f);
        StartNinja.startNinjaInstant.StartButton();
        Engine.Run(2);
        Console.WriteLine("Loaded: " + Application.loadedLevelName);
        Engine.Run(3);
    }
}
