/*
 * Drives level one of the game through GameRunner and the virtual controller, then checks the
 * game's own fields. Most tests start at the main menu, pick Play Game, move the avatar straight
 * to a chosen Z instead of running there, and step a few frames so Update reacts. They then assert
 * on health, animation, camera requests, and level completion or failure. One test reloads as
 * level 2 to reach missiles, and one reads the back buffer pixel by pixel to see how far the HUD
 * bars are filled.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Stubs.Input;
using Xunit;

namespace Dodge2.Tests
{
    public class LevelTests
    {
        // "Play Game" from the main menu.
        static GameRunner StartLevelOne()
        {
            GameRunner runner = TestGame.Start();
            runner.Choose(0);
            // Two frames let the menu choice take effect and level one load before a test moves
            // anything.
            runner.Step(2);
            return runner;
        }

        // Puts the avatar just before the first wall, arms as the sticks are held.
        static void RunIntoFirstWall(GameRunner runner, Vector2 leftStick, Vector2 rightStick)
        {
            Game1 game = runner.Game();
            VirtualController.SetThumbSticks(leftStick, rightStick);
            // Only Z changes, so the avatar keeps its lane. The three frames reach wall 0 with the
            // sticks still held, and zeroing the sticks afterwards keeps the arms from carrying
            // into later frames.
            game.avatar.Position.Z = game.enemyWall.Positions[0].Z - 5;
            runner.Step(3);
            VirtualController.SetThumbSticks(Vector2.Zero, Vector2.Zero);
        }

        [Fact]
        public void PlayLoadsLevelOneWithTheWallsItsMapHolds()
        {
            using (GameRunner runner = StartLevelOne())
            {
                Game1 game = runner.Game();
                Assert.Equal(Game1.GameState.GameActive, game.gameState);
                Assert.Equal(1, game.levelManager.levelNumber);
                Assert.False(game.practiceMode);
                Assert.Equal(12, game.enemyWall.Positions.Count);
                // Every wall stands inside the level's control-arm span.
                Assert.All(game.enemyWall.Positions, p => Assert.InRange(p.Z, 14360, 21560));
                Assert.True(game.enemyStatic.Positions.Count > 0);
                Assert.True(game.enemyMoving.Positions.Count > 0);
                Assert.True(game.avatar.Position.Z > -700);
            }
        }

        [Fact]
        public void AMismatchedWallCosts15HealthAndAMatchedOneNone()
        {
            using (GameRunner runner = StartLevelOne())
            {
                Game1 game = runner.Game();
                // wallsType holds types counted from 1, hence the minus one when indexing the
                // per-type required inputs; only each stick's Y carries the input.
                int type = game.enemyWall.wallsType[0];
                Vector2 left = new Vector2(0, game.enemyWall.leftInputsRequired[type - 1]);
                Vector2 right = new Vector2(0, game.enemyWall.rightInputsRequired[type - 1]);

                RunIntoFirstWall(runner, left, right);
                Assert.Equal(100, game.player.health);

                // The left stick now points the other way, so the same wall is hit with a
                // mismatched arm: 100 - 15 = 85.
                RunIntoFirstWall(runner, new Vector2(0, left.Y > 0 ? -1 : 1), right);
                Assert.Equal(85, game.player.health);
                Assert.Equal(Avatar.AnimationDrawSelect.Hit, game.avatar.animationDrawSelect);
                // It falls, then crawls back up.
                runner.Step(60);
                Assert.Equal(Avatar.AnimationDrawSelect.Crawl, game.avatar.animationDrawSelect);
                // A charge strictly between 0 and 1 shows the crawl is under way but not finished.
                Assert.InRange(game.avatar.crawlCharge, 0.01f, 0.99f);
            }
        }

        [Fact]
        public void PassingACameraPointSetsTheCameraRequests()
        {
            using (GameRunner runner = StartLevelOne())
            {
                Game1 game = runner.Game();
                game.avatar.Position.Z = 7230;
                runner.Step(2);
                Assert.Equal(180, game.camera.cameraAngleRequest);
                Assert.Equal(400, game.camera.cameraDistanceRequest);
                Assert.Equal(150, game.camera.cameraRelativeHeightRequest);
            }
        }

        [Fact]
        public void ReachingTheEndCompletesTheLevel()
        {
            using (GameRunner runner = StartLevelOne())
            {
                Game1 game = runner.Game();
                // Five units short of finishLine, two frames carry the avatar across it.
                game.avatar.Position.Z = game.levelManager.finishLine - 5;
                runner.Step(2);
                Assert.True(game.levelManager.completed);
                Assert.Equal(100, game.levelManager.distancePercentage);
                Assert.Equal(game.levelManager.distanceTotal, game.levelManager.distanceCovered);
                Assert.True(game.player.score > 0);
                Assert.True(game.menuStageFinish.displayMenu);
            }
        }

        [Fact]
        public void NoHealthLeftFaintsAndFailsTheLevel()
        {
            using (GameRunner runner = StartLevelOne())
            {
                Game1 game = runner.Game();
                // One 15-point hit from 10 health would give -5; the test expects 0, so health
                // stops at zero and the avatar faints.
                game.player.health = 10;
                RunIntoFirstWall(runner, new Vector2(0, 1), new Vector2(0, -1));
                Assert.Equal(0, game.player.health);
                Assert.Equal(Avatar.AnimationDrawSelect.Faint, game.avatar.animationDrawSelect);
                Assert.True(game.levelManager.failed);
                Assert.True(game.menuStageFail.displayMenu);
            }
        }

        [Fact]
        public void AMissileThatHitsExplodesIn900Particles()
        {
            using (GameRunner runner = StartLevelOne())
            {
                Game1 game = runner.Game();
                // Gloomy Tunnel has missiles.
                game.levelManager.levelNumber = 2;
                // Setting levelNumber and calling LoadLevel swaps in level 2 without going through
                // the menus.
                game.LoadLevel();
                // Type 2 marks a missile; if the level had none, IndexOf's -1 would make the next
                // line throw.
                int missile = game.enemyMoving.objectType.IndexOf(2);
                game.enemyMoving.Positions[missile] = game.avatar.Position + new Vector3(0, 0, 20);
                // Update is called directly with one 60th of a second, so the hit is handled in
                // one pass with no Tick around it.
                game.enemyMoving.Update(game, 1 / 60f);
                // 600 + 300 = 900 particles over the two lists, and the hit costs 20 health.
                Assert.Equal(600, game.particleManager.addParticlePositions[1].Count);
                Assert.Equal(300, game.particleManager.addParticlePositions[0].Count);
                Assert.Equal(80, game.player.health);
            }
        }

        [Fact]
        public void TheHudBarsFillAsFarAsHealthAndDistanceAndNoFurther()
        {
            using (GameRunner runner = StartLevelOne())
            {
                Game1 game = runner.Game();
                // Paused, the distance holds still and the HUD is still drawn.
                runner.Tap(Buttons.Start);
                game.player.health = 80;
                // healthDelayed is set too, so both health values agree at 80.
                game.player.healthDelayed = 80;
                game.levelManager.distancePercentage = 30;
                runner.Step(2);
                // The array must match a 1280 by 720 back buffer; at reads it row by row at index
                // y * 1280 + x.
                Color[] screen = new Color[1280 * 720];
                game.GraphicsDevice.GetBackBufferData(screen);
                System.Func<int, int, Color> at = (x, y) => screen[y * 1280 + x];

                // Health bar: 2 px a block from x 461 along row 619; 80 lights blocks 0 to 150.
                Color healthFrame = at(835, 619);
                // x 741 is block (741 - 461) / 2 = 140, inside the lit range, so it differs from
                // the frame; x 781 is block 160, past 150, so it matches the frame read at x 835
                // (block 187).
                Assert.NotEqual(healthFrame, at(741, 619));
                Assert.Equal(healthFrame, at(781, 619));
                // Distance bar: 2 px a block up column 190 from row 536; 30 lights blocks 0 to 56.
                Color distanceFrame = at(190, 176);
                // Row 496 is block (536 - 496) / 2 = 20, lit; row 376 is block 80, past 56, so it
                // matches the frame read at row 176 (block 180).
                Assert.NotEqual(distanceFrame, at(190, 496));
                Assert.Equal(distanceFrame, at(190, 376));
                // Nothing covers the DISTANCE label below the bar.
                Assert.Equal(at(100, 600), at(190, 600));
            }
        }
    }
}
