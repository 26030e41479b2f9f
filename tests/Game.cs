using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example's scene, played by its commands, with the highscore server stand-in on a free
/// loopback port and the saves in a temporary folder.
/// </summary>
public static class Game
{
    private static readonly int port;

    public static HighscoreServer.HighscoreServer Server { get; private set; }

    static Game()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        StartServer();
        Environment.SetEnvironmentVariable("HIGHSCORE_SERVER", Server.Url);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "survival-tests-" + Guid.NewGuid().ToString("N")));
    }

    public static void StartServer()
    {
        Server = new HighscoreServer.HighscoreServer(port);
        Server.Start();
    }

    public static GameController Controller
    {
        get { return GameController.INSTANCE; }
    }

    public static Player Player
    {
        get { return GameController.INSTANCE.Player; }
    }

    /// <summary>
    /// A first launch: no saved player.
    /// </summary>
    public static void FirstLaunch()
    {
        Quit();
        File.Delete(Path.Combine(Application.persistentDataPath, "player.dat"));
        Launch();
    }

    /// <summary>
    /// Quits the game in play, if any, and launches it again with the saved player.
    /// </summary>
    public static void Launch()
    {
        Quit();
        Scene.Build();
        Engine.Frames(10);
    }

    private static void Quit()
    {
        if (GameController.INSTANCE != null && !Engine.QuitRequested)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// A new player who has done the tutorial, on the stage selection.
    /// </summary>
    public static void LaunchPastTutorial()
    {
        FirstLaunch();
        Player.TutorialSuceeded = true;
        Launch();
    }

    /// <summary>
    /// Opens stage 1 and starts the round.
    /// </summary>
    public static void Play()
    {
        LaunchPastTutorial();
        Run("click StageRow", "frames 10", "key D", "contact Player Weapon");
    }

    /// <summary>
    /// Runs the commands and gives the screen after them; no script may have failed.
    /// </summary>
    public static string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
        return Commands.Show();
    }

    /// <summary>
    /// What the game prints while the commands run.
    /// </summary>
    public static string Printed(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    /// <summary>
    /// Puts the item in the player's inventory, in the slot.
    /// </summary>
    public static InventoryItem Slotted(Item item, ItemQuality itemQuality, int itemSlotIndex)
    {
        InventoryItem inventoryItem = new InventoryItem(InventoryItem.GetItemData(item, itemQuality));
        inventoryItem.IsActive = true;
        inventoryItem.ItemSlotIndex = itemSlotIndex;
        Player.Inventory.AddItem(inventoryItem);
        return inventoryItem;
    }
}
