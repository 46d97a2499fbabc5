using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using ProjectMercury;
using ProjectMercury.Renderers;
using ProjectMercury.Emitters;
namespace The_Gravity_Effect_2_The_Rise_Of_The
{

    public class Turretclass
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Turretclass"/> is selected.
        /// </summary>
        /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
        public bool Selected;

        /// <summary>
        /// The force location.
        /// </summary>
        public Vector2 ForceLocation;

        /// <summary>
        /// The size of the force.
        /// </summary>
        public Vector2 ForceSize;

        /// <summary>
        /// The turret gun body.
        /// </summary>
        public Body TurretGunBody;

        /// <summary>
        /// The turret gun center.
        /// </summary>
        public Vector2 TurretGunCenter;

        /// <summary>
        /// The turret gun col.
        /// </summary>
        public Geom TurretGunCol;

        private float TimeSinceFire;

        private float LockRotation;

        public float FireRate;

        private Game1 parent;
        /// <summary>
        /// The bullets the turret can have out. If one dies it removes a space in the array and lets a new bullet spawn there.
        /// </summary>
        public BulletClass[] Bullets = new BulletClass[10];
        /// <summary>
        /// The distance has to be from the player to work.
        /// </summary>
        public int TargetArea = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="Turretclass"/> class.
        /// </summary>
        /// <param name="theparent">The theparent.</param>
        /// <param name="pos">The pos.</param>
        public Turretclass(Game1 theparent, Vector2 pos)
        {
            parent = theparent;


            #region create obj
            CreateTurretGun(pos, 0);
            #endregion
            // The turret lives in Cat3 and ignores Cat2, so only things outside Cat2 collide with
            // it.
            TurretGunCol.CollisionCategories = CollisionCategory.Cat3;
            TurretGunCol.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat2;


        }
        /// <summary>
        /// Fires this instance.
        /// </summary>
        public void Fire()
        {
            // Fire runs once per Update while the player is in range, so this gates shots to at
            // most one every 101 updates, whatever the slot state.
            if (TimeSinceFire > 100)
            {


                // Takes the first empty slot; with all 10 bullets alive no shot is made and
                // TimeSinceFire keeps growing, so the next free slot fires at once.
                for (int i = 0; i < 10; i++)
                {
                    if (Bullets[i] == null)
                    {
                        // Spawns at the body position with velocity (75, 0) rotated by the gun's
                        // rotation, so bullets leave along the barrel at speed 75.
                        Bullets[i] = new BulletClass(parent, TurretGunBody.Position, Vector2.Transform(new Vector2(5, 0) * 15, Matrix.CreateRotationZ(TurretGunBody.Rotation)), parent.TexturePack.BulletTexture);
                        TimeSinceFire = 0;
                        // Volume is 0.8 scaled by EffectVolume over 10, and pitch is a random
                        // value in [0, 1).
                        parent.Soundsystem.EffectSystem.TurretFire.Play(0.8f * parent.Soundsystem.EffectSystem.EffectVolume/10, (float)parent.Soundsystem.EffectSystem.randomNumber.NextDouble(), 0f);
                        break;

                    }
                }
            }
        }
        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            reset = true;
        }
        /// <summary>
        /// set to true to remove all bullets on the next update.
        /// </summary>
        private bool reset;
        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void Update()
        {
            TimeSinceFire++;

            Vector2 difference = TurretGunBody.Position - parent.Player1.body.Position;
            // Atan2(-dx, dy) gives the body rotation whose down axis points along difference;
            // taking off a quarter turn turns that into the angle from the turret toward the
            // player on the x axis.
            LockRotation = (float)Math.Atan2(-difference.X, difference.Y);
            LockRotation -= (float)Math.PI / 2;
            // While a reset is pending the turret neither aims nor fires, so no new bullet is made
            // during the same update that clears them all.
            if (!reset && difference.Length() < this.TargetArea)
            {
                // The gun body is dynamic, so the spin left over from collisions is zeroed to keep
                // it locked on the player.
                TurretGunBody.Rotation = LockRotation;
                TurretGunBody.AngularVelocity = 0;
                this.Fire();
            }
            for (int i = 0; i < 10; i++)
            {
                if (Bullets[i] != null)
                {
                    // A reset removes every live bullet's body and geometry from the simulator
                    // before dropping it, so none stays in the physics world.
                    if (reset)
                    {
                        parent.physicsSimulator.Remove(Bullets[i].body);
                        parent.physicsSimulator.Remove(Bullets[i].Col);
                        Bullets[i] = null;
                    }
                    else
                    {
                        Bullets[i].Lifetime++;
                        // After 60 updates the bullet is allowed to hit everything, which can
                        // include the turret's own category once it has flown clear.
                        if (Bullets[i].Lifetime > 60)
                        {
                            Bullets[i].Col.CollidesWith = CollisionCategory.All;
                        }
                        // A bullet dies when it leaves the screen rectangle (world position minus
                        // camera), lives past 400 updates, or slows below 10, for example after
                        // hitting a wall.
                        if (!parent.ViewPort.Contains((int)(Bullets[i].body.Position.X  - parent.Player1Camera.pos.X), (int)(Bullets[i].body.Position.Y - parent.Player1Camera.pos.Y)) || Bullets[i].Lifetime > 400 || Bullets[i].body.LinearVelocity.Length() < 10)
                        {
                            parent.physicsSimulator.Remove(Bullets[i].body);
                            parent.physicsSimulator.Remove(Bullets[i].Col);
                            Bullets[i] = null;
                        }
                    }
                }
            }
            // The flag is cleared only after the loop, so every slot is emptied within one update.
            if (reset)
            {
                reset = false;
            }
        }


        /// <summary>
        /// Creates the turret gun.
        /// </summary>
        /// <param name="Pos">The pos.</param>
        /// <param name="inRotation">The in rotation.</param>
        private void CreateTurretGun(Vector2 Pos, float inRotation)
        {
            Vector2 Resolution = new Vector2(parent.TexturePack.TurretData.Width, parent.TexturePack.TurretData.Height); //Texturesize resolution.

            // GetData needs an array of exactly width times height pixels.
            uint[] Data = new uint[parent.TexturePack.TurretData.Width * parent.TexturePack.TurretData.Height]; //Texture with color size.

            parent.TexturePack.TurretData.GetData(Data); //Texturedata with colors.

            // The collision outline is traced from the texture's pixels, so the turret's shape
            // follows its image.
            Vertices TextureVertices = Vertices.CreatePolygon(Data, parent.TexturePack.TurretData.Width, parent.TexturePack.TurretData.Height); //Creates vertices from texture colors.
            TextureVertices.SubDivideEdges(40f); //Optional
            TurretGunCenter = TextureVertices.GetCentroid(); //The centroid of the group of vertices.

            TurretGunBody = BodyFactory.Instance.CreatePolygonBody(parent.physicsSimulator, TextureVertices, 15f); //Creates a polygon body with the vertices taking page in the center of gravity.
            // The geometry is built on the same vertices as the body, so the collision shape
            // matches the mass shape.
            TurretGunCol = GeomFactory.Instance.CreatePolygonGeom(parent.physicsSimulator, TurretGunBody, TextureVertices, 0);

            TurretGunBody.Position = Pos;
            TurretGunBody.IsStatic = false;
            TurretGunBody.Rotation = inRotation;
            // The gun is dynamic but ignores gravity so it hangs in place and only rotates toward
            // the player.
            TurretGunBody.IgnoreGravity = true;

        }

    }
}
