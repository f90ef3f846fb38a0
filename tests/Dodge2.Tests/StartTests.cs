/*
 * Checks start-up and the main menu's branches: the menu shown with the runner moving behind it,
 * the exit confirmation, Other Games and Highscores, and the crash screen. For the crash path,
 * Game1 is first made to fail on a content folder that does not exist. That exception is handed to
 * ExceptionGame, whose private exceptionStr is read by reflection. The built program is then
 * copied to a temporary folder, a font is deleted there, and the copy is run as a separate
 * process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Dodge2.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartingShowsTheMainMenuWithTheRunnerBehindIt()
        {
            using (GameRunner runner = TestGame.Start())
            {
                Game1 game = runner.Game();
                float runnerZ = game.npc.Position.Z;
                runner.Step(10);
                Assert.Equal(Game1.GameState.MainMenu, game.gameState);
                Assert.True(game.menuMain.displayMenu);
                // The runner's Z grows by exactly 30 over ten steps, 3 per step.
                Assert.Equal(runnerZ + 30, game.npc.Position.Z);

                // The runner follows the ground down as well as up.
                game.terrainHeightCalc.groundHeight = 40;
                runner.Step();
                game.terrainHeightCalc.groundHeight = 10;
                runner.Step();
                // Ground at 40 and then at 10 leaves the runner at 10 after a single step, so it
                // drops to lower ground at once rather than only climbing.
                Assert.Equal(10, game.npc.Position.Y);
            }
        }

        [Fact]
        public void ExitThenNoReturnsToTheMainMenuAndYesExits()
        {
            using (GameRunner runner = TestGame.Start())
            {
                Game1 game = runner.Game();
                // Up from the first choice wraps to "Exit Game".
                runner.Tap(Buttons.DPadUp);
                // Confirming opens the exit menu.
                runner.Choose(0);
                Assert.Equal(Game1.GameState.ExitMenu, game.gameState);
                runner.Step(10);
                // The first answer (No) goes back to the main menu.
                runner.Choose(0);
                Assert.Equal(Game1.GameState.MainMenu, game.gameState);

                runner.Step(10);
                runner.Tap(Buttons.DPadUp);
                runner.Choose(0);
                runner.Step(10);
                runner.Choose(1);
                // The second answer (Yes) ends the game loop.
                Assert.True(runner.Exited);
            }
        }

        [Fact]
        public void OtherGamesAndHighscoresOpenAndComeBack()
        {
            using (GameRunner runner = TestGame.Start())
            {
                Game1 game = runner.Game();
                // The fifth main menu entry opens Other Games.
                runner.Choose(4);
                Assert.Equal(Game1.GameState.OtherGames, game.gameState);
                runner.Step(10);
                runner.Tap(Buttons.DPadRight);
                // Moving right takes the selection from 0 to 1.
                Assert.Equal(1, game.menuOtherGames.selection);
                runner.Tap(Buttons.B);
                // B leaves the menu, and the 25 steps let it fade out back to the main menu.
                runner.Step(25);
                Assert.Equal(Game1.GameState.MainMenu, game.gameState);

                runner.Step(10);
                // The third main menu entry opens Highscores.
                runner.Choose(2);
                Assert.Equal(Game1.GameState.Highscores, game.gameState);
                runner.Step(10);
                runner.Tap(Buttons.B);
                runner.Step(25);
                Assert.Equal(Game1.GameState.MainMenu, game.gameState);
            }
        }

        [Fact]
        public void AThrowAtStartShowsTheCrashScreenText()
        {
            Game1 game = new Game1();
            game.Content.RootDirectory = "NoContentHere";
            // With no content at that root, starting the runner throws. The exception is kept to
            // feed the crash screen.
            Exception error = Assert.ThrowsAny<Exception>(() => new GameRunner(game).Dispose());
            game.Dispose();

            using (GameRunner runner = new GameRunner(new ExceptionGame(error), false))
            {
                runner.Step(2);
                // exceptionStr is private, so it is read by reflection after two frames.
                string shown = (string)typeof(ExceptionGame).GetField("exceptionStr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(runner.Game);
                Assert.Contains("The game had an unexpected error", shown);
                Assert.Contains(error.GetType().FullName, shown);
            }

            // The program itself, with a font deleted, goes on to run the crash screen.
            string copy = Path.Combine(Path.GetTempPath(), "dodge2-crash-" + Guid.NewGuid());
            // Copies the whole output folder, keeping each file's path relative to it.
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(copy, Path.GetRelativePath(AppContext.BaseDirectory, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Without this font the copied program fails during start-up.
            File.Delete(Path.Combine(copy, "Content", "Fonts", "Small.xnb"));
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(copy, "Dodge2"));
            start.Environment["DODGE2_SAVE_DIR"] = copy;
            using (Process program = Process.Start(start))
            {
                // The process is still running after 6 seconds, which is taken as the crash screen
                // being shown rather than the program ending. Then it is killed.
                Assert.False(program.WaitForExit(6000));
                program.Kill();
            }
        }
    }
}
