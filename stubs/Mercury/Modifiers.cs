// Working replacement for the Mercury particle engine (ProjectMercury.Modifiers), written from the game's calls:
// a modifier changes each live particle on every emitter update; the game uses the linear gravity one.
using Microsoft.Xna.Framework;

namespace ProjectMercury.Modifiers
{
    /// <summary>Changes a live particle on each update of its emitter.</summary>
    public abstract class Modifier
    {
        public abstract void Process(float elapsedSeconds, ref Particle particle);
    }

    /// <summary>Accelerates particles by Gravity (pixels a second, a second).</summary>
    public class LinearGravityModifier : Modifier
    {
        public Vector2 Gravity;

        public override void Process(float elapsedSeconds, ref Particle particle)
        {
            particle.Velocity += Gravity * elapsedSeconds;
        }
    }
}
