// Working replacement for Farseer Physics 2.x: the simulator. Each Update integrates forces,
// gravity and drag (semi-implicit Euler, in at most 8 equal sub-steps, each 0.04 s or less unless
// the update is longer than 0.32 s), finds the contacts, raises the collision events and resolves
// the contacts with impulses (friction, restitution) and a separate position correction. Written
// from the game's calls; units are pixels, y down.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        private const float MaxStep = 0.04f;
        private const int MaxSteps = 8;
        private const int Iterations = 10;
        private const float AllowedPenetration = 0.05f;
        private const float Correction = 0.4f;
        private const float BounceThreshold = 1f;

        public Vector2 Gravity;
        public bool Enabled = true;
        public readonly List<Body> BodyList = new List<Body>();
        public readonly List<Geom> GeomList = new List<Geom>();
        public readonly List<FixedRevoluteJoint> JointList = new List<FixedRevoluteJoint>();

        // The game builds levels on its worker thread while the main thread steps the world.
        private readonly object sync = new object();
        // Pairs whose events were raised during this Update, and pairs an event dropped.
        private readonly HashSet<long> reported = new HashSet<long>();
        private readonly HashSet<long> dropped = new HashSet<long>();

        private struct Pair
        {
            public Body A, B;
            public ContactList Contacts;
            public float Friction;
        }

        private readonly List<Pair> pairs = new List<Pair>();
        // The geoms whose bodies do not move (static ones), gathered at each step.
        private readonly List<Geom> still = new List<Geom>();
        // The last step's contacts per pair: their impulses start the next step (warm starting).
        private Dictionary<long, ContactList> previous = new Dictionary<long, ContactList>();
        private Dictionary<long, ContactList> current = new Dictionary<long, ContactList>();
        private float stepTime;

        public PhysicsSimulator(Vector2 gravity)
        {
            Gravity = gravity;
        }

        public void Add(Body body)
        {
            lock (sync)
            {
                // The body joins BodyList at once, whereas Farseer 2.x queues added items and
                // takes them in only at the start of its next Update.
                body.InSimulation = true;
                BodyList.Add(body);
            }
        }

        public void Add(Geom geom)
        {
            lock (sync)
            {
                geom.InSimulation = true;
                GeomList.Add(geom);
            }
        }

        public void Add(FixedRevoluteJoint joint)
        {
            lock (sync)
            {
                JointList.Add(joint);
            }
        }

        /// <summary>Takes the body, and any joint on it, out of the simulation.</summary>
        public void Remove(Body body)
        {
            lock (sync)
            {
                body.InSimulation = false;
                BodyList.Remove(body);
                JointList.RemoveAll(j => j.Body == body);
            }
        }

        public void Remove(Geom geom)
        {
            lock (sync)
            {
                geom.InSimulation = false;
                GeomList.Remove(geom);
            }
        }

        public void Remove(FixedRevoluteJoint joint)
        {
            lock (sync)
            {
                JointList.Remove(joint);
            }
        }

        /// <summary>Advances the world by dt seconds of simulation time (dtReal is unused).</summary>
        public void Update(float dt, float dtReal)
        {
            lock (sync)
            {
                if (!Enabled || dt <= 0)
                {
                    return;
                }
                reported.Clear();
                dropped.Clear();
                Body[] bodies = BodyList.ToArray();
                foreach (Body b in bodies)
                {
                    b.LinearVelocity += b.Impulse * b.InverseMass;
                }
                // Farseer 2.x advances the world by one step of dt per Update, but this stub cuts
                // dt into sub-steps. For dt 0.1, Ceiling(2.5) gives 3 steps of about 0.033 s. For
                // dt 0.5, Ceiling(12.5) gives 13, which is capped at 8 steps of 0.0625 s each.
                int steps = System.Math.Min(MaxSteps, (int)System.Math.Ceiling(dt / MaxStep));
                for (int i = 0; i < steps; i++)
                {
                    Step(dt / steps, bodies);
                }
                foreach (Body b in bodies)
                {
                    b.ClearForce();
                    b.ClearImpulse();
                }
            }
        }

        private void Step(float h, Body[] bodies)
        {
            stepTime = h;
            foreach (Body b in bodies)
            {
                b.BiasVelocity = Vector2.Zero;
                b.BiasAngularVelocity = 0f;
                if (!b.Moves)
                {
                    continue;
                }
                Vector2 gravity = b.IgnoreGravity ? Vector2.Zero : Gravity;
                b.LinearVelocity += (gravity + (b.Force - b.LinearDragCoefficient * b.LinearVelocity) * b.InverseMass) * h;
                b.AngularVelocity += (b.Torque - b.RotationalDragCoefficient * b.AngularVelocity) * b.InverseInertia * h;
            }

            FindContacts();
            FixedRevoluteJoint[] joints = JointList.ToArray();

            for (int it = 0; it < Iterations; it++)
            {
                foreach (FixedRevoluteJoint joint in joints)
                {
                    joint.SolveVelocity();
                }
                foreach (Pair pair in pairs)
                {
                    foreach (Contact c in pair.Contacts)
                    {
                        SolveContact(pair, c);
                    }
                }
            }

            foreach (Body b in bodies)
            {
                if (b.Moves)
                {
                    b.Position += (b.LinearVelocity + b.BiasVelocity) * h;
                    b.Rotation += (b.AngularVelocity + b.BiasAngularVelocity) * h;
                }
            }
            foreach (FixedRevoluteJoint joint in joints)
            {
                joint.SolvePosition();
            }
        }

        private static bool Active(Geom g)
        {
            return g.InSimulation && g.Body.InSimulation && g.Body.Enabled;
        }

        private void FindContacts()
        {
            pairs.Clear();
            List<Geom> moving = new List<Geom>();
            still.Clear();
            foreach (Geom g in GeomList.ToArray())
            {
                if (Active(g))
                {
                    g.UpdateWorldShape();
                    (g.Body.Moves ? moving : still).Add(g);
                }
            }
            for (int i = 0; i < moving.Count; i++)
            {
                for (int j = i + 1; j < moving.Count; j++)
                {
                    TryPair(moving[i], moving[j]);
                }
                foreach (Geom g in still)
                {
                    TryPair(moving[i], g);
                }
            }
            Dictionary<long, ContactList> swap = previous;
            previous = current;
            current = swap;
            current.Clear();
        }

        private void TryPair(Geom a, Geom b)
        {
            if (a > b)
            {
                Geom swap = a;
                a = b;
                b = swap;
            }
            if (a.Body == b.Body
                || ((a.CollidesWith & b.CollisionCategories) == 0 && (b.CollidesWith & a.CollisionCategories) == 0)
                || a.Max.X < b.Min.X || b.Max.X < a.Min.X || a.Max.Y < b.Min.Y || b.Max.Y < a.Min.Y)
            {
                return;
            }
            long key = ((long)a.Id << 32) | (uint)b.Id;
            if (dropped.Contains(key))
            {
                return;
            }
            ContactList list = new ContactList();
            Collider.Collide(a, b, list, still);
            if (list.Count == 0)
            {
                return;
            }
            if (reported.Add(key))
            {
                // Each side's handler gets itself first; both see the same list.
                bool keep = true;
                if (a.OnCollision != null)
                {
                    keep &= a.OnCollision(a, b, list);
                }
                if (b.OnCollision != null)
                {
                    keep &= b.OnCollision(b, a, list);
                }
                if (!keep || list.Count == 0)
                {
                    dropped.Add(key);
                    return;
                }
            }

            Body A = a.Body, B = b.Body;
            float imA = A.InverseMass, imB = B.InverseMass, iiA = A.InverseInertia, iiB = B.InverseInertia;
            float restitution = System.Math.Max(a.RestitutionCoefficient, b.RestitutionCoefficient);
            foreach (Contact c in list)
            {
                Vector2 n = c.Normal, t = new Vector2(-n.Y, n.X);
                c.RA = c.Position - A.Position;
                c.RB = c.Position - B.Position;
                float rnA = Cross(c.RA, n), rnB = Cross(c.RB, n), rtA = Cross(c.RA, t), rtB = Cross(c.RB, t);
                float kn = imA + imB + iiA * rnA * rnA + iiB * rnB * rnB;
                float kt = imA + imB + iiA * rtA * rtA + iiB * rtB * rtB;
                c.NormalMass = kn > 0 ? 1f / kn : 0f;
                c.TangentMass = kt > 0 ? 1f / kt : 0f;
                float vn = Vector2.Dot(RelativeVelocity(A, B, c.RA, c.RB), n);
                c.Bounce = vn < -BounceThreshold ? -restitution * vn : 0f;
                c.Pn = c.Pt = c.Pb = 0f;
                ContactList old;
                if (previous.TryGetValue(key, out old))
                {
                    foreach (Contact o in old)
                    {
                        if (Vector2.DistanceSquared(o.Position, c.Position) < 4f)
                        {
                            c.Pn = o.Pn;
                            c.Pt = o.Pt;
                            ApplyImpulse(A, B, c, n * c.Pn + t * c.Pt);
                            break;
                        }
                    }
                }
            }
            current[key] = list;
            float friction = a.IgnoreFriction || b.IgnoreFriction ? 0f
                : (float)System.Math.Sqrt(System.Math.Max(0f, a.FrictionCoefficient * b.FrictionCoefficient));
            pairs.Add(new Pair { A = A, B = B, Contacts = list, Friction = friction });
        }

        private void SolveContact(Pair pair, Contact c)
        {
            Body A = pair.A, B = pair.B;
            Vector2 n = c.Normal, t = new Vector2(-n.Y, n.X);

            float vn = Vector2.Dot(RelativeVelocity(A, B, c.RA, c.RB), n);
            float pn = System.Math.Max(c.Pn + c.NormalMass * (c.Bounce - vn), 0f);
            ApplyImpulse(A, B, c, n * (pn - c.Pn));
            c.Pn = pn;

            float vt = Vector2.Dot(RelativeVelocity(A, B, c.RA, c.RB), t);
            float limit = pair.Friction * c.Pn;
            float pt = MathHelper.Clamp(c.Pt - c.TangentMass * vt, -limit, limit);
            ApplyImpulse(A, B, c, t * (pt - c.Pt));
            c.Pt = pt;

            // Position correction through pseudo velocities that are not kept after the step.
            Vector2 dv = B.BiasVelocity + Perp(B.BiasAngularVelocity, c.RB) - A.BiasVelocity - Perp(A.BiasAngularVelocity, c.RA);
            float target = Correction * System.Math.Max(0f, -c.Separation - AllowedPenetration) / stepTime;
            float pb = System.Math.Max(c.Pb + c.NormalMass * (target - Vector2.Dot(dv, n)), 0f);
            Vector2 p = n * (pb - c.Pb);
            c.Pb = pb;
            A.BiasVelocity -= p * A.InverseMass;
            A.BiasAngularVelocity -= A.InverseInertia * Cross(c.RA, p);
            B.BiasVelocity += p * B.InverseMass;
            B.BiasAngularVelocity += B.InverseInertia * Cross(c.RB, p);
        }

        private static void ApplyImpulse(Body A, Body B, Contact c, Vector2 p)
        {
            A.LinearVelocity -= p * A.InverseMass;
            A.AngularVelocity -= A.InverseInertia * Cross(c.RA, p);
            B.LinearVelocity += p * B.InverseMass;
            B.AngularVelocity += B.InverseInertia * Cross(c.RB, p);
        }

        private static Vector2 RelativeVelocity(Body A, Body B, Vector2 rA, Vector2 rB)
        {
            return B.LinearVelocity + Perp(B.AngularVelocity, rB) - A.LinearVelocity - Perp(A.AngularVelocity, rA);
        }

        private static Vector2 Perp(float w, Vector2 r)
        {
            return new Vector2(-w * r.Y, w * r.X);
        }

        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }
    }
}
