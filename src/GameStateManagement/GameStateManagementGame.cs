using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// The game: a 1000 x 720 back buffer, the screen manager and the gameplay screen as its
    /// first screen. The screen is cleared to black every frame: the map stays hidden until it is
    /// asked for, and the game is played by ear.
    /// </summary>
    public class GameStateManagementGame : Game
    {
        static GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public GameStateManagementGame()
        {
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1000;
            graphics.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
            screenManager.AddScreen(new GameplayScreen(), null);
        }

        public static GraphicsDeviceManager GetGraphicsDeviceManager()
        {
            return graphics;
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }

    static class Program
    {
        static void Main()
        {
            using (GameStateManagementGame game = new GameStateManagementGame())
                game.Run();
        }
    }
}
