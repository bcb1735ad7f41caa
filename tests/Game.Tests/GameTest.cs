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

        // A restart with one device setting changed.
        protected static void BootWith(string setting, string value)
        {
            Environment.SetEnvironmentVariable(setting, value);
            Example.Game.Boot();
            Run(0.1f);
        }

        protected static UiMgr Ui => UiMgr.Self;
        protected static Data D => Data.self;
        protected static GameObject At(string canvasPath) => EngineHost.Find("Game/Canvas/" + canvasPath);
        protected static bool Shown(Component c) => c.gameObject.activeInHierarchy;
        protected static bool Shown(GameObject g) => g.activeInHierarchy;

        // As a user: the title's buttons show after 2.5 s; its start opens role select.
        protected static void ToRole()
        {
            Run(2.6f);
            Tap(Ui.startPanel.StartBtn.GetChild(0));
        }

        // Then role select's start: the chapter after the passed ones is paid and its load begins (done ~3.4 s later).
        protected static void ToChapter()
        {
            ToRole();
            Tap(Ui.roleSelectPanel.startBtn);
        }

        // No error logged but the chapter's intro camera's own line.
        protected static void NoErrors() => Assert.DoesNotContain(EngineHost.Errors, e => e != "Time.timeScale = 0");

        protected static void Tap(Component c) => EngineHost.Tap(c.gameObject);
        protected static void Tap(GameObject g) => EngineHost.Tap(g);
        protected static void Run(float seconds) => EngineHost.Run(seconds);
    }
}
