// Working replacement for the Mercury particle engine (ProjectMercury.Emitters), written from the game's calls:
// the rectangle, cone, line and circle emitters. Each places released particles on its shape about the trigger point.
using System;
using Microsoft.Xna.Framework;

namespace ProjectMercury.Emitters
{
    /// <summary>Releases particles over a rectangle centred on the trigger point (its outline only when Frame is set).</summary>
    public class RectEmitter : Emitter
    {
        public float Width;
        public float Height;
        public bool Frame;

        protected override void GenerateOffsetAndDirection(out Vector2 offset, out Vector2 direction)
        {
            offset = new Vector2(RandomBetween(-Width / 2f, Width / 2f), RandomBetween(-Height / 2f, Height / 2f));
            if (Frame)
            {
                // Push the point out to the nearer pair of edges, picked in proportion to their lengths.
                if (RandomBetween(0f, Width + Height) < Width)
                {
                    offset.Y = RandomBetween(0f, 1f) < 0.5f ? -Height / 2f : Height / 2f;
                }
                else
                {
                    offset.X = RandomBetween(0f, 1f) < 0.5f ? -Width / 2f : Width / 2f;
                }
            }
            direction = RandomDirection();
        }
    }

    /// <summary>Releases particles from the trigger point in Direction, spread over ConeAngle (radians).</summary>
    public class ConeEmitter : Emitter
    {
        public float Direction;
        public float ConeAngle;

        protected override void GenerateOffsetAndDirection(out Vector2 offset, out Vector2 direction)
        {
            offset = Vector2.Zero;
            float angle = Direction + RandomBetween(-ConeAngle / 2f, ConeAngle / 2f);
            direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }
    }

    /// <summary>Releases particles along a line of Length centred on the trigger point, turned by Rotation (radians).</summary>
    public class LineEmitter : Emitter
    {
        public float Length;
        public float Rotation;

        protected override void GenerateOffsetAndDirection(out Vector2 offset, out Vector2 direction)
        {
            float along = RandomBetween(-Length / 2f, Length / 2f);
            offset = new Vector2((float)Math.Cos(Rotation), (float)Math.Sin(Rotation)) * along;
            direction = RandomDirection();
        }
    }

    /// <summary>
    /// Releases particles in a circle of Radius about the trigger point (on its edge only when Ring is set),
    /// moving outward when Radiate is set.
    /// </summary>
    public class CircleEmitter : Emitter
    {
        public float Radius;
        public bool Ring;
        public bool Radiate;

        protected override void GenerateOffsetAndDirection(out Vector2 offset, out Vector2 direction)
        {
            Vector2 outward = RandomDirection();
            // The square root spreads points evenly over the disc.
            float distance = Ring ? Radius : Radius * (float)Math.Sqrt(RandomBetween(0f, 1f));
            offset = outward * distance;
            direction = Radiate ? outward : RandomDirection();
        }
    }
}
