/*
 * Drives whole stages through their menus. It covers pausing, losing the controller, quitting,
 * finishing, failing and stage select, plus the rules of the high-score table. Most tests begin
 * inside a level through TestGame.StartLevel, which sets levelManager.levelNumber and calls
 * LoadLevel. Each Choose(n) counts downward moves from the top entry before confirming. So the
 * menu indices used here depend on each menu's order of entries.
 */
using System;
using Microsoft.Xna.Framework.Input;
using Stubs.Input;
using Xunit;

namespace Dodge2.Tests
{
    public class StageTests
    {
        [Fact]
        public void PauseThenResumeRestoresTheLakeUpdateRate()
        {
            using (GameRunner runner = TestGame.StartLevel(3))
            {
                Game1 game = runner.Game();
                // TimeSpan ticks are 100 ns, so 333333 ticks is 1/30 s and level 3 updates 30
                // times a second. The paused menu's 166666 ticks is about 1/60 s. Resuming has to
                // put the level's slower rate back.
                Assert.Equal(TimeSpan.FromTicks(333333), game.TargetElapsedTime);
                runner.Tap(Buttons.Start);
                Assert.Equal(Game1.GameState.GamePaused, game.gameState);
                Assert.Equal(TimeSpan.FromTicks(166666), game.TargetElapsedTime);
                runner.Step(10);
                // The top entry of the pause menu is Resume.
                runner.Choose(0);
                Assert.Equal(Game1.GameState.GameActive, game.gameState);
                Assert.Equal(TimeSpan.FromTicks(333333), game.TargetElapsedTime);
            }
        }

        [Fact]
        public void UnpluggingTheControllerPausesAndAsksForItBack()
        {
            using (GameRunner runner = TestGame.StartLevel(1))
            {
                Game1 game = runner.Game();
                VirtualController.Detach();
                // Three frames are enough for the game to notice the detached controller, pause
                // and ask for it back.
                runner.Step(3);
                Assert.Equal(Game1.GameState.GamePaused, game.gameState);
                Assert.True(game.menuPaused.reconnectController);
                VirtualController.Attach();
                runner.Step(3);
                // Reattaching clears the request after another three frames.
                Assert.False(game.menuPaused.reconnectController);
            }
        }

        [Fact]
        public void QuittingAStageAsksFirstAndYesAbandonsTheRun()
        {
            // Gloomy Tunnel: its dim lights go with the run.
            using (GameRunner runner = TestGame.StartLevel(2))
            {
                Game1 game = runner.Game();
                // Level 2 turns the spot light on, so the later check shows that quitting turns it
                // off.
                Assert.True(game.sceneInterface.SpotLight);
                runner.Step(60);
                runner.Tap(Buttons.Start);
                runner.Step(10);
                // Resume, Options, Unlock Full Game (trial), Exit To Main Menu.
                runner.Choose(3);
                Assert.True(game.menuPaused.confirmExit);
                runner.Step(10);
                // In the confirmation, the first answer (No) closes the question and leaves the
                // game paused.
                runner.Choose(0);
                Assert.False(game.menuPaused.confirmExit);
                Assert.Equal(Game1.GameState.GamePaused, game.gameState);

                runner.Step(10);
                runner.Choose(3);
                runner.Step(10);
                // This time the second answer (Yes) is taken.
                runner.Choose(1);
                Assert.Equal(Game1.GameState.MainMenu, game.gameState);
                Assert.Equal(0, game.player.score);
                Assert.Empty(game.highScoresOffline.playersScores);
                Assert.Equal(0.4f, game.sceneInterface.AmbientLightIntensity);
                // Abandoning the run resets the score to 0 and records no high score. It also puts
                // the lighting back to ambient 0.4 with no spot light.
                Assert.False(game.sceneInterface.SpotLight);
            }
        }

