using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// A texture placed on the map. Its size is the texture's own size in pixels.
    /// </summary>
    public class Sprite
    {
        public Vector2 Position;
        Texture2D texture;

        public void LoadContent(ContentManager content, string asset)
        {
            texture = content.Load<Texture2D>(asset);
        }

        public void LoadContent(ContentManager content, Texture2D texture)
        {
            this.texture = texture;
        }

        public int getWidth()
        {
            return texture.Width;
        }

        public int getHeight()
        {
            return texture.Height;
        }

        /// <summary>
        /// Draws the sprite centred on Position, or from its top-left corner when not centred.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float scale, float rotation, bool centered)
        {
            Vector2 origin = centered ? new Vector2(texture.Width / 2f, texture.Height / 2f) : Vector2.Zero;
            spriteBatch.Draw(texture, Position, null, Color.White, rotation, origin, scale, SpriteEffects.None, 0);
        }
    }
}
