/*
 * Shared base for the xunit tests: the constructor sends all console output to Log and calls
 * Fresh, which calls EngineHost.Reset, points UNITY_PERSISTENT_DATA_PATH at a new temporary folder
 * and puts an empty GameCacheInfo into the account singleton. Parallel runs are disabled because
 * the console writer, the environment variable and the singleton are process-wide. The helpers
 * drive the game with Host commands and read objects back by hierarchy path. S, P and C are path
 * prefixes for the start screen, the shop panel and the shop's scroll content.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset engine, a fresh save folder and a new player, and runs the game through the host.
public abstract class GameTest
{
    protected const string S = "UIRoot/Canvas/UI_StartUI/Other/";
    protected const string P = "UIRoot/Canvas/UI_Store(Clone)/BackMask/";
    protected const string C = P + "Scroll View/Viewprot/Content/";
    /// <summary>
    /// Collects everything written to the console, so tests can look for logged lines such as the
    /// unpaid purchase answers.
    /// </summary>
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Log);
        Fresh();
    }

    protected void Fresh()
    {
        EngineHost.Reset();
        // A new GUID folder on each call keeps each test's save apart from other tests and from
        // earlier runs.
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        GameAccountCahche.GetInstance().GameCacheInfo = new GameCacheInfo();
    }

    protected static GameCacheInfo Info
    {
        get { return GameAccountCahche.GetInstance().GameCacheInfo; }
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    protected static GameObject Obj(string path)
    {
        return Host.Find(path);
    }

    protected static bool Active(string path)
    {
        return Host.Find(path).activeInHierarchy;
    }

    protected static string TextOf(string path)
    {
        return Host.Find(path).GetComponent<Text>().text;
    }

    protected static Image ImageOf(string path)
    {
        return Host.Find(path).GetComponent<Image>();
    }

    // The active tiles of a shop section (the Random section's button excluded).
    protected static int Tiles(string section)
    {
        Transform parent = Host.Find(C + section).transform;
        int count = 0;
        for (int i = 0; i < parent.childCount; i++)
        {
            // activeSelf counts a tile by its own flag, whatever its parents' state. Children
            // without a ShopItem, such as the Random section's button, are not counted.
            if (parent.GetChild(i).gameObject.activeSelf && parent.GetChild(i).GetComponent<ShopItem>() != null)
            {
                count++;
            }
        }
        return count;
    }

    protected static void OpenShop()
    {
        Host.Start();
        // One frame is run after the click before any test reads the shop.
        Run("click " + S + "SkinButton", "frames 1");
    }
}
