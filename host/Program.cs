using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZenmeNia;

// The start: what Unity does at launch. It creates the boot object, runs the frame loop for a
// few seconds (the engine stand-in prints the log) and names the scene the game asked for.
public static class Program
{
    public static int Main()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-data"));

        Console.WriteLine("Boot: saved data in " + Application.persistentDataPath);
        new GameObject("TallenorMainController").AddComponent<TallenorMainController>();
        Player.Run(3f);

        Console.WriteLine("Scene entered: " + SceneManager.LastLoadedScene);
        Console.WriteLine("Errors: " + Player.Errors.Count);
        return 0;
    }
}
