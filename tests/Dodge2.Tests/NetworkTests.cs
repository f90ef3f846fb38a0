/*
 * Tests the game's networking and gamer settings, which the game reads from DODGE2_ environment
 * variables, all inside one process. Each test runs under WithSettings, which pins the port and
 * afterwards restores every listed variable and the signed-in gamer. A real GameRunner game plays
 * one side. The other side is a Game1 built without its constructor and driven by calling
 * Networking.Update by hand, so two copies can meet over loopback.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Dodge2.Tests
{
    public class NetworkTests
    {
        // Not the default port, so a copy of the game running on this machine is not joined.
        const string testPort = "30175";
        /// <summary>
        /// Every variable a test here may set; all of them are saved and restored, so a test that
        /// sets only some still leaves none behind.
        /// </summary>
        static readonly string[] settings = { "DODGE2_GAMERTAG", "DODGE2_GUEST", "DODGE2_FRIENDS", "DODGE2_NET_PORT", "DODGE2_SAVE_DIR" };

        // Runs the test with the network settings on the test port, then puts the settings back.
        static void WithSettings(Action test)
        {
            // Unset variables are saved as null, and setting null again removes them, so the
            // environment ends as it began.
            string[] saved = settings.Select(Environment.GetEnvironmentVariable).ToArray();
            try
            {
                Environment.SetEnvironmentVariable("DODGE2_NET_PORT", testPort);
                test();
            }
            finally
            {
                for (int i = 0; i < settings.Length; i++)
                    Environment.SetEnvironmentVariable(settings[i], saved[i]);
                // Refresh rereads the gamer from the restored variables, so later tests do not see
                // this test's gamer.
                Gamer.Refresh();
            }
        }

        static SignedInGamer SignIn(string gamertag, string friends = null, string guest = null)
        {
            // A null argument removes the variable, leaving that setting unset.
            Environment.SetEnvironmentVariable("DODGE2_GAMERTAG", gamertag);
            Environment.SetEnvironmentVariable("DODGE2_FRIENDS", friends);
            Environment.SetEnvironmentVariable("DODGE2_GUEST", guest);
            Gamer.Refresh();
            return Gamer.SignedInGamers[PlayerIndex.One];
        }

        // Another copy of the game as far as Networking.Update reads it (player, time, online
        // table, save requests): a running Game1 cannot be a second one in this process.
        static Game1 OtherCopy(Player player)
        {
            // GetUninitializedObject skips Game1's constructor, so no window, device or second
            // Game is made and only the fields set below are usable. The finalizer is suppressed
            // because it would run on this half-built object.
            Game1 game = (Game1)RuntimeHelpers.GetUninitializedObject(typeof(Game1));
            GC.SuppressFinalize(game);
            game.player = player;
            game.highScoresOnline = new HighScores();
            game.saveManager = new SaveManager();
            game.networking = new Networking();
            return game;
        }

        // Leaves the running game's session (disposing the game does not) and stops the game.
        static void Stop(GameRunner runner)
        {
            // The session is closed while the game is still alive; the null check covers a game
            // that never joined one.
            runner.Game().networking.session?.Dispose();
            runner.Dispose();
        }

        [Fact]
        public void TwoCopiesOnLoopbackEndWithBothTables()
        {
            WithSettings(() =>
            {
                // Beta signs in and its gamer object is kept before Alpha signs in, so the running
                // game starts as Alpha while beta still holds Beta.
                Game1 beta = OtherCopy(new Player { gamer = SignIn("Beta"), name = "Beta", canPlayOnline = true });
                beta.highScoresOnline.AddNewScore("Beta", 3000, 2, true);
                SignIn("Alpha");
                GameRunner runner = TestGame.Start();
                Game1 alpha = runner.Game();
                try
                {
                    alpha.highScoresOnline.AddNewScore("Alpha", 5000, 3, true);
                    // Up to 300 rounds, five seconds of game time at 1/60 s each. Each round steps
                    // alpha, moves beta's clock one frame and updates its networking, and the 5 ms
                    // sleep gives loopback packets time to arrive. The loop ends early once both
                    // tables list two players.
                    for (int i = 0; i < 300 && (alpha.highScoresOnline.playersNames.Count < 2 || beta.highScoresOnline.playersNames.Count < 2); i++)
                    {
                        runner.Step();
                        beta.totalTime += 1 / 60f;
                        beta.networking.Update(beta);
                        Thread.Sleep(5);
                    }
                    // Alpha is expected to host, and both merged tables order the players by
                    // score, 5000 before 3000.
                    Assert.True(alpha.networking.session.IsHost);
                    Assert.Equal(2, beta.networking.session.AllGamers.Count);
                    Assert.Equal(new[] { "Alpha", "Beta" }, alpha.highScoresOnline.playersNames);
                    Assert.Equal(new[] { "Alpha", "Beta" }, beta.highScoresOnline.playersNames);
                    Assert.Equal(new[] { 5000, 3000 }, beta.highScoresOnline.playersScores);
                    // Receiving the other table is expected to make beta request a save of its
                    // shared data.
                    Assert.True(beta.saveManager.sharedDataSaveRequest);
                }
                finally
                {
                    beta.networking.session?.Dispose();
                    Stop(runner);
                }
            });
        }

        [Fact]
        public void AGuestCannotPlayOnline()
        {
            WithSettings(() =>
            {
                // The third argument sets DODGE2_GUEST, which makes the gamer a guest.
                SignIn("Visitor", null, "1");
                Game1 game = OtherCopy(new Player());
                // After one player update and one networking update, a guest must be barred from
                // online play and have no session.
                game.player.Update();
                game.networking.Update(game);
                Assert.True(game.player.gamer.IsGuest);
                Assert.False(game.player.canPlayOnline);
                Assert.Null(game.networking.session);
            });
        }

        [Fact]
        public void TellYourFriendsComposesTheBestScoreToTheFriends()
        {
            WithSettings(() =>
            {
                // Two friends in one setting, separated by a comma and a space, appear as written
                // in the message's recipients.
                SignIn("Alpha", "Beta, Gamma");
                GameRunner runner = TestGame.Start();
                TextWriter console = Console.Out;
                StringWriter written = new StringWriter();
                try
                {
                    Game1 game = runner.Game();
                    // Other's 9000 tops the table, but the message must give 1200, Alpha's best of
                    // its own two scores.
                    game.highScoresOffline.AddNewScore("Other", 9000, 4, false);
                    game.highScoresOffline.AddNewScore("Alpha", 1200, 2, false);
                    game.highScoresOffline.AddNewScore("Alpha", 800, 1, false);
                    Console.SetOut(written);
                    game.menuMain.TellYourFriends(game);
                    runner.Step();
                    Assert.False(Guide.IsVisible);
                }
                finally
                {
                    Console.SetOut(console);
                    Stop(runner);
                }
                // The check sits after the finally, so standard output is restored and the game
                // stopped before asserting.
                Assert.Contains("Message to: Beta, Gamma" + Environment.NewLine + "My best score is 1200 points.", written.ToString());
            });
        }
    }
}
