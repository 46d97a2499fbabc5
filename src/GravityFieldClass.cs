/*
 * Holds one gravity field's data: a rectangle region, a gravity vector and an on flag set by the
 * constructor, with Strength left at zero and CirPos giving the rectangle's top-left corner.
 */
using Microsoft.Xna.Framework;
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class GravityFieldClass
    {
        public float Strength;
        public Rectangle rect;
        public Vector2 gravity;
        public bool on;
        public bool Selected;
        public Vector2 CirPos
        {
            get { return new Vector2(rect.X, rect.Y); }

        }
        public bool RectField = true;
        public bool RotateCam = true;
        public GravityFieldClass(Rectangle inrec, Vector2 ingrav, bool inon)
        {
            rect = inrec;
            gravity = ingrav;
            on = inon;
        }
    }
}
