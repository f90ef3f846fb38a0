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
                runner.Press(Buttons.DPadDown);
                runner.Step();
                Assert.True(game.soundManager.selectCueList[0].IsPlaying);
                runner.Release(Buttons.DPadDown);
                runner.Step();

                game.soundManager.soundLevel = 0;
                runner.Tap(Buttons.DPadDown);
                Assert.Equal(1, game.soundManager.selectCueCounter);
            }
        }

        [Fact]
        public void MenuMusicSwitchesToTheLevelsTrackAndAFailureStopsIt()
        {
            using (GameRunner runner = TestGame.Start())
            {
                Game1 game = runner.Game();
                Assert.Equal(1, game.soundManager.BGMusicNumber);
                Assert.True(game.soundManager.BGMusic01Cue.IsPlaying);

                // Gloomy Tunnel plays track 5.
                runner.Choose(1);
                runner.Step(10);
                runner.Choose(1);
                Assert.Equal(5, game.soundManager.BGMusicNumber);
                Assert.True(game.soundManager.BGMusic05Cue.IsPlaying);
                Assert.False(game.soundManager.BGMusic01Cue.IsPlaying);

                game.avatar.Hit(game.player, 100);
                runner.Step();
                Assert.True(game.soundManager.failCueList[0].IsPlaying);
                Assert.Equal(0, game.soundManager.BGMusicNumber);
                Assert.False(game.soundManager.BGMusic05Cue.IsPlaying);
            }
        }
    }
}
