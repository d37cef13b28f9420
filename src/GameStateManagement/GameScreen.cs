/*
 * Tracks one screen's fade between hidden and shown. The manager calls Update each frame, saying
 * whether a screen above has focus or covers this one. Update picks a direction for
 * TransitionPosition from IsExiting and that coverage, and sets ScreenState from whether
 * UpdateTransition is still moving. An exiting screen removes itself from its ScreenManager once
 * its off-fade reaches 1. IsActive reads the focus flag that the last Update stored.
 */
using System;
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// A screen reaches Hidden only while covered; an uncovered screen ends its fade as Active.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }

    /// <summary>
    /// One layer of the screen stack. TransitionPosition runs from 1 (hidden) to 0 (fully shown).
    /// </summary>
    public abstract class GameScreen
    {
        /// <summary>
        /// Kept from the last Update so that IsActive can answer between updates.
        /// </summary>
        bool otherScreenHasFocus;

        public bool IsPopup { get; protected set; }
        public TimeSpan TransitionOnTime { get; protected set; } = TimeSpan.Zero;
        public TimeSpan TransitionOffTime { get; protected set; } = TimeSpan.Zero;
        /// <summary>
        /// Starts at 1, so a new screen begins hidden and fades in.
        /// </summary>
        public float TransitionPosition { get; protected set; } = 1;
        /// <summary>
        /// At position 0.25 the alpha is 0.75.
        /// </summary>
        public float TransitionAlpha { get { return 1f - TransitionPosition; } }
        public ScreenState ScreenState { get; protected set; } = ScreenState.TransitionOn;
        public bool IsExiting { get; protected internal set; }
        public ScreenManager ScreenManager { get; internal set; }
        public PlayerIndex? ControllingPlayer { get; internal set; }

        /// <summary>
        /// True when no other screen has focus and this one is transitioning on or active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !otherScreenHasFocus &&
                       (ScreenState == ScreenState.TransitionOn || ScreenState == ScreenState.Active);
            }
        }

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (IsExiting)
            {
                ScreenState = ScreenState.TransitionOff;
                // The screen stays in the stack, still fading, until UpdateTransition reports that
                // the position has reached 1.
                if (!UpdateTransition(gameTime, TransitionOffTime, 1))
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
                ScreenState = UpdateTransition(gameTime, TransitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            else
                ScreenState = UpdateTransition(gameTime, TransitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
        }

        /// <summary>
        /// Moves the transition one update along; false once it has reached its end.
        /// </summary>
        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            // This is the fraction of the whole transition covered in this update: 16 ms of a 500
            // ms fade gives 0.032. A zero duration gives 1, which finishes any transition in a
            // single update.
            float delta = time == TimeSpan.Zero ? 1 : (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            TransitionPosition += delta * direction;

            if ((direction < 0 && TransitionPosition <= 0) || (direction > 0 && TransitionPosition >= 1))
            {
                // The last step can overshoot, as 0.98 + 0.032 = 1.012, so the position is pulled
                // back into 0..1.
                TransitionPosition = MathHelper.Clamp(TransitionPosition, 0, 1);
                return false;
            }
            return true;
        }

        public virtual void Draw(GameTime gameTime) { }

        public void ExitScreen()
        {
            // With no fade-off time the screen leaves at once. Otherwise Update fades it out and
            // then removes it.
            if (TransitionOffTime == TimeSpan.Zero)
                ScreenManager.RemoveScreen(this);
            else
                IsExiting = true;
        }
    }
}
