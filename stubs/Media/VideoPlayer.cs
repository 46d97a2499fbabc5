// Stand-in for XNA's VideoPlayer: "plays" a Video for its Duration of wall-clock time (or until
// Stop), and its frame is blank (black).
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Media
{
    public class VideoPlayer
    {
        readonly Stopwatch clock = new Stopwatch();
        Video video;
        bool playing;
        Texture2D frame;

        public MediaState State
        {
            get
            {
                if (playing && clock.Elapsed >= video.Duration)
                    playing = false;
                return playing ? MediaState.Playing : MediaState.Stopped;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            playing = true;
            clock.Restart();
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>
        /// A blank frame, made with the GraphicsDevice of the game that created the
        /// GamerServicesComponent.
        /// </summary>
        public Texture2D GetTexture()
        {
            if (frame == null)
            {
                frame = new Texture2D(GamerServicesComponent.CurrentGame.GraphicsDevice, 1, 1);
                frame.SetData(new[] { Color.Black });
            }
            return frame;
        }
    }
}
