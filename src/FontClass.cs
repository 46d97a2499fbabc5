/*
 * Loads three sizes of one sprite font through the content manager when it is constructed, and
 * exposes them as public fields for drawing text.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class FontClass
    {
        public SpriteFont DebugFont;
        public SpriteFont DebugFontLarge;
        public SpriteFont DebugFontExtraLarge;
        public FontClass(ContentManager Content)
        {
            DebugFont = Content.Load<SpriteFont>("fonts\\kootenay");
            DebugFontLarge = Content.Load<SpriteFont>("fonts\\kootenaylarge");
            DebugFontExtraLarge = Content.Load<SpriteFont>("fonts\\kootenayextralarge");
        }


    }
}
