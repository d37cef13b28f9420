/*
 * Checks that the player starts at (500, 50) and that holding Left turns the player by one degree
 * between two consecutive Run calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GameStateManagement.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheGameStartsAndPlayTurnsThePlayer()
        {
            GameRunner.Play(game =>
            {
                Assert.Equal(new Vector2(500, 50), game.Player);
                game.Down(Keys.Left);
                float before = game.Run(() => game.Get<float>("angle"));
                float after = game.Run(() => game.Get<float>("angle"));
                game.Up(Keys.Left);
                // One degree is about -0.017453 radians, and the comparison uses 5 decimal places.
                Assert.Equal(-MathHelper.ToRadians(1), after - before, 5);
            });
        }
    }
}
