// The start: plays the game's scenes as the Unity host would. Reads commands from standard input and prints the screen
// after each (README). Arguments: "Test UI" starts in that scene; --seed N makes the deal repeatable.
using System;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        int seed = Array.IndexOf(args, "--seed");
        if (seed >= 0) UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
        Host host = new Host();
        Console.Write(host.Start(Array.IndexOf(args, "Test UI") >= 0 ? "Test UI" : Scenes.Splash));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0) Console.Write(host.Run(line));
        }
    }
}
