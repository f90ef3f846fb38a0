using System;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dodge2.Tests
{
    /// <summary>
    /// Starts Game1 as the program does (saves in a fresh temporary folder) and drives its menus
    /// with the controller stand-in.
    /// </summary>
    static class TestGame
    {
        public static GameRunner Start()
        {
            Environment.SetEnvironmentVariable("DODGE2_SAVE_DIR", Path.Combine(Path.GetTempPath(), "dodge2-test-" + Guid.NewGuid()));
            GameRunner runner = new GameRunner(new Game1());
            runner.Step(30);
            return runner;
        }

        public static Game1 Game(this GameRunner runner)
        {
            return (Game1)runner.Game;
        }

        // Moves the selection down `moves` times, confirms and waits for the menu to fade out.
        public static void Choose(this GameRunner runner, int moves)
        {
            for (int i = 0; i < moves; i++)
                runner.Tap(Buttons.DPadDown);
            runner.Tap(Buttons.A);
            runner.Step(25);
        }
    }
}
