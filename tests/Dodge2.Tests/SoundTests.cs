/*
 * Checks the game's sounds while it runs. A menu move plays a select cue, except at sound level
 * zero. The background track changes from the menu's to the chosen level's, and a failure stops
 * it. Each test starts Game1 through TestGame, taps controller buttons and reads the sound
 * manager's fields directly. A cue whose IsPrepared is false is taken as one that has been played.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Dodge2.Tests
{
    public class SoundTests
    {
        [Fact]
        public void AMenuMovePlaysTheSelectCueButNotAtSoundLevelZero()
        {
            using (GameRunner runner = TestGame.Start())
            {
                Game1 game = runner.Game();
                // A played cue is no longer "prepared" (a short tone may already have ended).
                runner.Tap(Buttons.DPadDown);
                // One tap uses the first cue in the select list.
                Assert.False(game.soundManager.selectCueList[0].IsPrepared);

                game.soundManager.soundLevel = 0;
                runner.Tap(Buttons.DPadDown);
                // The counter still reads 1 after the second tap, so a move made at sound level
                // zero plays nothing and adds nothing to the count.
                Assert.Equal(1, game.soundManager.selectCueCounter);
            }
        }

        [Fact]
        public void MenuMusicSwitchesToTheLevelsTrackAndAFailureStopsIt()
        {
            using (GameRunner runner = TestGame.Start())
            {
                Game1 game = runner.Game();
                // After the 30 startup frames the menu is on track 1, and that track's cue has
                // already been started.
                Assert.Equal(1, game.soundManager.BGMusicNumber);
                Assert.False(game.soundManager.BGMusic01Cue.IsPrepared);

                // Gloomy Tunnel plays track 5.
                runner.Choose(1);
                runner.Step(10);
                // The first Choose(1) opens stage select from the main menu. The second picks its
                // second entry, level 2.
                runner.Choose(1);
                Assert.Equal(5, game.soundManager.BGMusicNumber);
                Assert.False(game.soundManager.BGMusic05Cue.IsPrepared);
                Assert.False(game.soundManager.BGMusic01Cue.IsPlaying);

                // The giant wall's loop plays on unbroken while a missile comes at the avatar.
                Cue wallLoop = game.soundManager.giantWallCue;
                runner.Step(100);
                // Assert.Same requires the very same Cue object after 100 frames, so the loop is
                // not replaced while the missile comes.
                Assert.Same(wallLoop, game.soundManager.giantWallCue);
                Assert.True(wallLoop.IsPlaying);

                game.avatar.Hit(game.player, 100);
                runner.Step();
                Assert.False(game.soundManager.failCueList[0].IsPrepared);
                // Track number 0 after a failure means no background track, and track 5 is no
                // longer playing.
                Assert.Equal(0, game.soundManager.BGMusicNumber);
                Assert.False(game.soundManager.BGMusic05Cue.IsPlaying);
            }
        }
    }
}
