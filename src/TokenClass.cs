/*
 * Holds one token's state: a position, a byte id, collected and selected flags, and a square area
 * derived from the position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class TokenClass
    {
        public bool Collected;
        /// <summary>
        /// Rebuilt from Pos on every read and centred on it: Pos (100, 50) gives x 80, y 30, 40
        /// wide and 40 high.
        /// </summary>
        public Rectangle Rec{get{ return new Rectangle((int)Pos.X-20,(int)Pos.Y-20,40,40); }}
        public byte id;
        public Vector2 Pos;
        private Game1 Parent;
        public bool Selected;
        public TokenClass(Game1 theparent, Vector2 pos)
        {
            Parent = theparent;
            Pos = pos;
        }
    }
}
