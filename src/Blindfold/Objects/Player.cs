/*
 * Turns gamepad 0 input into the player's movement and facing. The left stick walks relative to
 * the LOOK direction at sneak, walk or sprint speed, and the right stick turns LOOK about the Z
 * axis. Sprinting draws on a 10000 ms stamina pool with an exhausted state and a breathing sound.
 * Walls are checked per axis, with rumble when a step is blocked, and footstep sounds are paced by
 * distance and speed. The constructor reads the sound manager through ObjManager.GAME, so the
 * manager must already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Blindfold.Managers;

namespace Blindfold.Objects
{
    public class Player : Obj
    {
        private Vector3 position;
        private Vector3 look;
        private float soundtimer;
        private bool leftFoot;
        private float speed;

        /// <summary>
        /// Stamina in milliseconds of sprint, starting full at 10000.
        /// </summary>
        private int sprint;
        /// <summary>
        /// Set when stamina runs out; it blocks sprinting until stamina climbs back above 5000.
        /// </summary>
        private bool sprinted;

        private SoundEffectInstance breath;

        public Vector3 POSITION
        {
            get { return this.position; }
        }

        public Vector3 LOOK
        {
            get { return this.look; }
            set { this.look = value; }
        }

        public float SPEED { get { return this.speed; } }

        public Player(Vector3 pos)
        {
            this.position = pos;
            this.look = new Vector3(0, 1, 0);
            this.soundtimer = 500;
            sprint = 10000;
            breath = ObjManager.GAME.SOUNDMANAGER.getEffectInstance("breath1");
        }

        public override void Update(GameTime gameTime)
        {
            // The stick direction is negated. After that, positive Y allows sprinting and negative
            // Y sneaks at 0.006.
            Vector2 dirS = -ObjManager.GAME.INPUTMANAGER.getLeftDir(0);
            

            if (!dirS.Equals(Vector2.Zero))
            {

                float move = 0.01f;
                //Sneak
                if (dirS.Y < 0) move = 0.006f;

                //Sprint
                if (dirS.Y > 0 && (ObjManager.GAME.INPUTMANAGER.buttonDown(Buttons.RightShoulder, 0) ||
                        ObjManager.GAME.INPUTMANAGER.buttonDown(Buttons.RightTrigger, 0)))
                {
                    if (sprint > 0 && !sprinted)
                    {
                        //Sprint
                        sprint -= gameTime.ElapsedGameTime.Milliseconds;
                        move = 0.02f;
                    }
                }
                else
                {
                    // Stamina refills only while the stick is moving without the sprint
                    // combination. It can pass 10000 by one frame's milliseconds, since the check
                    // comes before the add.
                    if (sprint < 10000) sprint += gameTime.ElapsedGameTime.Milliseconds;
                }

                // Falling to 10 or less marks exhaustion and swaps to the breath2 sound. It stops
                // again once stamina passes 5000, so after emptying the pool the player must move
                // about 5000 ms without sprinting before sprinting again.
                if (sprint <= 10 && !sprinted)
                {
                    sprinted = true;
                    breath.Stop();
                    breath = ObjManager.GAME.SOUNDMANAGER.getEffectInstance("breath2");
                    breath.Play();
                }
                else if (sprint > 5000 && sprinted)
                {
                    sprinted = false;
                    breath.Stop();
                }



                // Adds the stick angle to the facing angle and rebuilds a unit vector. With LOOK
                // at its start value (0, 1) the first term is 0, and a stick of (0, 1) also gives
                // 0, so the walk direction becomes (1, 0).
                float newAngle = (float)(Math.Atan2(this.look.X, this.look.Y) + Math.Atan2(-dirS.X, dirS.Y));
                dirS = new Vector2((float)Math.Cos(newAngle), (float)Math.Sin(newAngle));

                // Rumble is cleared on every frame, here when moving and in the else below when
                // idle, and set again below only if a wall blocks a step.
                ObjManager.GAME.INPUTMANAGER.vibrateGamepad(0, 0);

                // Testing X and Y separately lets the player slide along a wall when only one axis
                // is blocked.
                Vector3 newPos = this.position + new Vector3(dirS.X, 0, 0) * move * (float)gameTime.ElapsedGameTime.Milliseconds;
                List<Obj> walls = ObjManager.GAME.OBJECTMANAGER.objectsOfType(typeof(Wall));
                bool isSolid = false;
                foreach (Wall w in walls)
                {
                    if (new Rectangle((int)newPos.X, (int)newPos.Y, 16, 16).Intersects(new Rectangle((int)w.POSITION.X, (int)w.POSITION.Y, 16, 16)))
                    {
                        isSolid = true;
                        break;
                    }
                }
                if (!isSolid)
                {
                    this.position = newPos;
                }
                else
                {
                    ObjManager.GAME.INPUTMANAGER.vibrateGamepad(0, 0.5f);
                }

                newPos = this.position + new Vector3(0, dirS.Y, 0) * move * (float)gameTime.ElapsedGameTime.Milliseconds;
                isSolid = false;
                foreach (Wall w in walls)
                {
                    if (new Rectangle((int)newPos.X, (int)newPos.Y, 16, 16).Intersects(new Rectangle((int)w.POSITION.X, (int)w.POSITION.Y, 16, 16)))
                    {
                        isSolid = true;
                        break;
                    }
                }
                if (!isSolid)
                {
                    this.position = newPos;
                }
                else
                {
                    ObjManager.GAME.INPUTMANAGER.vibrateGamepad(0, 0.5f);
                }

                //sound
                speed = 0;
                speed = Math.Max(Math.Abs(dirS.X), Math.Abs(dirS.Y));

                speed *= gameTime.ElapsedGameTime.Milliseconds;
                // Steps are paced by distance: move × 100 is 1 when walking, 0.6 when sneaking and
                // 2 when sprinting. A straight sprint over 16 ms frames spends 32 per frame and
                // steps about every 250 ms.
                soundtimer -= speed * (move * 100);
            }
            else
            {
                ObjManager.GAME.INPUTMANAGER.vibrateGamepad(0, 0);
            }

            // Only movement lowers soundtimer, so standing still keeps a partial count that
            // finishes on the next movement.
            if (soundtimer <= 0)
            {
                soundtimer = 500;

                SoundEffectInstance se;
                if (leftFoot)
                {
                    se = ObjManager.GAME.SOUNDMANAGER.getEffectInstance("step_l");
                }
                else
                {
                    se = ObjManager.GAME.SOUNDMANAGER.getEffectInstance("step_r");
                }

                // The player's own steps play quietly and without a position, unlike the
                // positioned steps of the guide and monster.
                se.Volume = 0.02f;
                se.Play();

                leftFoot = !leftFoot;
            }

            Vector2 dirL = ObjManager.GAME.INPUTMANAGER.getRightDir(0);

            // Full right-stick deflection turns LOOK by 0.001 radian per millisecond, about one
            // radian a second. Positive X gives a negative rotation about Z.
            this.look = Vector3.Transform(this.look,
                Matrix.CreateRotationZ((float)(gameTime.ElapsedGameTime.TotalMilliseconds * (-0.001 * dirL.X))));

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(ObjManager.GAME.OBJTEX, new Rectangle(312, 232, 16, 16), Color.White);
            base.Draw(sb);
        }
    }
}
