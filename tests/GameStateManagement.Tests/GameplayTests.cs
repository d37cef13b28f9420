/*
 * Checks GameplayScreen's jobs by playing the real game. GameRunner.Play runs each test's body in
 * a child process of its own. Each test places the player, holds or taps keys through pushed SDL
 * events, and reads the screen's private fields and sounds by reflection. Reads that must see a
 * consistent frame go through Run, so they happen inside the game loop. Timed behaviour is driven
 * by GameRunner.Seconds, where each direct Update call counts as one second.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// One test a job of GameplayScreen, played through the running game.
    /// </summary>
    public class GameplayTests
    {
        /// <summary>How far one update moves the player while the key is held.</summary>
        static Vector2 Step(GameRunner game, Keys key)
        {
            // Down waits three frames after pushing the key, so movement is already under way
            // before sampling starts.
            game.Down(key);
            // Positions from two consecutive updates; their difference is the movement of one
            // update.
            Vector2[] positions = game.Each(2, update => game.Player);
            game.Up(key);
            return positions[1] - positions[0];
        }

        [Fact]
        public void WalkingRunningBumpingAndFootsteps()
        {
            GameRunner.Play(game =>
            {
                // Facing PiOver2, Up moves the player +0.2 in Y per update and Down moves it -0.2.
                game.Place(600, 60, MathHelper.PiOver2);
                Assert.Equal(0.2f, Step(game, Keys.Up).Y, 3);
                Assert.Equal(-0.2f, Step(game, Keys.Down).Y, 3);

                // Left Shift runs outdoors, and indoors it leaves the player still.
                game.Down(Keys.LeftShift);
                Assert.Equal(0.5f, Step(game, Keys.Up).Y, 3);
                // The player is placed with Shift still held, at a spot that a later test reads as
                // inside (isInside true).
                game.Place(900, 650);
                Assert.Equal(Vector2.Zero, Step(game, Keys.Up));
                game.Up(Keys.LeftShift);

                // A step into a building or past the map's edge bumps, and the player stays put.
                foreach (Vector2 blocked in new[] { new Vector2(250.9f, 225), new Vector2(999.9f, 60) })
                {
                    // Each point lies a hair short of something the step would cross. Place leaves
                    // the angle at 0, so Up pushes along X.
                    game.Place(blocked.X, blocked.Y);
                    game.Down(Keys.Up);
                    Assert.Equal(blocked, game.Player);
                    // Read inside the loop, so the sound's state belongs to the same frame as the
                    // blocked step.
                    Assert.Equal(SoundState.Playing, game.Run(() => game.Sound("bumpSoundInstance")));
                    game.Up(Keys.Up);
                }

                // Only the footstep loop of the ground under the player is heard.
                string[] loops = { "stepsSoundInstance", "stepsRoadSoundInstance", "stepsIndoorSoundInstance" };
                // Paired with loops by index: standing on grounds[i] should make loops[i] the only
                // audible loop.
                Vector2[] grounds = { new Vector2(600, 60), new Vector2(600, 140), new Vector2(900, 650) };
                for (int i = 0; i < loops.Length; i++)
                {
                    game.Place(grounds[i].X, grounds[i].Y);
                    // One frame lets GameplayScreen see the new position before the volumes are
                    // read.
                    game.Frames(1);
                    float[] volumes = game.Run(() => loops.Select(loop => game.Get<SoundEffectInstance>(loop).Volume).ToArray());
                    for (int j = 0; j < loops.Length; j++)
                        Assert.Equal(i == j, volumes[j] > 0);
                }
            });
        }

        [Fact]
        public void TheCarDrivesItsLaneAndHitsThePlayerOnceAPass()
        {
            GameRunner.Play(game =>
            {
                // Every positional cue hears from where the player stands, facing the player's way.
                game.Place(300, 90, MathHelper.PiOver2);
                game.Run(() =>
                {
                    // Sonido's listener is private, so it is read by reflection.
                    FieldInfo listener = typeof(Sonido).GetField("listener", BindingFlags.Instance | BindingFlags.NonPublic);
                    foreach (string cue in new[] { "laugh", "radioLonely", "dogGanir", "staticSound", "tvSoundChannel0", "tvSoundChannel1",
                        "doorSqueak", "glassBreak", "babyCry", "babyMusicBox", "motherSad", "motherSadTalk", "fountain", "church", "birds" })
                    {
                        var heard = (AudioListener)listener.GetValue(game.Get<Sonido>(cue));
                        // Map point (300, 90) becomes (300, 0, 90) because map Y is Z.
                        Assert.Equal(new Vector3(300, 0, 90), heard.Position);
                        // Facing PiOver2 points Forward along Z. It is checked to two places
                        // because the direction is scaled by 0.999.
                        Assert.Equal(1, heard.Forward.Z, 2);
                    }
                });

                // The baby's cry exactly on the player's right: rounding must not pan it past 1.
                game.Place(120.43631f, 275.0038f, MathHelper.ToRadians(1));
                // If panning went past ±1, the game loop would throw, and the next wait would fail
                // with "The game ended".
                game.Frames(3);

                game.Wait(() => game.Get<bool>("showCar"));
                Vector2[] car = game.Each(2, update => game.Get<Sprite>("car").Position);
                // Two consecutive updates show the car moving exactly 1 px along X in the lane at
                // Y = 140.
                Assert.Equal(car[0] + Vector2.UnitX, car[1]);
                Assert.Equal(140, car[0].Y);

                // Just ahead of the car: brakes, then the impact, once for the whole pass.
                game.Each(2, update =>
                {
                    // Update 0 puts the player 20 px ahead of the car. Update 1 checks the outcome
                    // one update later.
                    if (update == 0)
                        return game.Get<Sprite>("player").Position = game.Get<Sprite>("car").Position + new Vector2(20, 0);
                    // Within that one update, the impact sounds already play, the brakes are
                    // silent, and carHit is not yet set.
                    Assert.False(game.Get<bool>("carHit"));
                    Assert.Equal(SoundState.Stopped, game.Sound("breaksSoundInstance"));
                    foreach (string sound in new[] { "hitSoundInstance", "playerHitSoundInstance", "arghSoundInstance", "gruntsInstance" })
                        Assert.Equal(SoundState.Playing, game.Sound(sound));
                    return game.Player;
                });
                game.Wait(() => game.Get<bool>("carHit"));
                // By the time carHit is set, the car is more than 28 px ahead of the player in X.
                Assert.True(game.Run(() => game.Get<Sprite>("car").Position.X - game.Player.X) > 28);
            });
        }

        [Fact]
        public void TheKeysFreeTheDog()
        {
            GameRunner.Play(game =>
            {
                // Space at this spot without the keys plays the failure sound and leaves the dog
                // tied.
                game.Place(500, 530);
                game.Down(Keys.Space);
                Assert.Equal(SoundState.Playing, game.Run(() => game.Sound("interactionFailureSoundInstance")));
                game.Up(Keys.Space);
                Assert.False(game.Get<bool>("dogFree"));

                // The keys are picked up within 40 px only.
                game.Place(915, 650);
                game.Press(Keys.Space);
                Assert.False(game.Get<bool>("keysCatched"));
                game.Place(925, 650);
                game.Press(Keys.Space);
                Assert.True(game.Get<bool>("keysCatched"));

                game.Place(500, 530);
                game.Press(Keys.Space);
                Assert.True(game.Get<bool>("dogFree"));
                // Once freed, the dog's dogGanir cue is no longer playing.
                Assert.False(game.Run(() => game.Cue("dogGanir").IsPlaying));

                // The freed dog pants along with the player's steps.
                game.Place(600, 60);
                game.Down(Keys.Up);
                // Walking with the dog freed starts the dog's walking loop.
                Assert.Equal(SoundState.Playing, game.Run(() => game.Sound("dogWalkingSoundInstance")));
                game.Up(Keys.Up);
            });
        }

        [Fact]
        public void TheRadioPlaysTheClipTheDialHasReached()
        {
            GameRunner.Play(game =>
            {
                game.Place(100, 60);
                game.Down(Keys.Space);
                // The dial index is read while Space is held, and the assertion checks that it has
                // not moved in the meantime.
                int position = game.Run(() => game.Get<int>("radioPosition"));
                // While Space is down, the radioLonely cue is paused and the clip at the dial's
                // index plays.
                Assert.True(game.Run(() => game.Cue("radioLonely").IsPaused &&
                    game.Get<List<SoundEffectInstance>>("radioSounds")[position].State == SoundState.Playing &&
                    game.Get<int>("radioPosition") == position));
                game.Up(Keys.Space);

                // Letting Space go moves the dial on one clip, back to the first after the 13th,
                // and it stays there while Space is up.
                int[] dial = game.Each(3, update => game.Get<int>("radioPosition"));
                Assert.Equal(new[] { position + 1, position + 1, position + 1 }, dial);
                // Index 12 is the 13th clip, so the next release wraps the dial to 0.
                game.Run(() => game.Set("radioPosition", 12));
                game.Press(Keys.Space);
                Assert.Equal(0, game.Run(() => game.Get<int>("radioPosition")));
            });
        }

        [Fact]
        public void SpaceSwitchesTheTvChannelOnceAPress()
        {
            GameRunner.Play(game =>
            {
                game.Place(875, 690);
                // The first channel plays and the second is paused before any press.
                Assert.True(game.Run(() => !game.Cue("tvSoundChannel0").IsPaused && game.Cue("tvSoundChannel1").IsPaused));
                foreach (bool newsOn in new[] { true, false })
                {
                    game.Down(Keys.Space);
                    // During one held press, newsOn stays the same for three updates and exactly
                    // one channel is paused, so holding does not keep switching.
                    bool[] news = game.Each(3, update =>
                    {
                        Assert.Equal(newsOn, game.Cue("tvSoundChannel0").IsPaused);
                        Assert.NotEqual(game.Cue("tvSoundChannel0").IsPaused, game.Cue("tvSoundChannel1").IsPaused);
                        return game.Get<bool>("newsOn");
                    });
                    game.Up(Keys.Space);
                    Assert.Equal(new[] { newsOn, newsOn, newsOn }, news);
                }
            });
        }

        [Fact]
        public void TheBabyGoesBackToItsMother()
        {
            GameRunner.Play(game =>
            {
                game.Place(800, 320);
                game.Frames(1);
                // On a first visit the long talk plays while the plain sad cue is paused.
                Assert.True(game.Run(() => game.Cue("motherSadTalk").IsPlaying && game.Cue("motherSad").IsPaused));
                game.Down(Keys.Space);
                // Space without the baby only plays the failure sound.
                Assert.Equal(SoundState.Playing, game.Run(() => game.Sound("interactionFailureSoundInstance")));
                game.Up(Keys.Space);

                // The long story plays once: on the next visit she is only sad again.
                game.Place(600, 60);
                // The player walks away and waits until the talk cue has finished.
                game.Wait(() => game.Cue("motherSadTalk").IsStopped);
                game.Place(800, 320);
                game.Frames(1);
                // On the second visit the talk stays stopped and the sad cue resumes.
                Assert.True(game.Run(() => game.Cue("motherSadTalk").IsStopped && !game.Cue("motherSad").IsPaused));

                game.Place(120, 310);
                game.Press(Keys.Space);
                // Space at this spot gives the player the baby: babyWithPlayer plays and babyCry
                // is paused.
                Assert.True(game.Run(() => game.Get<bool>("playerHasBaby") && game.Cue("babyWithPlayer").IsPlaying && game.Cue("babyCry").IsPaused));

                game.Place(800, 320);
                game.Press(Keys.Space);
                Assert.True(game.Get<bool>("motherHasbaby"));
                // This fails only if babyWithPlayer is paused and the happy sound is stopped
                // together.
                Assert.False(game.Run(() => game.Cue("babyWithPlayer").IsPaused && game.Sound("motherHappySoundInstance") == SoundState.Stopped));
            });
        }

        [Fact]
        public void AHundredHitsInTenSecondsBeatTheMan()
        {
            GameRunner.Play(game =>
            {
                game.Place(80, 620);
                game.Down(Keys.Space);
                // Space is held with a 10-second limit; the test expects exactly 100 hits to end
                // the fight.
                game.Wait(() => game.Get<bool>("crazyDefeated"), 10);
                game.Up(Keys.Space);
                Assert.Equal(100, game.Get<int>("hits"));
                Assert.False(game.Run(() => game.Cue("laugh").IsPlaying));
            });
        }

        [Fact]
        public void TheManKnocksOutAPlayerWhoDoesNotFightBack()
        {
            GameRunner.Play(game =>
            {
                // The fight is run twice to show that a knockout can happen again after the player
                // is sent back.
                for (int knockout = 0; knockout < 2; knockout++)
                {
                    game.Place(80, 620);
                    // Each Seconds call adds to the runner's running total: after 9 seconds the
                    // player is not yet paused.
                    Assert.False(game.Run(() => { game.Seconds(9); return game.Get<bool>("paused"); }));
                    // The 10th second knocks the player out and pauses the music.
                    Assert.True(game.Run(() => { game.Seconds(1); return game.Get<bool>("paused") && MediaPlayer.State == MediaState.Paused; }));
                    Assert.True(game.Run(() => { game.Seconds(10); return game.Get<bool>("paused"); }));
                    // Ten more seconds still paused, and two more end it with the music back and
                    // the player moved to (900, 50).
                    Assert.True(game.Run(() => { game.Seconds(2); return !game.Get<bool>("paused") && MediaPlayer.State == MediaState.Playing; }));
                    Assert.Equal(new Vector2(900, 50), game.Player);
                }
            });
        }

        [Fact]
        public void InsideTheHouseTheWorldIsQuieterAndTheGlassBreaksOnce()
        {
            GameRunner.Play(game =>
            {
                game.Place(900, 650);
                game.Frames(1);
                // Inside, the music is muted, the rain is at half volume and the plane at 0.08.
                Assert.True(game.Run(() => game.Get<bool>("isInside") && MediaPlayer.Volume == 0 &&
                    game.Get<SoundEffectInstance>("rainSoundInstance").Volume == 0.5f && game.Get<SoundEffectInstance>("planeSoundInstance").Volume == 0.08f));
                game.Place(600, 60);
                game.Frames(1);
                Assert.True(game.Run(() => !game.Get<bool>("isInside") && MediaPlayer.Volume == 1 &&
                    game.Get<SoundEffectInstance>("rainSoundInstance").Volume == 1 && game.Get<SoundEffectInstance>("planeSoundInstance").Volume == 0.2f));

                // At Y = 635 the glass has not broken yet, while one step on at Y = 620 breaks it.
                game.Place(900, 635);
                game.Frames(1);
                Assert.False(game.Get<bool>("glassBroken"));
                game.Place(900, 620);
                game.Frames(1);
                Assert.True(game.Run(() => game.Get<bool>("glassBroken") && game.Cue("glassBreak").IsPlaying));
                game.Wait(() => game.Cue("glassBreak").IsStopped);
                // Leaving and coming back to the same spot must not play the glass again.
                game.Place(600, 60);
                game.Place(900, 620);
                game.Frames(1);
                Assert.True(game.Run(() => game.Cue("glassBreak").IsStopped));
            });
        }

        [Fact]
        public void RainPlaneAndTheEnding()
        {
            GameRunner.Play(game =>
            {
                game.Run(() =>
                {
                    // The timers are zeroed so that the seconds fed below count from a known
                    // start.
                    foreach (string timer in new[] { "elapsedCounterRain", "elapsedCounterPlane", "elapsedCounterFinal" })
                        game.Set(timer, 0);
                    string[] sounds = { "rainSoundInstance", "planeSoundInstance", "finalInstance" };
                    int[] starts = { 301, 601, 1801 };
                    // Each sound is stopped one second before its start and playing at it: 300
                    // then 301, 600 then 601, 1800 then 1801.
                    for (int i = 0, second = 0; i < sounds.Length; i++)
                    {
                        game.Seconds(starts[i] - 1 - second);
                        Assert.Equal(SoundState.Stopped, game.Sound(sounds[i]));
                        game.Seconds(1);
                        Assert.Equal(SoundState.Playing, game.Sound(sounds[i]));
                        second = starts[i];
                    }

                    // 1801 + 165 = 1966 seconds is still not coma, and the 1967th second brings
                    // it.
                    game.Seconds(165);
                    Assert.False(game.Get<bool>("coma"));
                    game.Seconds(1);
                    Assert.True(game.Get<bool>("coma"));
                    Assert.Equal(0, MediaPlayer.Volume);
                    // At the coma every ambient cue stops and the music volume is 0.
                    foreach (string cue in new[] { "radioLonely", "dogGanir", "laugh", "babyCry", "motherSad", "tvSoundChannel0" })
                        Assert.False(game.Cue(cue).IsPlaying, cue);
                });

                // Play has ended: the player no longer walks.
                Vector2 before = game.Player;
                // After the ending, holding Up no longer moves the player.
                game.Down(Keys.Up);
                Assert.Equal(before, game.Player);
            });
        }
    }
}
