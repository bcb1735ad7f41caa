/*
 * Drives the booted game from command-line steps and prints what a player would see. Main boots
 * once, then walks the argument list; each operand reader is passed ++i, so one pass consumes a
 * step together with its operands. A bad step ends the run with exit code 2, skipping the prefs
 * save and the final screen. Otherwise prefs are saved and the screen is printed, returning 0.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // dotnet run --project example -- <steps>: wait <seconds>, tap <path>, drag <path> <dx>, type <path> <text>, back, screen.
    public static class Program
    {
        /// <summary>
        /// Index into EngineHost.Errors of the first error not yet printed; Print moves it forward,
        /// so each error shows in just one screen dump.
        /// </summary>
        static int errorsShown;

        public static int Main(string[] args)
        {
            EngineHost.Echo = Environment.GetEnvironmentVariable("GAME_ECHO") == "1";
            Game.Boot(1, Path.Combine(AppContext.BaseDirectory, "game.prefs"), directStart: Environment.GetEnvironmentVariable("GAME_DIRECT_START") == "1");
            try
            {
                // Steps left over after the game asks to quit are not run.
                for (int i = 0; i < args.Length && !EngineHost.QuitRequested; i++)
                {
                    string step = args[i];
                    // The index ends on the last operand consumed. For "drag X 40", X is read at i
                    // + 1 and 40 at i + 2, and the loop's i++ then reaches the next step.
                    if (step == "wait") EngineHost.Run(Number(args, ++i));
                    else if (step == "tap") EngineHost.Tap(Find(args, ++i));
                    else if (step == "drag") EngineHost.Drag(Find(args, ++i), Number(args, ++i));
                    else if (step == "type") EngineHost.Type(Find(args, ++i), ++i < args.Length ? args[i] : throw new ArgumentException("a text is missing after " + args[i - 1]));
                    else if (step == "back") EngineHost.Back();
                    else if (step == "screen") Print();
                    else throw new ArgumentException("unknown step '" + step + "': wait <seconds>, tap <path>, drag <path> <dx>, type <path> <text>, back, screen");
                }
            }
            catch (ArgumentException e)
            {
                // Steps already run keep their effects, but prefs are not saved and no screen is
                // printed.
                Console.Error.WriteLine(e.Message);
                return 2;
            }
            if (EngineHost.QuitRequested) Console.WriteLine("The game quit.");
            PlayerPrefs.Save();  // as Unity does when the application quits
            Print();
            return 0;
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse under any locale. A missing number and an
        /// unparsable one give the same message, naming the step word before it.
        /// </summary>
        static float Number(string[] args, int i) =>
            i < args.Length && float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : throw new ArgumentException("a number is missing after " + args[i - 1]);

        static GameObject Find(string[] args, int i)
        {
            if (i >= args.Length) throw new ArgumentException("an object path is missing after " + args[i - 1]);
            GameObject g = EngineHost.Find(args[i]);
            // An object that exists but is inactive in the hierarchy is refused too, with a
            // message that tells the two cases apart.
            if (g == null || !g.activeInHierarchy) throw new ArgumentException("'" + args[i] + "' is " + (g == null ? "not in the scene" : "not shown"));
            return g;
        }

        // The active panels of the canvas with their shown texts, the player in a chapter, the player's stock and the errors logged since.
        static void Print()
        {
            Console.WriteLine("--- screen at " + Time.unscaledTime.ToString("0.0", CultureInfo.InvariantCulture) + " s");
            // Only the canvas's direct children that are themselves active are listed, each with
            // its enabled, non-empty texts joined by " | ".
            foreach (Transform panel in EngineHost.Find("Game/Canvas").transform)
                if (panel.gameObject.activeSelf)
                    Console.WriteLine(panel.name + ": " + string.Join(" | ", panel.GetComponentsInChildren<Text>().Where(t => t.enabled && t.text != "").Select(t => t.text)));
            Data d = Data.self;
            // This line only appears while a player object exists, which in practice means inside
            // a chapter.
            if (Player.self) Console.WriteLine("player at z " + Player.self.transform.position.z.ToString("0.0", CultureInfo.InvariantCulture) + ", hp " + Player.self.curHp + "/" + Player.self.maxHp + ", " + d.curGameMode + " mode");
            Console.WriteLine("coins " + d.saveCoin + ", diamonds " + d.saveDiamond + ", strength " + d.saveStrength + ", pet food " + d.savePetFood);
            for (; errorsShown < EngineHost.Errors.Count; errorsShown++) Console.WriteLine("error: " + EngineHost.Errors[errorsShown]);
        }
    }
}
