// Working replacement for Farseer Physics 2.x: Vertices, a polygon as a list of points, with the
// outline tracing of a texture's opaque pixels. Written from the game's calls.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Vertices : List<Vector2>
    {
        public Vertices()
        {
        }

        public Vertices(IEnumerable<Vector2> points)
            : base(points)
        {
        }

        /// <summary>The outline of the opaque pixels (alpha not 0) of a width x height image, in
        /// pixel units: each row's left edges down the left side, its right edges up the right side.</summary>
        public static Vertices CreatePolygon(uint[] data, int width, int height)
        {
            List<Vector2> left = new List<Vector2>();
            List<Vector2> right = new List<Vector2>();
            for (int y = 0; y < height; y++)
            {
                int first = -1, last = -1;
                for (int x = 0; x < width; x++)
                {
                    if ((data[y * width + x] >> 24) != 0)
                    {
                        if (first < 0)
                        {
                            first = x;
                        }
                        last = x;
                    }
                }
                if (first >= 0)
                {
                    left.Add(new Vector2(first, y));
                    left.Add(new Vector2(first, y + 1));
                    right.Add(new Vector2(last + 1, y));
                    right.Add(new Vector2(last + 1, y + 1));
                }
            }
            if (left.Count == 0)
            {
                // Nothing opaque: the whole image.
                return new Vertices(new[] { Vector2.Zero, new Vector2(width, 0), new Vector2(width, height), new Vector2(0, height) });
            }
            right.Reverse();
            left.AddRange(right);

            // Drop the stair steps: keep the points that stray more than a pixel from a straight line.
            int far = 0;
            for (int i = 1; i < left.Count; i++)
            {
                if (Vector2.DistanceSquared(left[i], left[0]) > Vector2.DistanceSquared(left[far], left[0]))
                {
                    far = i;
                }
            }
            left.Add(left[0]);
            Vertices result = new Vertices();
            Simplify(left, 0, far, result);
            Simplify(left, far, left.Count - 1, result);
            return result;
        }

        /// <summary>Adds the points of from..to-1 that the polyline needs (Douglas-Peucker).</summary>
        private static void Simplify(List<Vector2> points, int from, int to, Vertices result)
        {
            float worst = 0;
            int index = -1;
            Vector2 a = points[from], b = points[to];
            for (int i = from + 1; i < to; i++)
            {
                float d = DistanceToSegment(points[i], a, b);
                if (d > worst)
                {
                    worst = d;
                    index = i;
                }
            }
            if (worst > 1f)
            {
                Simplify(points, from, index, result);
                Simplify(points, index, to, result);
            }
            else if (result.Count == 0 || result[result.Count - 1] != a)
            {
                result.Add(a);
            }
        }

        private static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float t = ab.LengthSquared() > 0 ? MathHelper.Clamp(Vector2.Dot(p - a, ab) / ab.LengthSquared(), 0, 1) : 0;
            return Vector2.Distance(p, a + ab * t);
        }

        /// <summary>Splits every edge longer than maxEdgeLength into equal pieces.</summary>
        public void SubDivideEdges(float maxEdgeLength)
        {
            List<Vector2> result = new List<Vector2>();
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i], b = this[(i + 1) % Count];
                int pieces = (int)System.Math.Ceiling(Vector2.Distance(a, b) / maxEdgeLength);
                for (int k = 0; k < System.Math.Max(pieces, 1); k++)
                {
                    result.Add(Vector2.Lerp(a, b, (float)k / System.Math.Max(pieces, 1)));
                }
            }
            Clear();
            AddRange(result);
        }

        /// <summary>The centre of the polygon's area (the average point if it has none).</summary>
        public Vector2 GetCentroid()
        {
            float area = 0;
            Vector2 sum = Vector2.Zero;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i], b = this[(i + 1) % Count];
                float cross = a.X * b.Y - a.Y * b.X;
                area += cross;
                sum += (a + b) * cross;
            }
            if (System.Math.Abs(area) < 1e-4f)
            {
                Vector2 average = Vector2.Zero;
                foreach (Vector2 v in this)
                {
                    average += v;
                }
                return Count > 0 ? average / Count : Vector2.Zero;
            }
            return sum / (3 * area);
        }

        /// <summary>Moment of inertia of the polygon about its centroid for the given mass.</summary>
        internal float GetMomentOfInertia(float mass)
        {
            Vector2 c = GetCentroid();
            float numerator = 0, denominator = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i] - c, b = this[(i + 1) % Count] - c;
                float cross = System.Math.Abs(a.X * b.Y - a.Y * b.X);
                numerator += cross * (Vector2.Dot(a, a) + Vector2.Dot(a, b) + Vector2.Dot(b, b));
                denominator += cross;
            }
            return denominator > 0 ? mass * numerator / (6 * denominator) : mass;
        }

        /// <summary>Even-odd test: whether p lies inside the polygon.</summary>
        internal bool ContainsPoint(Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = Count - 1; i < Count; j = i++)
            {
                Vector2 a = this[i], b = this[j];
                if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>The convex hull, counter-clockwise in a y-up sense (monotone chain).</summary>
        internal static Vector2[] ConvexHull(List<Vector2> points)
        {
            List<Vector2> sorted = new List<Vector2>(points);
            sorted.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            int n = sorted.Count;
            if (n < 3)
            {
                return sorted.ToArray();
            }
            Vector2[] hull = new Vector2[2 * n];
            int k = 0;
            for (int i = 0; i < n; i++)
            {
                while (k >= 2 && Cross(hull[k - 2], hull[k - 1], sorted[i]) <= 0)
                {
                    k--;
                }
                hull[k++] = sorted[i];
            }
            for (int i = n - 2, lower = k + 1; i >= 0; i--)
            {
                while (k >= lower && Cross(hull[k - 2], hull[k - 1], sorted[i]) <= 0)
                {
                    k--;
                }
                hull[k++] = sorted[i];
            }
            Vector2[] result = new Vector2[k - 1];
            System.Array.Copy(hull, result, k - 1);
            return result;
        }

        private static float Cross(Vector2 o, Vector2 a, Vector2 b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }
    }
}
