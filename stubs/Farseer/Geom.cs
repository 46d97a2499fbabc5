// Working replacement for Farseer Physics 2.x: collision geometry (Geom), contacts, collision
// categories and the collision event. Written from the game's calls.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>Called in each step in which the two geoms touch, before the response; false drops the contact.</summary>
    public delegate bool CollisionEventHandler(Geom geom1, Geom geom2, ContactList contactList);

    [Flags]
    public enum CollisionCategory
    {
        None = 0,
        Cat1 = 1, Cat2 = 1 << 1, Cat3 = 1 << 2, Cat4 = 1 << 3, Cat5 = 1 << 4, Cat6 = 1 << 5,
        Cat7 = 1 << 6, Cat8 = 1 << 7, Cat9 = 1 << 8, Cat10 = 1 << 9, Cat11 = 1 << 10,
        Cat12 = 1 << 11, Cat13 = 1 << 12, Cat14 = 1 << 13, Cat15 = 1 << 14, Cat16 = 1 << 15,
        Cat17 = 1 << 16, Cat18 = 1 << 17, Cat19 = 1 << 18, Cat20 = 1 << 19, Cat21 = 1 << 20,
        Cat22 = 1 << 21, Cat23 = 1 << 22, Cat24 = 1 << 23, Cat25 = 1 << 24, Cat26 = 1 << 25,
        Cat27 = 1 << 26, Cat28 = 1 << 27, Cat29 = 1 << 28, Cat30 = 1 << 29, Cat31 = 1 << 30,
        All = int.MaxValue
    }

    /// <summary>One touching point. Normal points from the older geom of the pair to the newer;
    /// Separation is negative when they overlap (minus the depth).</summary>
    public class Contact
    {
        public Vector2 Position;
        public Vector2 Normal;
        public float Separation;

        internal Vector2 RA, RB;
        internal float NormalMass, TangentMass, Bounce, Pn, Pt, Pb;
    }

    public class ContactList : List<Contact>
    {
    }

    public class Geom
    {
        private static int nextId;

        internal readonly int Id;
        internal readonly float Radius;
        internal readonly Vector2[] Hull;
        internal bool InSimulation;
        // World-space shape, refreshed by the simulator at each step.
        internal Vector2[] WorldHull;
        internal Vector2[] WorldNormals;
        internal Vector2 Min, Max;

        public Body Body;
        public string Tag;
        public float FrictionCoefficient = 0.2f;
        public float RestitutionCoefficient;
        public bool IgnoreFriction;
        public CollisionCategory CollisionCategories = CollisionCategory.Cat1;
        public CollisionCategory CollidesWith = CollisionCategory.All;
        public CollisionEventHandler OnCollision;

        private readonly Vertices localVertices;

        /// <summary>A radius above 0 makes a circle; the vertices then only outline it.</summary>
        internal Geom(Body body, Vertices vertices, float radius)
        {
            Id = ++nextId;
            Body = body;
            localVertices = vertices;
            Radius = radius;
            Hull = radius > 0 ? new Vector2[0] : Vertices.ConvexHull(vertices);
        }

        /// <summary>The outline around the body's centre, in body space.</summary>
        public Vertices LocalVertices
        {
            get { return localVertices; }
        }

        /// <summary>The outline placed where the body is now (a new list each time).</summary>
        public Vertices WorldVertices
        {
            get
            {
                Vertices world = new Vertices();
                foreach (Vector2 v in localVertices)
                {
                    world.Add(Body.ToWorld(v));
                }
                return world;
            }
        }

        /// <summary>Whether the world point lies inside the geom.</summary>
        public bool Collide(Vector2 point)
        {
            if (Radius > 0)
            {
                return Vector2.DistanceSquared(point, Body.Position) <= Radius * Radius;
            }
            return WorldVertices.ContainsPoint(point);
        }

        public static bool operator >(Geom geom1, Geom geom2)
        {
            return geom1.Id > geom2.Id;
        }

        public static bool operator <(Geom geom1, Geom geom2)
        {
            return geom1.Id < geom2.Id;
        }

        internal void UpdateWorldShape()
        {
            if (Radius > 0)
            {
                Min = Body.Position - new Vector2(Radius);
                Max = Body.Position + new Vector2(Radius);
                return;
            }
            int n = Hull.Length;
            if (WorldHull == null)
            {
                WorldHull = new Vector2[n];
                WorldNormals = new Vector2[n];
            }
            Min = new Vector2(float.MaxValue);
            Max = new Vector2(float.MinValue);
            for (int i = 0; i < n; i++)
            {
                WorldHull[i] = Body.ToWorld(Hull[i]);
                Min = Vector2.Min(Min, WorldHull[i]);
                Max = Vector2.Max(Max, WorldHull[i]);
            }
            // The hull is counter-clockwise in a y-up sense, so (dy, -dx) points outward.
            for (int i = 0; i < n; i++)
            {
                Vector2 e = WorldHull[(i + 1) % n] - WorldHull[i];
                Vector2 normal = new Vector2(e.Y, -e.X);
                WorldNormals[i] = normal == Vector2.Zero ? Vector2.UnitY : Vector2.Normalize(normal);
            }
        }
    }

    /// <summary>Narrow phase: contacts between two geoms (convex hulls and circles).</summary>
    internal static class Collider
    {
        // How far apart two faces may lie and still count as flush.
        private const float FlushTolerance = 0.5f;

        /// <summary>Fills list with the contacts of a and b, normals pointing from a to b. A face
        /// that one of the fixed geoms lies flush against makes no contact.</summary>
        internal static void Collide(Geom a, Geom b, ContactList list, List<Geom> fixedGeoms)
        {
            if (a.Radius > 0 && b.Radius > 0)
            {
                Vector2 d = b.Body.Position - a.Body.Position;
                float dist = d.Length();
                if (dist > a.Radius + b.Radius)
                {
                    return;
                }
                Vector2 n = dist > 1e-6f ? d / dist : Vector2.UnitY;
                float sep = dist - a.Radius - b.Radius;
                Add(list, a.Body.Position + n * (a.Radius + sep / 2), n, sep);
            }
            else if (a.Radius > 0)
            {
                CirclePolygon(a, b, list, -1f);
            }
            else if (b.Radius > 0)
            {
                CirclePolygon(b, a, list, 1f);
            }
            else
            {
                PolygonPolygon(a, b, list, fixedGeoms);
            }
        }

        private static void Add(ContactList list, Vector2 position, Vector2 normal, float separation)
        {
            list.Add(new Contact { Position = position, Normal = normal, Separation = separation });
        }

        /// <summary>Normal from polygon to circle, times sign.</summary>
        private static void CirclePolygon(Geom circle, Geom poly, ContactList list, float sign)
        {
            Vector2 c = circle.Body.Position;
            float r = circle.Radius;
            Vector2[] v = poly.WorldHull;
            Vector2[] nrm = poly.WorldNormals;
            int face = 0;
            float best = float.MinValue;
            for (int i = 0; i < v.Length; i++)
            {
                float s = Vector2.Dot(nrm[i], c - v[i]);
                if (s > r)
                {
                    return;
                }
                if (s > best)
                {
                    best = s;
                    face = i;
                }
            }
            Vector2 v1 = v[face], v2 = v[(face + 1) % v.Length];
            Vector2 normal = nrm[face];
            float separation = best - r;
            if (best > 0)
            {
                Vector2 corner = Vector2.Zero;
                bool atCorner = false;
                if (Vector2.Dot(c - v1, v2 - v1) < 0)
                {
                    corner = v1;
                    atCorner = true;
                }
                else if (Vector2.Dot(c - v2, v1 - v2) < 0)
                {
                    corner = v2;
                    atCorner = true;
                }
                if (atCorner)
                {
                    float dist = Vector2.Distance(c, corner);
                    if (dist > r || dist < 1e-6f)
                    {
                        return;
                    }
                    normal = (c - corner) / dist;
                    separation = dist - r;
                }
            }
            Add(list, c - normal * (r + separation / 2), normal * sign, separation);
        }

        /// <summary>Separating axis test with clipping, as two-point manifolds keep boxes steady.</summary>
        private static void PolygonPolygon(Geom a, Geom b, ContactList list, List<Geom> fixedGeoms)
        {
            int faceA, faceB;
            float sepA = MaxSeparation(a, b, out faceA);
            if (sepA > 0)
            {
                return;
            }
            float sepB = MaxSeparation(b, a, out faceB);
            if (sepB > 0)
            {
                return;
            }
            Geom reference = a, incident = b;
            int face = faceA;
            float sign = 1f;
            if (sepB > sepA + 0.1f)
            {
                reference = b;
                incident = a;
                face = faceB;
                sign = -1f;
            }
            Vector2[] rv = reference.WorldHull;
            Vector2 n = reference.WorldNormals[face];
            Vector2 v1 = rv[face], v2 = rv[(face + 1) % rv.Length];

            // The incident edge is the one whose normal is most against the reference normal.
            Vector2[] iv = incident.WorldHull;
            int inc = 0;
            float most = float.MaxValue;
            for (int i = 0; i < iv.Length; i++)
            {
                float d = Vector2.Dot(incident.WorldNormals[i], n);
                if (d < most)
                {
                    most = d;
                    inc = i;
                }
            }
            Vector2 p1 = iv[inc], p2 = iv[(inc + 1) % iv.Length];

            // Clip the incident edge to the sides of the reference edge.
            Vector2 t = v2 - v1;
            float length = t.Length();
            if (length < 1e-6f)
            {
                return;
            }
            t /= length;
            if (!Clip(ref p1, ref p2, -t, -Vector2.Dot(t, v1)) || !Clip(ref p1, ref p2, t, Vector2.Dot(t, v2)))
            {
                return;
            }
            // Where two platforms meet with their tops flush, the side face of one lies against
            // the other: a corner that has sunk into the top there has not hit that side.
            Vector2 at = (p1 + p2) / 2;
            if (Joint(reference, face, incident, at, fixedGeoms) || Joint(incident, inc, reference, at, fixedGeoms))
            {
                return;
            }
            float s1 = Vector2.Dot(n, p1 - v1), s2 = Vector2.Dot(n, p2 - v1);
            if (s1 <= 0)
            {
                Add(list, p1 - n * (s1 / 2), n * sign, s1);
            }
            if (s2 <= 0)
            {
                Add(list, p2 - n * (s2 / 2), n * sign, s2);
            }
        }

        /// <summary>Keeps the part of segment p1-p2 where dot(normal, p) is at most offset.</summary>
        private static bool Clip(ref Vector2 p1, ref Vector2 p2, Vector2 normal, float offset)
        {
            float d1 = Vector2.Dot(normal, p1) - offset, d2 = Vector2.Dot(normal, p2) - offset;
            if (d1 > 0 && d2 > 0)
            {
                return false;
            }
            if (d1 > 0)
            {
                p1 = p1 + (p2 - p1) * (d1 / (d1 - d2));
            }
            else if (d2 > 0)
            {
                p2 = p2 + (p1 - p2) * (d2 / (d2 - d1));
            }
            return true;
        }

        /// <summary>Whether a fixed geom other than the pair lies back to back with g's face at the
        /// point: whatever touches the face there touches that geom too, and is held by it.</summary>
        private static bool Joint(Geom g, int face, Geom other, Vector2 at, List<Geom> fixedGeoms)
        {
            Vector2 n = g.WorldNormals[face], v = g.WorldHull[face];
            foreach (Geom r in fixedGeoms)
            {
                if (r == g || r == other || r.Radius > 0
                    || at.X < r.Min.X - 1 || at.X > r.Max.X + 1 || at.Y < r.Min.Y - 1 || at.Y > r.Max.Y + 1)
                {
                    continue;
                }
                for (int j = 0; j < r.WorldHull.Length; j++)
                {
                    Vector2 w1 = r.WorldHull[j], w2 = r.WorldHull[(j + 1) % r.WorldHull.Length];
                    if (Vector2.Dot(r.WorldNormals[j], n) < -0.99f && System.Math.Abs(Vector2.Dot(w1 - v, n)) < FlushTolerance
                        && Vector2.Dot(at - w1, w2 - w1) > 0 && Vector2.Dot(at - w2, w1 - w2) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static float MaxSeparation(Geom a, Geom b, out int face)
        {
            face = 0;
            float best = float.MinValue;
            Vector2[] va = a.WorldHull, vb = b.WorldHull;
            for (int i = 0; i < va.Length; i++)
            {
                Vector2 n = a.WorldNormals[i];
                float min = float.MaxValue;
                for (int j = 0; j < vb.Length; j++)
                {
                    min = System.Math.Min(min, Vector2.Dot(n, vb[j] - va[i]));
                }
                if (min > best)
                {
                    best = min;
                    face = i;
                }
            }
            return best;
        }
    }
}
