// The engine's part: builds the views, then runs the game's screens from lines a player types.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Build must come first, because it registers the Resources paths and the UFE config that
        // later commands load and read.
        Prefabs.Build();
        Engine.Run(1);
        string line;
        // Reads until input ends, when ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops the gaps that runs of spaces leave, so an empty line gives
            // no words, becomes the "" command, and falls to the help text.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // Words that are missing come in as null, so "level 3" passes arg "3" and arg2
                // null.
                run(words.Length > 0 ? words[0] : "", words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : null);
            }
            catch (Exception e)
            {
                // A bad command prints its innermost cause, and the loop goes on reading.
                Console.WriteLine(e.GetBaseException());
            }
        }
    }

    static void run(string command, string arg, string arg2)
    {
        switch (command)
        {
            case "mode":
                UFE.gameMode = Enum.Parse<GameMode>(arg);
                break;
            case "level":
                GameConstants.MapLevelNo = int.Parse(arg);
                // "level 3 2" sets level 3 and WORLDMAP_LEVEL2, and a world outside 1 to 5 makes
                // Enum.Parse throw.
                if (arg2 != null) GameConstants.NestedgameMode = Enum.Parse<GameConstants.WorldLevelGameMode>("WORLDMAP_LEVEL" + arg2);
                break;
            case "open":
                UnityEngine.Object.Instantiate(Resources.Load(arg));
                Engine.Run(1);
                break;
            case "tap":
                GameObject go = GameObject.Find(arg);
                // A name that finds nothing, and an object without a Button, both lead to the
                // message below.
                Button button = go == null ? null : go.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("No button " + arg + " shows.");
                    break;
                }
                button.onClick();
                Engine.Run(1);
                break;
            case "frames":
                Engine.Run(int.Parse(arg));
                break;
            case "gauge":
                UFE.config.player1Character.currentGaugePoints = float.Parse(arg);
                break;
            case "show":
                Console.Write(Engine.Show());
                break;
            default:
                Console.WriteLine("Commands: mode GAMEMODE, level N [WORLD], open PATH, tap NAME, frames N, gauge POINTS, show");
                break;
        }
    }
}
