using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Every test starts a fresh world through the example's scene code, with the device settings at their defaults.
    public abstract class GameTest
    {
        protected static readonly string PackageList = Path.Combine(AppContext.BaseDirectory, "packages.json");

        protected GameTest()
        {
            foreach (string name in new[] { "GAME_INTERNET", "GAME_CT", "GAME_CARD", "GAME_PAYTYPE", "GAME_CHANNEL", "GAME_PACKAGE_LIST" })
                Environment.SetEnvironmentVariable(name, null);
            Example.Game.Boot();
        }

        protected static void Tap(Component c) => EngineHost.Tap(c.gameObject);
        protected static void Tap(GameObject g) => EngineHost.Tap(g);
        protected static void Run(float seconds) => EngineHost.Run(seconds);
    }
}
