/*
 * A physics circle that keeps rolling under constant torque and reverses when it gets stuck. The
 * constructor builds its body and geometry in the game's simulator, hooks the game's collision
 * handler and tags the body. Update, called per step, picks the spin direction from the horizontal
 * velocity and flips it after a run of slow updates.
 */
using System;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class RollingStoneClass
    {
        public bool Selected;
        public Body body;
        public Geom Col;

        private int timer;
        public Vector2 center;
        private Game1 parent;
        private Vector2 gravity;
        public Boolean direction = true;

        public RollingStoneClass(Game1 theparent, Vector2 thepos)
        {
            this.parent = theparent;
            this.CreateCircleObj(thepos);
            this.gravity= Vector2.Zero;
            this.Col.OnCollision += new CollisionEventHandler(this.parent.RollingStondColEvent);
            body.Tag = "rollingstone";
        }

        private void CreateCircleObj(Vector2 Pos)
        {
            Vector2 spriteSize = new Vector2(this.parent.TexturePack.RollingStonesTexture.Width,this.parent.TexturePack.RollingStonesTexture.Height);
            this.center = spriteSize / 2;
            // Radius is half the texture width; 20 is the body mass and 16 the number of edges
            // approximating the circle geometry.
            this.body = BodyFactory.Instance.CreateCircleBody(this.parent.physicsSimulator, (this.parent.TexturePack.RollingStonesTexture.Width/2), 20);
            this.Col = GeomFactory.Instance.CreateCircleGeom(this.parent.physicsSimulator, this.body, (this.parent.TexturePack.RollingStonesTexture.Width/2), 16);
            this.body.Position = Pos;
            this.body.IsStatic = false;
            this.Col.FrictionCoefficient = 1f;
            this.Col.RestitutionCoefficient = 0.2f;
        }

        public void Update()
        {

            // timer counts consecutive updates with speed under 2; any faster update resets it.
            if (this.body.LinearVelocity.Length() < 2)
            {
                timer += 1;
            }
            else
            {
                this.timer = 0;
            }
            // Only on a fast update does direction follow the velocity: X above 1 gives true,
            // below 1 false, and exactly 1 keeps the old value.
            if (this.timer == 0)
            {
                if (this.body.LinearVelocity.X > 1)
                {
                    this.direction = true;
                }
                else if (this.body.LinearVelocity.X < 1)
                {
                    this.direction = false;
                }
            }
            // After 11 slow updates in a row, such as when pressed against a wall, the spin
            // reverses and the count starts again.
            if (this.timer > 10)
            {
                this.direction = !this.direction;
                this.timer = 0;
            }

            if (this.direction)
            {
                body.ApplyTorque(100 * body.Mass);
            }
            else
            {
                body.ApplyTorque(-100 * body.Mass);
            }
        }
    }
}
