// The host: plays Unity's part for the game's scripts (builds the scenes, runs the frames, delivers taps and keys, shows the screen's labels).
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--data")
            Application.persistentDataPath = args[1];
        Scenes.RegisterAll();
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Host.Execute(line, Console.Out);
        Host.Leave();
    }
}