        [Fact]
        public void FinishingUnlocksTheNextLevelAndTheSaveKeepsIt()
        {
            string saves;
            using (GameRunner runner = TestGame.StartLevel(2))
            {
                Game1 game = runner.Game();
                // The save folder is read back from the environment, where TestGame.Start put it,
                // so the second run below can reopen the same folder.
                saves = Environment.GetEnvironmentVariable("DODGE2_SAVE_DIR");
                // The levels array is zero-based, so index 2 is the third level, which starts
                // locked.
                Assert.False(game.levelList.levels[2].unlocked);
                // Putting the avatar at the finish line's Z finishes the stage without playing it.
                game.avatar.Position.Z = game.levelManager.finishLine;
                runner.Step(3);
                Assert.True(game.levelList.levels[2].unlocked);
                // The score goes in with the stage reached.
                Assert.Equal(3, game.highScoresOffline.playersStages[0]);
                // "Next Stage" goes on with the score kept.
                int score = game.player.score;
                runner.Step(10);
                // Confirming the top entry of the finish menu moves levelNumber from 2 to 3.
                runner.Choose(0);
                Assert.Equal(3, game.levelManager.levelNumber);
                // The check is "at least" because the score may still grow during the frames after
                // finishing.
                Assert.True(game.player.score >= score);
            }
            // Starting again on the same folder shows that both the unlock and the stage of the
            // first score were written to disk and read back.
            using (GameRunner runner = TestGame.Start(saves))
            {
                Assert.True(runner.Game().levelList.levels[2].unlocked);
                Assert.Equal(3, runner.Game().highScoresOffline.playersStages[0]);
            }
        }

        [Fact]
        public void FailingScoresAtTheRightRankAndGoToHighscoresSelectsIt()
        {
            using (GameRunner runner = TestGame.StartLevel(1))
            {
                Game1 game = runner.Game();
                game.highScoresOffline.AddNewScore("Best", 1000000, 5, false);
                game.highScoresOffline.AddNewScore("Second", 900000, 4, false);
                // Seeds the local table with Best 1000000, Second 900000 and Last 1. Failing after
                // 90 frames scores between the second and third entries.
                game.highScoresOffline.AddNewScore("Last", 1, 1, false);
                runner.Step(90);
                game.avatar.Hit(game.player, 100);
                runner.Step(3);
                Assert.True(game.levelManager.failed);
                Assert.Equal("Player", game.highScoresOffline.playersNames[2]);
                // So the default name "Player" lands at index 2, and the fail menu reports that
                // same zero-based rank.
                Assert.Equal(2, game.menuStageFail.offlineRank);

                runner.Step(10);
                runner.Choose(0);
                Assert.Equal(Game1.GameState.Highscores, game.gameState);
                Assert.True(game.menuHighscores.localScores);
                // Going to the highscores opens the local table with the new entry selected.
                Assert.Equal(2, game.menuHighscores.scoreSelection);
            }
        }

        [Fact]
        public void StageSelectPlaysUnlockedLevelsInPracticeOnly()
        {
            using (GameRunner runner = TestGame.Start())
            {
                Game1 game = runner.Game();
                runner.Choose(1);
                Assert.Equal(Game1.GameState.StageSelect, game.gameState);
                runner.Step(10);
                // The third level is locked: nothing happens.
                runner.Choose(2);
                Assert.Equal(Game1.GameState.StageSelect, game.gameState);
                runner.Tap(Buttons.DPadUp);
                runner.Choose(0);
                // One move up returns to the second entry. Confirming it starts level 2 in
                // practice mode, because entries count from 0 and levels from 1.
                Assert.Equal(Game1.GameState.GameActive, game.gameState);
                Assert.True(game.practiceMode);
                Assert.Equal(2, game.levelManager.levelNumber);
            }
        }

        [Fact]
        public void TheOnlineTableKeepsOneBestEntryPerNameAndTheLocalOneEveryScore()
        {
            HighScores online = new HighScores();
            // Online: AddNewScore returns the rank. Ann 100 goes to 0, then Bob 200 goes to 0
            // above her.
            Assert.Equal(0, online.AddNewScore("Ann", 100, 1, true));
            Assert.Equal(0, online.AddNewScore("Bob", 200, 2, true));
            // Ann's lower 50 returns 1, and the final arrays show it adds no second Ann entry.
            Assert.Equal(1, online.AddNewScore("Ann", 50, 3, true));
            // Ann's 300 returns 0, moves her above Bob and replaces her 100. Her stage becomes 4.
            Assert.Equal(0, online.AddNewScore("Ann", 300, 4, true));
            Assert.Equal(new[] { "Ann", "Bob" }, online.playersNames);
            Assert.Equal(new[] { 300, 200 }, online.playersScores);
            Assert.Equal(new[] { 4, 2 }, online.playersStages);

            HighScores local = new HighScores();
            local.AddNewScore("Ann", 100, 1, false);
            // Locally an equal score is still added, one place below the earlier one, so the table
            // holds both.
            Assert.Equal(1, local.AddNewScore("Ann", 100, 2, false));
            Assert.Equal(2, local.playersScores.Count);
        }
    }
}
