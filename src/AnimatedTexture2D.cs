using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// A strip of equal frames side by side in one texture, played in a loop. Each Draw moves the
    /// frame on once the delay (in ms) has passed, while animate is true. One instance may be
    /// drawn several times in a frame (every turret shares one gun): time is only counted once
    /// per game time, so more copies do not play faster.
    /// </summary>
    public class AnimatedTexture2D
    {
        public bool animate = true;

        private Texture2D strip;
        private int framecount;
        private int frame;
        private float delay;
        private float elapsed;
        private double lasttime = -1;

        /// <summary>
        /// The frame now shown, 0 to the frame count less one.
        /// </summary>
        public int getframe { get { return frame; } }

        public AnimatedTexture2D(Texture2D texture, int frames, float framedelay)
        {
            strip = texture;
            framecount = frames;
            delay = framedelay;
        }

        /// <summary>
        /// Shows the given frame and starts its delay again.
        /// </summary>
        public void SetFrame(int newframe)
        {
            frame = newframe % framecount;
            elapsed = 0;
        }

        /// <summary>
        /// Sets the time each frame is shown, in ms. A delay of 0 or less moves on every frame.
        /// </summary>
        public void ChangeDelay(float newdelay)
        {
            delay = newdelay;
        }

        private void UpdateFrame(GameTime time)
        {
            double now = time.TotalGameTime.TotalMilliseconds;
            if (lasttime < 0 || now < lasttime)
            {
                lasttime = now;
            }
            if (animate)
            {
                elapsed += (float)(now - lasttime);
                // At most one frame a step, and only on the first draw of a new game time, so a
                // long pause between draws does not skip frames.
                if (now != lasttime && elapsed >= delay)
                {
                    frame = (frame + 1) % framecount;
                    elapsed = 0;
                }
            }
            lasttime = now;
        }

        private Rectangle Source
        {
            get
            {
                int width = strip.Width / framecount;
                return new Rectangle(frame * width, 0, width, strip.Height);
            }
        }

        /// <summary>
        /// Draws the frame with its top left corner at pos.
        /// </summary>
        public void Draw(GameTime time, SpriteBatch batch, Vector2 pos, Color color)
        {
            UpdateFrame(time);
            batch.Draw(strip, pos, Source, color);
        }

        /// <summary>
        /// Draws the frame centred on pos, scaled and turned about its centre.
        /// </summary>
        public void Draw(GameTime time, SpriteBatch batch, Vector2 pos, Color color, float scale, float rotation, SpriteEffects effects)
        {
            UpdateFrame(time);
            Rectangle source = Source;
            batch.Draw(strip, pos, source, color, rotation, new Vector2(source.Width / 2, source.Height / 2), scale, effects, 0f);
        }

        /// <summary>
        /// Draws the frame at pos, scaled and turned about origin (in frame pixels).
        /// </summary>
        public void Draw(GameTime time, SpriteBatch batch, Vector2 pos, Color color, float scale, Vector2 origin, float rotation, SpriteEffects effects)
        {
            UpdateFrame(time);
            batch.Draw(strip, pos, Source, color, rotation, origin, scale, effects, 0f);
        }
    }
}
