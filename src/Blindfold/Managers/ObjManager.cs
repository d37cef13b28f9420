/*
 * Keeps the game's objects in one list, updates them in the order they were added, and draws them
 * in that same order. The constructor stores the game in the static GAME, which the objects read
 * to reach the player, input, sound and this manager. It must therefore run before any object that
 * uses GAME in its own constructor, such as Player.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Blindfold.Objects;

namespace Blindfold.Managers
{
    public class ObjManager : GameComponent
    {
        private List<Obj> lib;
        public static Main GAME;
        private bool isCleared;

        public List<Obj> LIB { get { return this.lib; } }

        public ObjManager(Main game)
            : base(game)
        {
            GAME = game;
            this.lib = new List<Obj>();
        }

        public override void Initialize()
        {

            base.Initialize();
        }

        public void add(Obj o)
        {
            this.lib.Add(o);
        }

        public override void Update(GameTime gameTime)
        {
            if (lib.Count > 0)
            {
                foreach (Obj o in lib)
                {
                    o.Update(gameTime);
                    // An object's Update may call Clear. Stopping here keeps the foreach from
                    // moving on over a list that was emptied during enumeration, which List would
                    // reject with an exception.
                    if (isCleared)
                    {
                        isCleared = false;
                        break;
                    }
                }
            }

            base.Update(gameTime);
        }

        public List<Obj> objectsOfType(Type t)
        {
            List<Obj> rv = new List<Obj>();
            foreach (Obj o in lib)
            {
                // This is an exact type comparison, so subclasses of t are not returned. A fresh
                // list is built and the whole library scanned on every call.
                if (o.GetType().Equals(t))
                {
                    rv.Add(o);
                }
            }
            return rv;
        }

        public void Clear()
        {
            lib.Clear();
            isCleared = true;
        }

        public void drawAll(SpriteBatch sb)
        {
            foreach (Obj o in lib)
            {
                o.Draw(sb);
            }
        }
    }
}
