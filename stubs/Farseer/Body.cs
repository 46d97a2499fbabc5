// Working replacement for Farseer Physics 2.x: the rigid body (position, rotation, velocities,
// mass, forces). Written from the game's calls; units are pixels, y points down.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        /// <summary>A public field, so callers can set .X and .Y on their own.</summary>
        public Vector2 LinearVelocity;
        public float AngularVelocity;
        public float LinearDragCoefficient = 0.001f;
        public float RotationalDragCoefficient = 0.001f;
        public bool IsStatic;
        public bool Enabled = true;
        public bool IgnoreGravity;
        public bool IsAutoIdle;
        public string Tag;
        public float Mass;
        public float MomentOfInertia;
        public Vector2 Position;

        internal Vector2 Force;
        internal float Torque;
        internal Vector2 Impulse;
        internal bool InSimulation;
        // Pseudo velocities of the position correction; they move the body but are not kept.
        internal Vector2 BiasVelocity;
        internal float BiasAngularVelocity;

        private float rotation;

        /// <summary>Radians, always kept within [0, 2π).</summary>
        public float Rotation
        {
            get { return rotation; }
            set
            {
                double r = value % MathHelper.TwoPi;
                if (r < 0)
                {
                    r += MathHelper.TwoPi;
                }
                rotation = (float)r;
                if (rotation >= MathHelper.TwoPi)
                {
                    rotation = 0f;
                }
            }
        }

        internal bool Moves
        {
            get { return Enabled && !IsStatic && InSimulation; }
        }

        internal float InverseMass
        {
            get { return Moves && Mass > 0 && !float.IsInfinity(Mass) ? 1f / Mass : 0f; }
        }

        internal float InverseInertia
        {
            get { return Moves && MomentOfInertia > 0 && !float.IsInfinity(MomentOfInertia) ? 1f / MomentOfInertia : 0f; }
        }

        /// <summary>Turns a point in body space into world space.</summary>
        internal Vector2 ToWorld(Vector2 local)
        {
            float c = (float)System.Math.Cos(rotation), s = (float)System.Math.Sin(rotation);
            return Position + new Vector2(local.X * c - local.Y * s, local.X * s + local.Y * c);
        }

        public void ResetDynamics()
        {
            LinearVelocity = Vector2.Zero;
            AngularVelocity = 0f;
            ClearForce();
            ClearImpulse();
        }

        public void ApplyForce(Vector2 force)
        {
            Force += force;
        }

        public void ApplyForceAtLocalPoint(Vector2 force, Vector2 point)
        {
            ApplyForceAtWorldPoint(force, ToWorld(point));
        }

        public void ApplyForceAtWorldPoint(Vector2 force, Vector2 point)
        {
            Vector2 r = point - Position;
            Force += force;
            Torque += r.X * force.Y - r.Y * force.X;
        }

        /// <summary>Kept until the next step, which adds it to the velocity.</summary>
        public void ApplyImpulse(Vector2 impulse)
        {
            Impulse += impulse;
        }

        public void ApplyTorque(float torque)
        {
            Torque += torque;
        }

        public void ClearForce()
        {
            Force = Vector2.Zero;
            Torque = 0f;
        }

        public void ClearImpulse()
        {
            Impulse = Vector2.Zero;
        }
    }
}
