// The engine's part: `dotnet run --project example [-- SAVE_FOLDER]` starts the game and reads one
// command a line until the input ends, `quit`, or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host.Start(args.Length > 0 ? args[0] : "save");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output = Host.Run(line);
            if (output != null) Console.WriteLine(output);
        }
    }
}
