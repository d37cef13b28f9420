/*
 * A fixed point in the level that the guide walks toward; it never changes in Update and only
 * draws itself as an orange 16x16 square.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Blindfold.Managers;

namespace Blindfold.Objects
{
    public class Checkpoint : Obj
    {
        private Vector3 position;
        public Vector3 POSITION
        {
            get { return this.position; }
        }

        public Checkpoint(Vector3 pos)
        {
            this.position = pos;
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(SpriteBatch sb)
        {
            // Drawn at the player's screen spot (312, 232), shifted by this point's offset from
            // the player's position, so the view stays centred on the player.
            sb.Draw(ObjManager.GAME.OBJTEX, new Rectangle(312 + (int)(this.position.X - ObjManager.GAME.PLAYER.POSITION.X), 232 + (int)(this.position.Y - ObjManager.GAME.PLAYER.POSITION.Y), 16, 16), Color.Orange);
            base.Draw(sb);
        }
    }
}
