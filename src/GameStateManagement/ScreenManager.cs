/*
 * Holds the screens in stack order, bottom first, and drives them as one game component. Update
 * visits a snapshot from the top down and tells each screen whether one above has focus or covers
 * it. Draw goes bottom up, skipping hidden screens, so higher screens paint over lower ones.
 * LoadContent builds the shared drawing resources and loads the screens added so far; after that,
 * AddScreen loads each new screen itself.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// The stack of screens. Only the top screen has focus, and a screen that is not a popup
    /// covers the screens under it.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Snapshot walked by Update, so screens added or removed during a screen's Update do not
        /// disturb the loop. RemoveScreen also drops a screen from this list, so it gets no further
        /// update this frame.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();
        Texture2D blankTexture;
        /// <summary>
        /// False until LoadContent has run. Screens added before then are loaded there instead of
        /// in AddScreen.
        /// </summary>
        bool isInitialized;

        public SpriteBatch SpriteBatch { get; private set; }
        public SpriteFont Font { get; private set; }

        public ScreenManager(Game game) : base(game) { }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Game.Content.Load<SpriteFont>("gamefont");
            blankTexture = new Texture2D(GraphicsDevice, 1, 1);
            // White, so the colour passed to Draw alone decides the fill.
            blankTexture.SetData(new[] { Color.White });
            isInitialized = true;

            foreach (GameScreen screen in screens)
                screen.LoadContent();
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
                screen.UnloadContent();
        }

        public override void Update(GameTime gameTime)
        {
            screensToUpdate.Clear();
            screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            while (screensToUpdate.Count > 0)
            {
                // Taking from the end means the top screen is updated first.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // An active popup sets only the focus flag, so the screen below is still drawn but
                // is not IsActive. A non-popup also covers, which fades every screen below toward
                // Hidden.
                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    otherScreenHasFocus = true;
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState != ScreenState.Hidden)
                    screen.Draw(gameTime);
            }
        }

        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            // Cleared so that a screen added again does not start out exiting.
            screen.IsExiting = false;

            if (isInitialized)
                screen.LoadContent();

            screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            if (isInitialized)
                screen.UnloadContent();

            screens.Remove(screen);
            screensToUpdate.Remove(screen);
        }

        /// <summary>
        /// Draws black over the whole back buffer at the given alpha.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;
            SpriteBatch.Begin();
            // Black is scaled by alpha, so at alpha 0 the rectangle is fully transparent.
            SpriteBatch.Draw(blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.Black * alpha);
            SpriteBatch.End();
        }
    }
}
