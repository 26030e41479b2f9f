using System;
using UnityEngine;

/// <summary>
/// The game's start: builds the scene, then plays it by the commands typed on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scene.Build();
        Engine.Frame();
        Console.WriteLine("Commands: " + Commands.HELP);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Commands.Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        if (!Engine.QuitRequested)
        {
            Application.Quit();
        }
    }
}
