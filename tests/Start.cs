using System.Collections.Generic;
using RunForMoney;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the README's start does (Program.Load) on a fresh engine, and sends input
/// through the start's own commands (Program.Run).
/// </summary>
public static class Start
{
    public static readonly List<string> Log = new List<string>();

    public static void Game(int stage = 1, bool isMale = true, StageInfo.ControlSetting control = StageInfo.ControlSetting.BUTTON, bool tutorialsRead = true)
    {
        EngineDriver.Reset();
        Log.Clear();
        EngineDriver.Output = Log.Add;
        if (tutorialsRead)
        {
            for (int page = 1; page <= 3; page++)
            {
                PlayerPrefs.SetInt("PAGE_IS_READ" + page, 1);
            }
        }
        Program.Load(stage, isMale, control);
    }

    /// <summary>The game started and its countdown run, so the round is playing.</summary>
    public static GameManager Round(int stage = 1, bool isMale = true, StageInfo.ControlSetting control = StageInfo.ControlSetting.BUTTON)
    {
        Game(stage, isMale, control);
        Program.Run("wait 13");
        Assert.Equal(GameManager.GameState.PLAYING, GameManager.Instance.State);
        return GameManager.Instance;
    }

    /// <summary>A playing round with no hunters: the spawn boxes are taken out before the countdown ends.</summary>
    public static GameManager Calm(int stage = 1, bool isMale = true, StageInfo.ControlSetting control = StageInfo.ControlSetting.BUTTON)
    {
        Game(stage, isMale, control);
        GameManager.Instance.Maze.SpawnSpots.Clear();
        Program.Run("wait 13");
        Assert.Equal(GameManager.GameState.PLAYING, GameManager.Instance.State);
        return GameManager.Instance;
    }

    /// <summary>Stage 1 with its spawn box letting the hunter out at a chosen node and facing; runs until it is out (round time 2 s).</summary>
    public static Enemy Hunter(int node, MovableDirection facing, bool isMale = true)
    {
        Game(isMale: isMale);
        SpawnSpot spot = GameManager.Instance.Maze.SpawnSpots[0];
        spot.NodeIndex = node;
        spot.Direction = facing;
        spot.SpawnPosition = GameManager.Instance.Maze.Nodes[node].Position;
        Do("wait 13", "wait 1");
        return GameManager.Instance.EnemyManager.Enemies[0];
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }
}
