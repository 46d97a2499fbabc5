// Working replacement for the Mercury particle engine (ProjectMercury.Renderers), written from the game's calls:
// draws an emitter's live particles with its texture through a SpriteBatch, additive or alpha blended,
// fading each out over its life.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ProjectMercury.Renderers
{
    /// <summary>Draws emitters with a SpriteBatch of its own.</summary>
    public class SpriteBatchRenderer
    {
        public IGraphicsDeviceService GraphicsDeviceService;

        private SpriteBatch spriteBatch;

        public void LoadContent(ContentManager content)
        {
            spriteBatch = new SpriteBatch(GraphicsDeviceService.GraphicsDevice);
        }

        public void RenderEmitter(Emitter emitter)
        {
            Matrix transform = Matrix.Identity;
            RenderEmitter(emitter, ref transform);
        }

        /// <summary>Draws the emitter's live particles, each placed through the transform.</summary>
        public void RenderEmitter(Emitter emitter, ref Matrix transform)
        {
            Texture2D texture = emitter.ParticleTexture;
            if (texture == null || emitter.ActiveParticlesCount == 0)
            {
                return;
            }
            // The game's textures are not premultiplied, so blend with their alpha.
            BlendState blend = emitter.BlendMode == EmitterBlendMode.Add ? BlendState.Additive : BlendState.NonPremultiplied;
            Vector2 origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            spriteBatch.Begin(SpriteSortMode.Deferred, blend, null, null, null, null, transform);
            emitter.ForEachParticle(delegate(ref Particle particle)
            {
                Color colour = new Color(new Color(particle.Colour), particle.Opacity * (1f - particle.Age));
                spriteBatch.Draw(texture, particle.Position, null, colour, particle.Rotation, origin, particle.Scale, SpriteEffects.None, 0f);
            });
            spriteBatch.End();
        }
    }
}
