using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game is one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene anew and plays it with the player, keeping what was printed.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetOut(log);
        Player.Restart();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Run(command);
        }
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static int Gold
    {
        get { return GoldSystem.Instance.currentGold; }
    }

    protected static Fish[] AllFish
    {
        get { return UnityEngine.Object.FindObjectsOfType<Fish>(); }
    }

    /// <summary>
    /// Presses FishButtonN and clicks the screen point over a world position; returns the newest fish.
    /// </summary>
    protected static Fish Buy(int n, Vector3 world)
    {
        Player.Press("FishButton" + n);
        ClickAt(world);
        return AllFish.LastOrDefault();
    }

    protected static void ClickAt(Vector3 world, int button = 0)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        Player.Click(screen.x, screen.y, button);
    }
}
