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
        // Starts with an empty save folder, or the given one.
        public static GameRunner Start(string saveFolder = null)
        {
            Environment.SetEnvironmentVariable("DODGE2_SAVE_DIR", saveFolder ?? Path.Combine(Path.GetTempPath(), "dodge2-test-" + Guid.NewGuid()));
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

        // "Play Game" from the main menu, then the given level instead of the first.
        public static GameRunner StartLevel(int levelNumber)
        {
            GameRunner runner = Start();
            runner.Choose(0);
            runner.Game().levelManager.levelNumber = levelNumber;
            runner.Game().LoadLevel();
            runner.Step(2);
            return runner;
        }
    }
}
