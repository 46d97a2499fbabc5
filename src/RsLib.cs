/*
 * Static helpers for time and bool text, a frame-rate counter, and full-screen fade and flash
 * overlays drawn by stretching FadeTexture over a 1280 by 800 rectangle. All state is static, so
 * the whole program has one fade, one flash and one FPS counter. FadeTexture must be assigned
 * before DrawFade or DrawFlash runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class RsLib
    {
        static int frames = 0;
        private static float elapsedMs = 0;
        private static string Fps = "";
        public static float FpsIntervel = 1000f;

        public static string Timespan_To_String(TimeSpan time)
        {
            // Fields are not zero-padded and hours are dropped: 1 h 2 min 5.030 s gives "2:5:30".
            return (time.Minutes).ToString() + ":" + (time.Seconds).ToString() + ":" + (time.Milliseconds).ToString();
        }        

        public static string Timespan_To_String(ref TimeSpan time)
        {
            return (time.Minutes).ToString() + ":" + (time.Seconds).ToString() + ":" + (time.Milliseconds).ToString();
        }

        public static string Bool_To_YesNo(bool input)
        {
            if (input)
                return "Yes";
            return "No";
        }

        public static string Bool_To_YesNo(ref bool input)
        {
            if (input)
                return "Yes";
            return "No";
        }

        /// <summary>
        /// Call once per frame. Example with FpsIntervel 1000: if the running total passes 1000 ms
        /// on the 60th frame, the text becomes "Fps: 60". With FpsIntervel 500 and 30 frames it is
        /// also 60, as frames is scaled by 1000 / interval.
        /// </summary>
        public static string CalFps(ref GameTime Time)
        {
            frames++;
            elapsedMs += (float)Time.ElapsedGameTime.TotalMilliseconds;
            if (elapsedMs > FpsIntervel)
            {
                // Subtracting instead of zeroing carries the overshoot into the next interval.
                elapsedMs -= FpsIntervel;
                Fps = "Fps: " + (frames * (1000f / FpsIntervel)).ToString();
                frames = 0;
            }

            return Fps;
        }

        public static Texture2D FadeTexture;
        public static int FadeAlpha = 0;
        private static int Fade = 0;

        /// <summary>
        /// Fades in from FadeAlpha 1 and rises 4 per drawn frame. At 257 it is clamped to 255 and
        /// stops there. The screen then stays covered until ClearFade or FadeFromColor.
        /// </summary>
        public static void FadeToColor()
        {
            FadeAlpha = 1;
            Fade = 1;
        }

        public static Color ColorFade = Color.Black;

        public static void FadeToColor(Color col)
        {
            FadeAlpha = 1;
            Fade = 1;
            ColorFade = col;
        }

        public static void FadeFromColor()
        {
            // Counts down by 4: 254, 250, ..., 2, then -2 is clamped to 0, which ends the fade
            // because DrawFade only acts on 1 to 255.
            FadeAlpha = 254;
            Fade = -1;
        }

        public static void ClearFade()
        {
            FadeAlpha = 0;
        }

        public static void DrawFade(ref SpriteBatch sb, ref Rectangle view)
        {
            if (FadeAlpha > 0 && FadeAlpha <= 255)
            {
                sb.Draw(FadeTexture, new Rectangle(0, 0, 1280, 800), new Color(ColorFade, (byte)FadeAlpha));

                // The step is applied after drawing, so the frame that reaches 255 or 0 was drawn
                // with the previous alpha.
                FadeAlpha += Fade * 4;


                if (FadeAlpha <= 0)
                {
                    Fade = 0;
                    FadeAlpha = 0;
                }

                if (FadeAlpha >= 255)
                {
                    FadeAlpha = 255;
                    Fade = 0;
                }
            }
        }

        private static byte lenghtofflash = 0;
        private static Color flashcol;

        public static void TriggerFlash(byte length, Color col)
        {
            lenghtofflash = length;
            flashcol = col;
        }

        /// <summary>
        /// Draws the flash colour once per call, for as many calls as the length given to
        /// TriggerFlash.
        /// </summary>
        public static void DrawFlash(ref SpriteBatch sb, ref Rectangle view)
        {
            if (lenghtofflash > 0)
            {
                lenghtofflash--;
                sb.Draw(FadeTexture, new Rectangle(0, 0, 1280, 800), flashcol);
            }
        }

        public static void ClearFlash()
        {
            lenghtofflash = 0;
        }
    }
}
