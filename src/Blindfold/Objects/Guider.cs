/*
 * Moves a guide character toward the nearest remaining checkpoint, or toward the level's finish
 * once none remain. At the target it waits until the player catches up, then removes that
 * checkpoint so the next one is picked. Footstep sounds play at its position as it walks. It
 * speaks either when the player presses a left shoulder or trigger button or, on its own, when the
 * monster gets close to the player; both share one 3000 ms cooldown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Blindfold.Managers;

namespace Blindfold.Objects
{
    public class Guider : Obj
    {
        private Vector3 position;
        private float soundtimer;
        private bool leftFoot;
        private int shouttimer;
        private Checkpoint currentCP;
        /// <summary>
        /// Distance to currentCP in units of 50 position units, as measured when it was last chosen
        /// or found closer. A new target replaces it only if strictly nearer.
        /// </summary>
        private float currentDist;

        private float speed;
        private static Random rnd = new Random();

        public Vector3 POSITION { get { return this.position; } }

        public Guider(Vector3 pos)
        {
            this.position = pos;
            this.soundtimer = 500;
        }

        public override void Update(GameTime gameTime)
        {

            // A checkpoint that has been removed drops out as the target here, so the search picks
            // a fresh one. The null test then accepts the first candidate even though currentDist
            // still holds the old value.
            if(!ObjManager.GAME.CPList.Contains(this.currentCP))
                this.currentCP = null;
            if (ObjManager.GAME.CPList.Count > 0)
            {
                foreach (Checkpoint item in ObjManager.GAME.CPList)
                {
                    Vector3 dirFloat = item.POSITION - this.position;
                    float distace = (float)(Math.Sqrt((dirFloat.X * dirFloat.X) + (dirFloat.Y * dirFloat.Y)) / 50);
                    if (this.currentCP == null || distace < currentDist)
                    {
                        this.currentCP = item;
                        this.currentDist = distace;
                    }
                }
            }
            else
            {
                Checkpoint item = ObjManager.GAME.FINISH;
                Vector3 dirFloat = item.POSITION - this.position;
                float distace = (float)(Math.Sqrt((dirFloat.X * dirFloat.X) + (dirFloat.Y * dirFloat.Y)) / 50);
                if (this.currentCP == null || distace < currentDist)
                {
                    this.currentCP = item;
                    this.currentDist = distace;
                }
            }

            // 0.2 means within 10 position units of the target (0.2 × 50). The guide then stands
            // still and waits until the player is within 15 units (0.3 × 50) of it.
            if (currentDist < 0.2)
            {
                Vector3 dirFloat = ObjManager.GAME.PLAYER.POSITION - this.position;
                float distace = (float)(Math.Sqrt((dirFloat.X * dirFloat.X) + (dirFloat.Y * dirFloat.Y)) / 50);
                if (distace < 0.3f)
                {
                    ObjManager.GAME.CPList.Remove(this.currentCP);
                    if (this.currentCP.Equals(ObjManager.GAME.FINISH))
                    {
                        // Reaching the finish checkpoint advances the level instead of just
                        // picking the next target.
                        ObjManager.GAME.nextLevel();
                    }
                }
            }
            else
            {
                Vector3 dirFloat = this.currentCP.POSITION - this.position;
                Vector2 dirS = new Vector2(dirFloat.X, dirFloat.Y);

                float distance = (float)(Math.Sqrt((dirS.X * dirS.X) + (dirS.Y * dirS.Y)) / 50);
                dirS.Normalize();

                System.Diagnostics.Debug.WriteLine(distance);
                // Speed is 0.008 units per millisecond along the unit direction, so a 16 ms frame
                // moves the guide about 0.13 units.
                this.position += new Vector3(dirS, 0) * 0.008f * (float)gameTime.ElapsedGameTime.Milliseconds;

                this.speed = 0;

                if (!dirS.Equals(Vector2.Zero))
                {

                    speed = Math.Max(Math.Abs(dirS.X), Math.Abs(dirS.Y));

                    speed *= gameTime.ElapsedGameTime.Milliseconds;
                    // The footstep timer drains by the larger direction component times elapsed
                    // ms. A straight walk over 16 ms frames spends 16 per frame and steps every
                    // 500 ms, while a diagonal one (component about 0.71) steps less often.
                    soundtimer -= speed;
                }

                if (soundtimer <= 0)
                {
                    soundtimer = 500;
                    Vector3 soundPos = new Vector3(this.position.X, this.position.Y, 0);
                    if (leftFoot)
                    {
                        ObjManager.GAME.SOUNDMANAGER.playSound("step_l", soundPos);
                    }
                    else
                    {
                        ObjManager.GAME.SOUNDMANAGER.playSound("step_r", soundPos);
                    }

                    leftFoot = !leftFoot;
                }
            }

            if (shouttimer > 0)
            {
                shouttimer -= gameTime.ElapsedGameTime.Milliseconds;
            }
            else if (ObjManager.GAME.INPUTMANAGER.buttonHit(Buttons.LeftShoulder, 0) ||
                ObjManager.GAME.INPUTMANAGER.buttonHit(Buttons.LeftTrigger, 0))
            {
                shouttimer = 3000;
                // Next's upper bound is exclusive, so this picks one of kat_follow_0 to
                // kat_follow_5.
                int soundi = rnd.Next(0, 6);
                ObjManager.GAME.SOUNDMANAGER.playSound("kat_follow_" + soundi, position);
            }
            else
            {
                Vector3 dirFloat = ObjManager.GAME.PLAYER.POSITION - ObjManager.GAME.MONSTER.POSITION;
                Vector2 dirS = new Vector2(dirFloat.X, dirFloat.Y);
                float monsterdistance = (float)(Math.Sqrt((dirS.X * dirS.X) + (dirS.Y * dirS.Y)) / 50);
                System.Diagnostics.Debug.WriteLine("MonsterDist: " + monsterdistance);
                // 0.35 is 17.5 position units between player and monster. This warning only runs
                // when the cooldown has expired and no shout button was hit this frame.
                if (monsterdistance < 0.35)
                {
                    shouttimer = 3000;
                    ObjManager.GAME.SOUNDMANAGER.playSound("kat_run", this.position);
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(ObjManager.GAME.OBJTEX, new Rectangle(312 + (int)(this.position.X - ObjManager.GAME.PLAYER.POSITION.X), 232 + (int)(this.position.Y - ObjManager.GAME.PLAYER.POSITION.Y), 16, 16), Color.Blue);
            base.Draw(sb);
        }
    }
}
