/*
 * Base of the popup menus. Update turns key presses into a moving selection and passes the chosen
 * index to the subclass's OnSelectEntry. Draw dims whatever lies beneath, then lists the entries
 * that subclasses fill in.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// A popup menu: Up and Down choose an entry, Enter selects it.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        string title;
        protected List<string> entries = new List<string>();
        int selectedEntry;
        /// <summary>
        /// Read at construction, so a key already held when the menu opens does not count as a
        /// fresh press.
        /// </summary>
        KeyboardState oldState = Keyboard.GetState();

        protected MenuScreen(string title)
        {
            this.title = title;
            IsPopup = true;
        }

        protected abstract void OnSelectEntry(int entry);

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // An inactive menu reads no keys, so oldState keeps the last state seen while the menu
            // was active.
            if (!IsActive)
                return;

            KeyboardState currentState = Keyboard.GetState();
            if (currentState.IsKeyDown(Keys.Up) && oldState.IsKeyUp(Keys.Up))
                selectedEntry = (selectedEntry + entries.Count - 1) % entries.Count;
            if (currentState.IsKeyDown(Keys.Down) && oldState.IsKeyUp(Keys.Down))
                selectedEntry = (selectedEntry + 1) % entries.Count;
            // A key counts only on the update where it goes from up to down, so holding Enter
            // selects once.
            bool select = currentState.IsKeyDown(Keys.Enter) && oldState.IsKeyUp(Keys.Enter);
            oldState = currentState;

            if (select)
                OnSelectEntry(selectedEntry);
        }

        public override void Draw(GameTime gameTime)
        {
            // A fully shown menu (alpha 1) lays black at two-thirds opacity over the screens below
            // it.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Vector2 position = new Vector2(100, 150);

            spriteBatch.Begin();
            spriteBatch.DrawString(font, title, position, Color.White);
            for (int i = 0; i < entries.Count; i++)
            {
                // Each entry sits 1.5 line spacings below the one before, and the first sits below
                // the title.
                position.Y += font.LineSpacing * 1.5f;
                spriteBatch.DrawString(font, entries[i], position, i == selectedEntry ? Color.Yellow : Color.Gray);
            }
            spriteBatch.End();
        }
    }
}
