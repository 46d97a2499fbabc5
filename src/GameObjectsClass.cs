using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// A physics-backed world object whose body and geom are built from its sprite in one of three
    /// shapes.
    /// </summary>
    public class GameObjectsClass
    {
        /// <summary>
        /// The object type: vector | rectangle | circle
        /// </summary>
        public string type;
        /// <summary>
        /// Contains the size of the object
        /// </summary>
        public Vector2 size;
        /// <summary>
        /// Contains the center rotation
        /// </summary>
        public Vector2 center;

        /// <summary>
        /// Contains the object that the physics system uses to reture about the game object
        /// </summary>
        public Body body;

        /// <summary>
        /// the col body of the player for object interatrion
        /// </summary>
        public Geom Col;

        /// <summary>
        /// Has been inizalized
        /// </summary>
        public bool inizalized;

        /// <summary>
        /// the img id for the img manger
        /// </summary>
        public int imgid;
        public bool Selected;
        private Game1 parent;

        public GameObjectsClass() { }

        /// <summary>
        /// This class is used todispaly obuects in the game and 
        /// is used for the physics placements or the obuect
        /// </summary>
        /// <param name="Pos">The start pos for the Vector</param>
        /// <param name="mass">The max weight for the obuect</param>
        /// <param name="inRotation">The start rotation for the obuect</param>
        /// <param name="IsStatic">can the obuect move</param>
        /// <param name="sprite">the img for drawing</param>
        /// <param name="on">update?</param>
        /// <param name="inimgid">use image id for this file </param>
        /// <param name="gtype">Type of object</param>
        public GameObjectsClass(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on, int inimgid,string gtype,Game1 theparent)
        {
                // parent must be set before the Create calls, because they read
                // parent.physicsSimulator.
                parent = theparent;
                type = gtype;
                // Only "vector", "rectangle" and "circle" are matched, ignoring case; any other
                // type leaves Col null and the next line throws.
                if (gtype.ToLower() == "vector")
                    CreateVectorObj(Pos, mass, inRotation, IsStatic, sprite, on);
                if (gtype.ToLower() == "rectangle")
                    CreateRectangleObj(Pos, mass, inRotation, IsStatic, sprite, on);
                if (gtype.ToLower() == "circle")
                    CreateCircleObj(Pos, mass, inRotation, IsStatic, sprite, on);

                // Every object reports its collisions to the game, which can tell the two kinds
                // apart by Tag.
                Col.OnCollision += new CollisionEventHandler(parent.ObjectColEvent);
                imgid = inimgid;
                // Static objects are tagged "platform" and movable ones "object".
                if (IsStatic)
                    Col.Tag = "platform";
                else
                    Col.Tag = "object";
        }

        /// <summary>
        /// This class is used todispaly obuects in the game and 
        /// is used for the physics placements or the obuect
        /// </summary>
        /// <param name="Pos">The start pos for the Vector</param>
        /// <param name="mass">The max weight for the obuect</param>
        /// <param name="inRotation">The start rotation for the obuect</param>
        /// <param name="IsStatic">can the obuect move</param>
        /// <param name="sprite">the img for drawing</param>
        /// <param name="on">update?</param>
        /// <param name="inimgid">use image id for this file </param>
        public void CreateObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on, int inimgid,string gtype)
        {
                // Unlike the constructor, this neither hooks the collision event nor sets a tag or
                // imgid, and it needs parent to be set already.
                type = gtype;
                if (gtype.ToLower() == "vector")
                    CreateVectorObj(Pos, mass, inRotation, IsStatic, sprite, on);
                if (gtype.ToLower() == "rectangle")
                    CreateRectangleObj(Pos, mass, inRotation, IsStatic, sprite, on);
                if (gtype.ToLower() == "circle")
                    CreateCircleObj(Pos, mass, inRotation, IsStatic, sprite, on);
                // Throws if gtype matched none of the three shapes, since body is still null.
                body.IsAutoIdle = true;
        }
        /// <summary>
        /// Creates a shpere shaped body
        /// </summary>
        /// <param name="Pos">Where to create the obj at</param>
        /// <param name="mass">the max obj weight</param>
        /// <param name="inRotation">the starting rotated angle of the body</param>
        /// <param name="IsStatic">can move?</param>
        /// <param name="sprite">the top down sprit that the obj uses</param>
        /// <param name="on">are we going to update the obj</param>
        public void CreateCircleObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
            inizalized = true;
            // The circle radius comes from the sprite width alone; a 64x48 sprite gives a radius
            // of 32 and the height is ignored.
            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2;

            // create the body
            body = BodyFactory.Instance.CreateCircleBody(parent.physicsSimulator, sprite.Width / 2, mass);

            // create the geom
            Col = GeomFactory.Instance.CreateCircleGeom(parent.physicsSimulator, body, sprite.Width / 2, 16);

            // set the position of the body
            body.Position = Pos;

            // keep the body from moving by setting IsStatic = true
            body.Enabled = on;
            // IsStatic is set after Position, so the body starts where it should before being
            // fixed in place.
            body.IsStatic = IsStatic;
            body.Rotation = inRotation;

            Col.FrictionCoefficient = 0.2f;

            // A circle keeps a low rotational drag so it can roll, against 1 for the other shapes.
            body.RotationalDragCoefficient = 0.1f;
        }

        /// <summary>
        /// This class is used todispaly obuects in the game and 
        /// is used for the physics placements or the obuect
        /// </summary>
        /// <param name="Pos">The start pos for the Vector</param>
        /// <param name="mass">The max weight for the obuect</param>
        /// <param name="inRotation">The start rotation for the obuect</param>
        /// <param name="IsStatic">can the obuect move</param>
        /// <param name="sprite">the img for drawing</param>
        /// <param name="on">update?</param>
        public void CreateRectangleObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
            inizalized = true;
            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2;


            // create the body. mass is how heavy the rect is
            body = BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator, sprite.Width, sprite.Height, mass);

            // create the geom in order to support collisions
            Col = GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, sprite.Width, sprite.Height, 0);

            // set the position of the body
            body.Position = Pos;

            body.Enabled = on;

            // keep the body from moving by setting IsStatic = true
            body.IsStatic = IsStatic;
            body.Rotation = inRotation;

            Col.FrictionCoefficient = 0.2f;
            // try to lock the body from rotateing
            body.RotationalDragCoefficient = 1f;

        }

        /// <summary>
        /// This class is used todispaly obuects in the game and 
        /// is used for the physics placements or the obuect
        /// </summary>
        /// <param name="Pos">The start pos for the Vector</param>
        /// <param name="mass">The max weight for the obuect</param>
        /// <param name="inRotation">The start rotation for the obuect</param>
        /// <param name="IsStatic">can the obuect move</param>
        /// <param name="sprite">the img for drawing</param>
        /// <param name="on">update?</param>
        public void CreateVectorObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
            inizalized = true;
            size = new Vector2(sprite.Width, sprite.Height);

            // The texture must hold 32-bit pixels, since one uint is read for each pixel.
            uint[] data = new uint[sprite.Width * sprite.Height];
            sprite.GetData(data);

            // The outline is traced from the sprite's pixel data.
            Vertices verts = Vertices.CreatePolygon(data, sprite.Width, sprite.Height);

            // Long edges are split into pieces of at most 40 units before the body is built.
            verts.SubDivideEdges(40);
            // Unlike the box and circle shapes, center is the polygon centroid, not half the
            // sprite size.
            center = verts.GetCentroid();
            body = BodyFactory.Instance.CreatePolygonBody(parent.physicsSimulator, verts, mass);

            Col = GeomFactory.Instance.CreatePolygonGeom(parent.physicsSimulator, body, verts, 0f);

            // set the position of the body
            body.Position = Pos;

            body.Enabled = on;

            // keep the body from moving by setting IsStatic = true
            body.IsStatic = IsStatic;
            body.Rotation = inRotation;

            // try to lock the body from rotateing
            body.RotationalDragCoefficient = 1f;
        }

        /// <summary>
        /// gets the Rectangle this object uses for the collision system
        /// </summary>
        /// <param name="inpos">the position of the obuect</param>
        /// <param name="sprite">the img this obj is useing</param>
        /// <returns>taks pos and img and mireges a Rectangle</returns>
        private Rectangle GetRect(Vector2 inpos, Texture2D sprite)
        {
            return new Rectangle((int)inpos.X, (int)inpos.Y, sprite.Width, sprite.Height);
        }
    }
}
