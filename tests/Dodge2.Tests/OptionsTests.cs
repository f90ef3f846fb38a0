/*
 * Drives the menus through GameRunner: options, buying the game, the bonus code, debug overlays,
 * queued message boxes and the online high score finders. Input goes through Tap, Press and the
 * virtual controller. The tests read game fields and, where the game only prints, the captured
 * standard output such as the Guide's "[Guide]" lines. WithSettings sets gamer and network
 * variables for one test, then puts them back and returns the Guide to trial mode. Frames are
 * stepped between actions so menu transitions finish before the next input.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using Stubs.Input;
using Xunit;

namespace Dodge2.Tests
{
    public class OptionsTests
    {
        // Runs the test with the settings given ("NAME=value") and standard output captured, then
        // puts back the settings, the signed-in gamer, standard output and trial mode.
        static void WithSettings(Action<StringWriter> test, params string[] settings)
        {
            // Each setting is split at '=', giving the name and then the value. A value holding
            // '=' is cut at it, and a setting with no '=' fails here before anything is changed.
            string[][] pairs = settings.Select(setting => setting.Split('=')).ToArray();
            // Previous values, null when unset, are kept in the same order so the finally can
            // restore them pair by pair.
            string[] saved = pairs.Select(pair => Environment.GetEnvironmentVariable(pair[0])).ToArray();
            TextWriter output = Console.Out;
            StringWriter captured = new StringWriter();
            try
            {
                foreach (string[] pair in pairs)
                    Environment.SetEnvironmentVariable(pair[0], pair[1]);
                // Refresh makes the signed-in gamer pick up the new variables before the test
                // runs.
                Gamer.Refresh();
                Console.SetOut(captured);
                test(captured);
            }
            finally
            {
                Console.SetOut(output);
                // Trial mode goes back to true in every case, since tests here switch it off to
                // reach full-mode behaviour.
                Guide.SimulateTrialMode = true;
                for (int i = 0; i < pairs.Length; i++)
                    Environment.SetEnvironmentVariable(pairs[i][0], saved[i]);
                Gamer.Refresh();
            }
        }

        // Plays level 1 from the main menu, pauses and picks the pause menu's entry.
        static void PauseAndChoose(GameRunner runner, int moves)
        {
            runner.Choose(0);
            // Two frames load the level, Start pauses it, and ten frames let the pause menu appear
            // before choosing.
            runner.Step(2);
            runner.Tap(Buttons.Start);
            runner.Step(10);
            runner.Choose(moves);
        }

        [Fact]
        public void OptionsSetTheLevelsAndCameraFlagsAndReturnWhereOpened()
        {
            using (GameRunner runner = TestGame.Start())
            {
                Game1 game = runner.Game();
                // Entry 3 of the main menu opens the options screen.
                runner.Choose(3);
                Assert.Equal(Game1.GameState.MenuOptions, game.gameState);
                runner.Step(10);
                runner.Tap(Buttons.DPadRight);
                runner.Tap(Buttons.DPadDown);
                // Six taps left take the music to its lowest level, which is shown as Off.
                for (int i = 0; i < 6; i++)
                    runner.Tap(Buttons.DPadLeft);
                Assert.Equal(60, game.soundManager.soundLevel);
                Assert.Equal(0, game.soundManager.musicLevel);
                // Camera modes are locked: "Back" follows the music entry.
                Assert.Equal(new[] { "Sound Effects: 60", "Music: Off", "Back" }, game.menuOptions.choices);
                runner.Choose(1);
                Assert.Equal(Game1.GameState.MainMenu, game.gameState);

                // Finishing the game unlocks the camera modes; the pause menu's options go back to it.
                game.camera.cameraModesUnlocked = true;
                runner.Step(10);
                // Entry 1 of the pause menu opens the options from the paused game, so leaving
                // them must return to GamePaused.
                PauseAndChoose(runner, 1);
                Assert.Equal(Game1.GameState.PausedOptions, game.gameState);
                runner.Step(10);
                // With the camera modes unlocked the list is longer; this sequence moves down
                // through it, toggling with A and Right, and all three camera flags end up on.
                runner.Tap(Buttons.DPadDown);
                runner.Tap(Buttons.DPadDown);
                runner.Tap(Buttons.A);
                runner.Tap(Buttons.DPadDown);
                runner.Tap(Buttons.DPadRight);
                runner.Tap(Buttons.DPadDown);
                runner.Tap(Buttons.A);
                Assert.True(game.camera.cameraSpinOption);
                Assert.True(game.camera.cameraUpsideDownOption);
                Assert.True(game.camera.cameraWireFrame);
                // B leaves the options, and 25 frames let the menu close and the pause menu show
                // again.
                runner.Tap(Buttons.B);
                runner.Step(25);
                Assert.Equal(Game1.GameState.GamePaused, game.gameState);
                Assert.True(game.menuPaused.displayMenu);
            }
        }

        [Fact]
        public void UnlockAsksTheMarketplaceStaysInTrialAndReturnsWhereOpened()
        {
            WithSettings(output =>
            {
                using (GameRunner runner = TestGame.Start())
                {
                    Game1 game = runner.Game();
                    // Entry 5 of the main menu asks to buy the full game.
                    runner.Choose(5);
                    Assert.True(game.showBuyGame);
                    runner.Step(10);
                    // Accepting opens the Marketplace through the Guide, which only prints. With
                    // trial mode simulated, the game stays in trial and keeps its unlock entry.
                    runner.Choose(0);
                    Assert.Contains("[Guide] Marketplace", output.ToString());
                    Assert.False(game.showBuyGame);
                    Assert.True(game.trialMode);
                    runner.Step(10);
                    Assert.Equal(Game1.GameState.MainMenu, game.gameState);
                    Assert.Contains("Unlock Full Game", game.menuMain.choices);

                    // "Not now" from the pause menu's unlock entry goes back to the pause menu.
                    PauseAndChoose(runner, 2);
                    Assert.True(game.showBuyGame);
                    runner.Step(10);
                    // B gives the "Not now" answer.
                    runner.Tap(Buttons.B);
                    runner.Step(25);
                    Assert.False(game.showBuyGame);
                    Assert.Equal(Game1.GameState.GamePaused, game.gameState);
                    Assert.True(game.menuPaused.displayMenu);
                }
            });
        }

        static void EnterBonusCode(GameRunner runner)
        {
            // Up, Y, Down, X, each tapped separately, is the bonus sequence.
            runner.Tap(Buttons.DPadUp);
            runner.Tap(Buttons.Y);
            runner.Tap(Buttons.DPadDown);
            runner.Tap(Buttons.X);
        }

        [Fact]
        public void TheBonusSequenceGivesTheGamertagsNumberOnlyInFullMode()
        {
            WithSettings(output =>
            {
                using (GameRunner runner = TestGame.Start())
                {
                    Game1 game = runner.Game();
                    EnterBonusCode(runner);
                    // In trial mode the sequence is ignored.
                    Assert.DoesNotContain("Code Accepted", output.ToString());

                    Guide.SimulateTrialMode = false;
                    // The game picks up the trial mode change after one step.
                    runner.Step();
                    Assert.False(game.trialMode);
                    EnterBonusCode(runner);
                    // "Tester": 's' is 55 and 't' 37, so 99999 - 89 * (7 * 55 + 9 * 37).
                    Assert.Contains("Code Accepted", output.ToString());
                    // 7 × 55 = 385 and 9 × 37 = 333, which makes 718; 89 × 718 = 63902, and 99999
                    // − 63902 = 36097.
                    Assert.Contains("36097", output.ToString());
                }
            }, "DODGE2_GAMERTAG=Tester", "DODGE2_ONLINE=0");
        }

        // Holds the left trigger, the right shoulder and a direction and presses Start three times.
        static void DebugCombo(GameRunner runner, Buttons direction)
        {
            // 1 means the left trigger is fully held while the right trigger stays released. The
            // held inputs are let go in reverse order, and a last step lets the game see them up.
            VirtualController.SetTriggers(1, 0);
            runner.Press(Buttons.RightShoulder);
            runner.Press(direction);
            for (int i = 0; i < 3; i++)
                runner.Tap(Buttons.Start);
            runner.Release(direction);
            runner.Release(Buttons.RightShoulder);
            VirtualController.SetTriggers(0, 0);
            runner.Step();
        }

        [Fact]
        public void EachDebugComboTogglesItsOverlay()
        {
            using (GameRunner runner = TestGame.Start())
            {
                Game1 game = runner.Game();
                // Start does nothing on the other games screen.
                runner.Choose(4);
                runner.Step(10);
                // Each direction toggles one flag: Up fpsDebug, Left statsDebug, Right
                // garbageDebug, Down networkDebug; Up again turns fpsDebug off.
                DebugCombo(runner, Buttons.DPadUp);
                Assert.True(game.codes.fpsDebug);
                Assert.True(game.sceneInterface.ShowStatistics);
                // fpsDebug alone turns statistics on with no categories; the Left combo then
                // selects all of them.
                Assert.Equal(SystemStatisticCategory.None, game.sceneInterface.StatisticCategories);
                DebugCombo(runner, Buttons.DPadLeft);
                Assert.True(game.codes.statsDebug);
                Assert.Equal(SystemStatisticCategory.All, game.sceneInterface.StatisticCategories);
                DebugCombo(runner, Buttons.DPadRight);
                Assert.True(game.codes.garbageDebug);
                DebugCombo(runner, Buttons.DPadDown);
                Assert.True(game.codes.networkDebug);
                DebugCombo(runner, Buttons.DPadUp);
                Assert.False(game.codes.fpsDebug);
            }
        }

        [Fact]
        public void QueuedMessagesAreShownOneAtATimeOnceEach()
        {
            WithSettings(output =>
            {
                using (GameRunner runner = TestGame.Start())
                {
                    MessageBoxLib.MessageBox.AddMessage("First", "one", MessageBoxIcon.None);
                    MessageBoxLib.MessageBox.AddMessage("Second", "two", MessageBoxIcon.Alert);
                    Assert.True(MessageBoxLib.MessageBox.ShowNextMessage());
                    Assert.True(Guide.IsVisible);
                    // While a message is visible no other is shown, so the second call returns
                    // false.
                    Assert.False(MessageBoxLib.MessageBox.ShowNextMessage());
                    // One step dismisses the first message, and the second is not yet shown on
                    // that frame.
                    runner.Step();
                    Assert.False(Guide.IsVisible);
                    Assert.DoesNotContain("Second", output.ToString());
                    // Three more frames show and dismiss the second message, leaving the queue
                    // empty.
                    runner.Step(3);
                    Assert.False(MessageBoxLib.MessageBox.ShowNextMessage());
                    string shown = output.ToString();
                    // Splitting on the marker gives one more part than there are matches, so a
                    // count of 2 shows each message printed once.
                    Assert.Equal(2, shown.Split("[Guide] Message box").Length - 1);
                    Assert.True(shown.IndexOf("(None): First") < shown.IndexOf("(Alert): Second"));
                }
            });
        }

        [Fact]
        public void FindMyScoreAndFriendsScoreSelectTheirRows()
        {
            WithSettings(output =>
            {
                using (GameRunner runner = TestGame.Start())
                {
                    Game1 game = runner.Game();
                    try
                    {
                        Guide.SimulateTrialMode = false;
                        for (int i = 0; i < 15; i++)
                            game.highScoresOnline.AddNewScore(i == 12 ? "Tester" : i == 3 ? "Pal" : "Rival" + i, 10000 - i * 100, 1, true);
                        runner.Choose(2);
                        runner.Step(10);
                        Assert.Equal(new[] { "Switch To Local", "Find My Score", "Find Friend's Score" }, game.menuHighscores.choices);
                        // Right then A picks Find My Score, the entry after Switch To Local.
                        // scoreSelection is the table row, and namesDisplayed starts at row
                        // scoreDisplayStart.
                        runner.Tap(Buttons.DPadRight);
                        runner.Tap(Buttons.A);
                        Assert.Equal(12, game.menuHighscores.scoreSelection);
                        Assert.Equal("Tester", game.menuHighscores.namesDisplayed[12 - game.menuHighscores.scoreDisplayStart]);
                        // Another Right reaches Find Friend's Score, and the view then starts at
                        // Pal's row.
                        runner.Tap(Buttons.DPadRight);
                        runner.Tap(Buttons.A);
                        Assert.Equal(3, game.menuHighscores.scoreSelection);
                        Assert.Equal(3, game.menuHighscores.scoreDisplayStart);
                    }
                    finally
                    {
                        // The session is closed here, before the using block disposes the runner.
                        game.networking.session?.Dispose();
                    }
                }
            }, "DODGE2_GAMERTAG=Tester", "DODGE2_FRIENDS=Pal", "DODGE2_NET_PORT=30176");
        }
    }
}
