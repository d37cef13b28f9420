/*
 * Chases the player in a straight line each frame and ends the game once within 5 position units
 * (0.1 × 50). Movement is tried along X and Y separately against every Wall's 16x16 box, so a
 * blocked axis is skipped while the other still moves, letting the monster slide along walls. The
 * distance it covers drives alternating footstep sounds and a randomly timed growl whose clips
 * depend on the stage passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Blindfold.Managers;

namespace Blindfold.Objects
{
    public class Monster : Obj
    {
        private Vector3 position;
        private float soundtimer;
        private bool leftFoot;
        private float speed;
        private int stage;
        private int growltimer;

        private static Random rnd = new Random();

        public Vector3 POSITION { get { return this.position; } }

        public Monster(Vector3 pos, int Stage)
        {
            this.position = pos;
            this.soundtimer = 600;
            // Random.Next excludes the upper bound, so the first growl comes after 7000 to 9999
            // units of movement-weighted time.
            this.growltimer = rnd.Next(7000, 10000);
            this.stage = Stage;
        }

        public override void Update(GameTime gameTime)
        {
            Vector3 dirF = ObjManager.GAME.PLAYER.POSITION - this.position;
            Vector2 dirS = new Vector2(dirF.X, dirF.Y);

            float distance = (float)(Math.Sqrt((dirS.X * dirS.X) + (dirS.Y * dirS.Y)) / 50);
            if (distance < 0.1f)
            {
                // Game over skips the rest of Update, including base.Update.
                ObjManager.GAME.gameOver();
            }
            else
            {
                dirS.Normalize();

                // Each stage adds 0.001 to the speed: stage 1 gives 0.006 and stage 2 gives 0.007
                // units per millisecond.
                float move = 0.005f+stage*0.001f;
                Vector3 newPos = this.position + new Vector3(dirS.X, 0, 0) * move * (float)gameTime.ElapsedGameTime.Milliseconds;
                List<Obj> walls = ObjManager.GAME.OBJECTMANAGER.objectsOfType(typeof(Wall));
                bool isSolid = false;
                foreach (Wall w in walls)
                {
                    // Positions are truncated to whole units before the box test, the same way
                    // Player tests walls.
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

                this.speed = 0;

                if (!dirS.Equals(Vector2.Zero))
                {

                    speed = Math.Max(Math.Abs(dirS.X), Math.Abs(dirS.Y));

                    speed *= gameTime.ElapsedGameTime.Milliseconds;
                    soundtimer -= speed;
                    // Both timers drain only by this movement-weighted amount, not by plain
                    // elapsed time.
                    growltimer = (int)(growltimer - speed);
                }

                if (soundtimer <= 0)
                {
                    // The first step comes after 600 and later ones every 1000, so the monster's
                    // footsteps are spaced about twice as far apart as the guide's 500.
                    soundtimer = 1000;
                    Vector3 soundPos = new Vector3(this.position.X, this.position.Y, 0);
                    if (leftFoot)
                    {
                        ObjManager.GAME.SOUNDMANAGER.playSound("monsterstep_l", soundPos);
                    }
                    else
                    {
                        ObjManager.GAME.SOUNDMANAGER.playSound("monsterstep_r", soundPos);
                    }

                    leftFoot = !leftFoot;
                }

                if (growltimer <= 0)
                {
                    growltimer = rnd.Next(7000, 10000);
                    int i = rnd.Next(0, 3);
                    // Stage 1 uses clips monster_0 to monster_2 and stage 2 uses monster_3 to
                    // monster_5. Any other stage resets the timer without playing a sound.
                    if (stage == 1)
                        ObjManager.GAME.SOUNDMANAGER.playSound("monster_" + i, this.position);
                    else if (stage == 2)
                        ObjManager.GAME.SOUNDMANAGER.playSound("monster_" + (i + 3), this.position);
                }

                base.Update(gameTime);
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(ObjManager.GAME.OBJTEX, new Rectangle(312 + (int)(this.position.X - ObjManager.GAME.PLAYER.POSITION.X), 232 + (int)(this.position.Y - ObjManager.GAME.PLAYER.POSITION.Y), 16, 16), Color.Red);
            base.Draw(sb);
        }
    }
}
