// Working replacement for Farseer Physics 2.x: the body, geom and joint factories. Each creates
// the object centred on its body and adds it to the simulator. Written from the game's calls.
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        public static readonly BodyFactory Instance = new BodyFactory();

        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
        {
            return Add(physicsSimulator, mass, mass * (width * width + height * height) / 12);
        }

        public Body CreateCircleBody(PhysicsSimulator physicsSimulator, float radius, float mass)
        {
            return Add(physicsSimulator, mass, mass * radius * radius / 2);
        }

        public Body CreatePolygonBody(PhysicsSimulator physicsSimulator, Vertices vertices, float mass)
        {
            return Add(physicsSimulator, mass, vertices.GetMomentOfInertia(mass));
        }

        private static Body Add(PhysicsSimulator physicsSimulator, float mass, float momentOfInertia)
        {
            Body body = new Body();
            body.Mass = mass;
            body.MomentOfInertia = momentOfInertia;
            physicsSimulator.Add(body);
            return body;
        }
    }

    public class GeomFactory
    {
        public static readonly GeomFactory Instance = new GeomFactory();

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height, float collisionGridCellSize)
        {
            Vertices box = new Vertices(new[]
            {
                new Vector2(-width / 2, -height / 2), new Vector2(width / 2, -height / 2),
                new Vector2(width / 2, height / 2), new Vector2(-width / 2, height / 2)
            });
            // The collisionGridCellSize argument is ignored here and 0 is passed instead, whereas
            // Farseer 2.x uses it to size the geom's collision grid.
            return Add(physicsSimulator, new Geom(body, box, 0));
        }

        public Geom CreateCircleGeom(PhysicsSimulator physicsSimulator, Body body, float radius, int numberOfEdges)
        {
            Vertices outline = new Vertices();
            for (int i = 0; i < numberOfEdges; i++)
            {
                float angle = MathHelper.TwoPi * i / numberOfEdges;
                outline.Add(new Vector2((float)System.Math.Cos(angle), (float)System.Math.Sin(angle)) * radius);
            }
            return Add(physicsSimulator, new Geom(body, outline, radius));
        }

        /// <summary>The vertices are copied and moved so that their centroid is the body's centre.</summary>
        public Geom CreatePolygonGeom(PhysicsSimulator physicsSimulator, Body body, Vertices vertices, float collisionGridCellSize)
        {
            Vector2 centroid = vertices.GetCentroid();
            Vertices local = new Vertices();
            foreach (Vector2 v in vertices)
            {
                local.Add(v - centroid);
            }
            // As in the rectangle geom, collisionGridCellSize is ignored here, unlike Farseer 2.x,
            // which passes it on to the geom's collision grid.
            return Add(physicsSimulator, new Geom(body, local, 0));
        }

        private static Geom Add(PhysicsSimulator physicsSimulator, Geom geom)
        {
            physicsSimulator.Add(geom);
            return geom;
        }
    }

    public class JointFactory
    {
        public static readonly JointFactory Instance = new JointFactory();

        /// <summary>Pins the body at a world point; it can still turn about it.</summary>
        public FixedRevoluteJoint CreateFixedRevoluteJoint(PhysicsSimulator physicsSimulator, Body body, Vector2 anchor)
        {
            FixedRevoluteJoint joint = new FixedRevoluteJoint(body, anchor);
            physicsSimulator.Add(joint);
            return joint;
        }
    }
}
