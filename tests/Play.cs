using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the host as a player would, and fails on any exception the scripts print.
public static class Play
{
    public static void Run(params string[] commands)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Captured so that an exception a script only logs still fails the test. The finally block
        // restores the console even if a command throws.
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Host.Run(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", output.ToString());
    }

    public static T Get<T>(string path) => Host.Find(path).GetComponent<T>();

    public static bool Active(string path) => Host.Find(path).activeSelf;

    public static int Placed() => Host.Find("Board").transform.Cast<Transform>().Count(area => area.childCount > 0);

    // The tutorial's deal is not shuffled: each hand holds Fire, Water, Nature, Electric, Shadow, Earth, Wind in that order.
    public static TileGameManager Deal(int mode)
    {
        Host.Start();
        // The hands are dealt under mode 4 so they are fixed; the wanted mode is set only
        // afterwards.
        Run("call GameManager SetGameMode 4", "call GameManager changestate 0", "wait 4", "call GameManager SetGameMode " + mode);
        return Get<TileGameManager>("GameManager");
    }
}
