/*
 * Tests that start the game through GameRunner.Play, press keys, and check the screen stack, audio
 * state, a flag read with Get and the sampled pixel. The first test covers pausing, resuming and
 * quitting. The second test shows and hides the map through a confirmation screen.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace GameStateManagement.Tests
{
    public class MenuTests
    {
        [Fact]
        public void EscapePausesResumeGameResumesQuitGameEnds()
        {
            GameRunner.Play(game =>
            {
                game.Press(Keys.Escape);
                // Pausing leaves exactly two screens: the pause menu on top of the one screen that
                // was already there.
                Assert.True(game.Run(() => game.Screens().Last() is PauseMenuScreen && game.Screens().Count == 2));
                Assert.True(game.Run(() => game.Cue("radioLonely").IsPaused && MediaPlayer.State == MediaState.Paused));

                // On the newly opened pause menu, Enter picks the entry that the next asserts show
                // as resume: the menu is gone and the radio cue plays again.
                game.Press(Keys.Enter);
                Assert.True(game.Run(() => game.Screens().Count == 1 && !game.Cue("radioLonely").IsPaused));
                // What play holds paused or stopped stays so: the second TV channel, the rain.
                Assert.True(game.Run(() => game.Cue("tvSoundChannel1").IsPaused && game.Sound("rainSoundInstance") == SoundState.Stopped));
                Assert.Equal(MediaState.Playing, MediaPlayer.State);

                // Escape reopens the menu and Down moves to the next entry, which ends the game
                // when Enter is held down until WaitForEnd returns; Enter is released after that.
                game.Press(Keys.Escape);
                game.Press(Keys.Down);
                GameRunner.Push(Keys.Enter, true);
                game.WaitForEnd();
                GameRunner.Push(Keys.Enter, false);
            });
        }

        [Fact]
        public void MThenYesShowsTheMapAndMThenYesAgainHidesIt()
        {
            GameRunner.Play(game =>
            {
                // While the map is shown, the sampled pixel is expected to have this RGB colour.
                Color tree = new Color(34, 139, 34);
                game.Press(Keys.M);
                Assert.IsType<VerificationMenuScreen>(game.Run(() => game.Screens().Last()));
                game.Press(Keys.Enter);
                Assert.True(game.Get<bool>("mapVisible"));
                game.Wait(() => game.Pixel == tree);

                game.Press(Keys.M);
                game.Press(Keys.Enter);
                Assert.False(game.Get<bool>("mapVisible"));
                // Once the map is hidden again, the same pixel goes back to black.
                game.Wait(() => game.Pixel == Color.Black);
            });
        }
    }
}
