/*
 * Runs the game without a player through a single launch. It points the prefs file at the first
 * argument, or at a file beside the program, and registers the scenes. It then runs launch, title
 * tap and login bonus end in that order, quits, and prints what the managers and host hold
 * afterwards.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the host's part, as Unity would launch the game, and prints what it saw.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.PrefsPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "prefs.txt");
        Scenes.Register();

        // The steps follow the order a player meets them, and the printout reads the singletons
        // only after Quit.
        Scenes.Launch();
        Scenes.TapTitle();
        Scenes.LoginBonusEnd();
        EngineHost.Quit();

        Console.WriteLine("user ID:       " + GameManager.instance.userID);
        Console.WriteLine("first start:   " + (GameManager.instance.firstStartUp ? "yes" : "no"));
        Console.WriteLine("login:         " + GameManager.instance.loginInfo);
        Console.WriteLine("stamina:       " + StaminaManager.instance.staminaCount);
        Console.WriteLine("fish:          " + PlayerDataManager.instance.fishNum);
        Console.WriteLine("tickets:       " + PurchasableCurrencyManager.instance.currencyCount);
        Console.WriteLine("scene:         " + EngineHost.SceneName);
        Console.WriteLine("BGM:           " + Scenes.PlayingBGM());
        Console.WriteLine("errors:        " + EngineHost.Exceptions.Count);
    }
}
