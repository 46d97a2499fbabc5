/*
 * Builds one bullet as a circular Farseer body and geometry in the parent's physics simulator,
 * with radius half the sprite width, mass 1 and 16 edges on the circle. The bullet starts at Pos
 * moving at Vel, ignores gravity and bounces with full restitution, and its geometry is tagged
 * "bullet" in category Cat2.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class BulletClass
    {
        private Game1 parent;
        public Body body;
        public Geom Col;
        public bool Alive = true;
        public float Lifetime;
        
        public Vector2 center;
        private Vector2 size;

        public BulletClass(Game1 theparent, Vector2 Pos, Vector2 Vel, Texture2D sprite)
        {
            parent = theparent;
            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2;                      

            body = BodyFactory.Instance.CreateCircleBody(parent.physicsSimulator, sprite.Width/2, 1);
            Col = GeomFactory.Instance.CreateCircleGeom(parent.physicsSimulator, body, sprite.Width / 2, 16);
            body.Position = Pos;
            body.Enabled = true;
            body.IsStatic = false;
            Col.FrictionCoefficient = 0.2f;
            body.RotationalDragCoefficient = 0.1f;
            Col.CollisionCategories = CollisionCategory.Cat2;            
            // Taking Cat3 out of All leaves a mask of the other categories, so bullets pass
            // through Cat3 geometry.
            Col.CollidesWith = (CollisionCategory)((int)CollisionCategory.All - (int)CollisionCategory.Cat3);
            body.LinearVelocity = Vel;
            Col.Tag = "bullet";            
            Col.RestitutionCoefficient = 1f;
            body.IgnoreGravity = true;
        }
    }
}
