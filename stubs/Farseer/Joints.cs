// Working replacement for Farseer Physics 2.x: the fixed revolute joint, which pins a body at a
// world point and leaves it free to turn. Written from the game's calls.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    public class FixedRevoluteJoint
    {
        public readonly Body Body;
        public readonly Vector2 Anchor;
        private readonly Vector2 localAnchor;

        internal FixedRevoluteJoint(Body body, Vector2 anchor)
        {
            Body = body;
            Anchor = anchor;
            Vector2 d = anchor - body.Position;
            float c = (float)System.Math.Cos(-body.Rotation), s = (float)System.Math.Sin(-body.Rotation);
            localAnchor = new Vector2(d.X * c - d.Y * s, d.X * s + d.Y * c);
        }

        /// <summary>Stops the anchor point's velocity (one impulse on the body).</summary>
        internal void SolveVelocity()
        {
            float im = Body.InverseMass, ii = Body.InverseInertia;
            if (im == 0 && ii == 0)
            {
                return;
            }
            Vector2 r = Body.ToWorld(localAnchor) - Body.Position;
            Vector2 v = Body.LinearVelocity + new Vector2(-Body.AngularVelocity * r.Y, Body.AngularVelocity * r.X);
            float k11 = im + ii * r.Y * r.Y, k12 = -ii * r.X * r.Y, k22 = im + ii * r.X * r.X;
            float det = k11 * k22 - k12 * k12;
            if (det == 0)
            {
                return;
            }
            Vector2 impulse = -new Vector2(k22 * v.X - k12 * v.Y, k11 * v.Y - k12 * v.X) / det;
            Body.LinearVelocity += impulse * im;
            Body.AngularVelocity += ii * (r.X * impulse.Y - r.Y * impulse.X);
        }

        /// <summary>Puts the anchor point back on the pin after the body has moved.</summary>
        internal void SolvePosition()
        {
            if (Body.Moves)
            {
                Body.Position += Anchor - Body.ToWorld(localAnchor);
            }
        }
    }
}
