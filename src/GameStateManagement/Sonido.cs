using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace GameStateManagement
{
    /// <summary>
    /// One positional XACT cue. The map lies on the X/Z plane, so map Y is Z.
    /// </summary>
    public class Sonido
    {
        Cue cue;
        AudioEmitter emitter = new AudioEmitter();
        AudioListener listener = new AudioListener();

        public Sonido(Vector3 emitterPos, Vector3 listenerPos, SoundBank bank, string cueName, bool play)
        {
            cue = bank.GetCue(cueName);
            emitter.Position = emitterPos;
            listener.Position = listenerPos;
            // 3D must be applied before the cue plays, or it can't be applied afterwards.
            cue.Apply3D(listener, emitter);
            if (play)
                cue.Play();
        }

        public Cue getCue()
        {
            return cue;
        }

        public Vector3 getEmitterPos()
        {
            return emitter.Position;
        }

        public void setEmitterPos(Vector3 position)
        {
            emitter.Position = position;
            cue.Apply3D(listener, emitter);
        }

        public void setListenerPos(Vector3 position)
        {
            listener.Position = position;
            cue.Apply3D(listener, emitter);
        }

        /// <summary>
        /// Turns the listener to face the player's heading on the map.
        /// </summary>
        public void setDirection(Vector2 direction)
        {
            // A hair under unit length: Cue.Apply3D pans by a dot product with Up x Forward, and
            // SoundEffectInstance.Pan throws past ±1, which float rounding reaches for a sound
            // lying exactly to the player's right or left.
            listener.Forward = new Vector3(direction.X, 0f, direction.Y) * 0.999f;
            listener.Up = Vector3.Up;
            cue.Apply3D(listener, emitter);
        }
    }
}
