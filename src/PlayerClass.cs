/*
 * Holds one player's physics body, health, stamina and gravity-bending skills, and drives them
 * each frame. The constructor loads a rectangle texture and calls Reboot, which builds a
 * rectangular Farseer body and geometry from that texture and hooks the parent's collision
 * handler. Input methods such as Move and UseGravity only record requests in fields (MoveDir, dir,
 * SelfGravity, ForceGravity), while Jump applies its impulse at once. Update consumes the recorded
 * requests: it ramps movement into MovePlayer, applies and clears SelfGravity, slows velocity with
 * dec, aligns rotation to Gravity and regenerates stamina. UseGravity and Update share the stamina
 * pool and the Stats experience counters, and level-ups are announced through the parent's output
 * handler.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class PlayerClass
    {
        /// <summary>
        /// Upper bound that Update clamps Staminer to. On a stamina level-up it becomes 100 + Level
        /// * 5, so level 4 gives 120, and Update puts it back to 150 if it ever reaches zero or
        /// less.
        /// </summary>
        public float MaxStaminer = 150;
        /// <summary>
        /// Spent by UseGravity and by sensing, and refilled in Update. UseGravity only checks that
        /// it is positive before charging, so one use can take it below zero.
        /// </summary>
        public float Staminer = 150;
        /// <summary>
        /// Set by Give_Damage and cleared by Update once more than 200 ms of elapsed time has built
        /// up, at which point CanMove is restored.
        /// </summary>
        public bool IsRecivingDamage = false;
        public int MaxLevelUpTo = 3;
        /// <summary>
        /// The MAX your castning self gravity can acsend (it changes dep on your level)
        /// </summary>
        public Vector2 ForceGravity = Vector2.Zero;

        /// <summary>
        /// The player stacts class for the player.
        /// </summary>
        public PlayerStatsClass Stats = new PlayerStatsClass();
        /// <summary>
        /// Half of 320 on each side, so 160 by 160.
        /// </summary>
        public Vector2 ForceSize = new Vector2(320 * 0.5f, 320 * 0.5f);
        public bool GreenTint;
        /// <summary>
        /// Lowered by Give_Damage, which never lets it drop below 0.
        /// </summary>
        public float Helth = 100f;
        public float MaxHelth = 100f;
        /// <summary>
        /// While this is set and the camera is not panning, Update drains 2.3 stamina per call.
        /// </summary>
        public bool IsSenceing;
        public bool GravityLift;
        /// <summary>
        /// Jump requires this flag. Update forces it false while HasJumped is set, and also once
        /// Groundtimer passes 200 ms.
        /// </summary>
        public bool Ground;


        /// <summary>
        /// The force pos.
        /// </summary>
        public Vector2 ForcePos;




        /// <summary>
        /// The size.
        /// </summary>
        public Vector2 size;
        /// <summary>
        /// The center.
        /// </summary>
        public Vector2 center;
        /// <summary>
        /// This is the player_1's body.
        /// </summary>
        public Body body;
        public Vector2 point1 = Vector2.Zero;
        private Vector2 point2 = Vector2.Zero;
        private Vector2 point3 = Vector2.Zero;
        /// <summary>
        /// Collision geometry created together with body. Reboot tags it "player" and attaches the
        /// parent's collision handler.
        /// </summary>
        public Geom Col;
        /// <summary>
        /// Set to true by every Create*Obj method.
        /// </summary>
        public bool inizalized;
        public bool Selected;
        /// <summary>
        /// The sprite.
        /// </summary>
        public Texture2D sprite;
        /// <summary>
        /// Gives access to the physics simulator, camera, sounds, teleporters and menus. Reboot
        /// assigns it before creating the body, because the Create*Obj methods read
        /// parent.physicsSimulator.
        /// </summary>
        private Game1 parent;

        //movement
        /// <summary>
        /// The gravity1.
        /// </summary>
        /// 


        public Vector2 Gravity = Vector2.Zero;
        /// <summary>
        /// Set by UseGravity in self mode, then applied scaled by mass and reset to zero in Update,
        /// so it only lasts one frame.
        /// </summary>
        public Vector2 SelfGravity = Vector2.Zero;
        /// <summary>
        /// Update turns this into RotateAngle with Atan2, and UseGravity rotates its input by that
        /// angle.
        /// </summary>
        public Vector2 RotateGravity = Vector2.Zero;
        private bool CanJump;
        /// <summary>
        /// Gates Move, MovePlayer and Jump. Give_Damage clears it, and the damage timer in Update
        /// restores it.
        /// </summary>
        public bool CanMove = true;
        /// <summary>
        /// UseGravity counts this down by one per call, and MovePlayer resets it to 2000. Gravity
        /// experience is only granted while it is above zero, so using gravity without moving stops
        /// earning after that many calls.
        /// </summary>
        public float stopcheats = 200f;
        public Texture2D Rect;



        /// <summary>
        /// Set by Jump and cleared by Give_Damage.
        /// </summary>
        public bool isjumping;
        /// <summary>
        /// Game time in milliseconds when the current movement ramp began.
        /// </summary>
        float MovementStartTime;
        /// <summary>
        /// When set, the next Update restarts the movement ramp and clears the flag.
        /// </summary>
        public bool ResetMovment;
        /// <summary>
        /// Milliseconds since the ramp started. MovePlayer applies its slope factor only once this
        /// is above 40.
        /// </summary>
        public float movingtime;
        /// <summary>
        /// Accumulated frame milliseconds while grounded. Ground lapses once this exceeds 200.
        /// </summary>
        public double Groundtimer;
        /// <summary>
        /// Body rotation captured the first time MovePlayer sees the camera aligned with the body.
        /// While uselastangle is set, movement can keep following it.
        /// </summary>
        public float lastangle;
        public bool uselastangle;
        private float newrot;
        private float LengthOfDamage;
        private float TimeSinceEnterField;

        public float Normal_conatact;




        #region gravity methods

        /// <summary>
        /// Uses the gravity.
        /// </summary>
        /// <param name="ingravity">The ingravity.</param>
        /// <param name="self">if set to <c>true</c> [self].</param>
        /// <param name="time">The time.</param>
        public void UseGravity(Vector2 ingravity, bool self, ref GameTime time)
        {
            // Counts down once per call while positive. Only MovePlayer raises it again.
            if (stopcheats > 0)
            {
                stopcheats--;
            }
            // Components within 0.1 of zero are dropped; for example, (0.05, -0.8) becomes (0,
            // -0.8). If both components are dropped, the call does nothing except the countdown.
            if (Math.Abs(ingravity.X) <= 0.1f)
            {
                ingravity.X = 0;
            }
            if (Math.Abs(ingravity.Y) <= 0.1f)
            {
                ingravity.Y = 0;
            }
            if (ingravity != Vector2.Zero)
            {
                // Self mode pushes the player through SelfGravity; otherwise the force is stored
                // in ForceGravity for projection.
                if (self)
                {


                    // Only requires stamina to be positive. The cost is subtracted afterwards,
                    // whatever the result.
                    if (Staminer > 0)
                    {
                        // Strength grows with level as (Level + 3) * 0.5, so level 1 gives a
                        // factor of 2. It is rotated by the RotateAngle computed in the previous
                        // Update.
                        SelfGravity = Vector2.Transform(ingravity * (Stats.GravitySelf.Level + 3) * 0.5f, Matrix.CreateRotationZ(RotateAngle));

                        // Threshold is 1 + Staminer.Level * MaxStaminer / 2000, which is 1.075 at
                        // level 1 with a maximum of 150. Experience per call is 0.1 up to level
                        // 10, 0.03 for levels 11 to 14, and none from level 15.
                        if (Staminer > 1 + (Stats.Staminer.Level * MaxStaminer / 2000) && stopcheats > 0)
                        {
                            if (Stats.GravitySelf.Level < 15)
                            {
                                if (Stats.GravitySelf.Level > 10)
                                {
                                    Stats.GravitySelf.GainExp(0.03f);
                                }
                                else
                                {
                                    Stats.GravitySelf.GainExp(0.1f);
                                }
                            }
                            Stats.Staminer.GainExp(0.09f);
                        }

                        // Cost is length * (Level + 3) * 0.2; a unit input at level 1 costs 0.8
                        // per call.
                        Staminer -= (ingravity.Length() * (Stats.GravitySelf.Level + 3f) * 0.2f);

                        // LeveledUp clears its flag when read, so each level-up message is written
                        // once.
                        if (Stats.GravitySelf.LeveledUp())
                        {
                            parent.OutputHandler.WriteMsg("Gravity Bending (self) Level ++", ref time, Color.Orange, true);
                        }
                        if (Stats.Staminer.LeveledUp())
                        {
                            parent.OutputHandler.WriteMsg("Stamina Level ++", ref time, Color.Orange, true);
                            // Only the maximum changes here; the current value is clamped later in
                            // Update.
                            MaxStaminer = 100 + ((Stats.Staminer.Level * 0.1f) * 50);
                        }
                    }
                }
                else
                {
                    if (Staminer > 0)
                    {
                        // Projection factor is (Level + 18) * 0.5, which gives 9.5 at level 1. The
                        // result is only stored here, not applied to any body.
                        ForceGravity = Vector2.Transform(ingravity * (Stats.GravityProject.Level + 18) * 0.5f, Matrix.CreateRotationZ(RotateAngle));
                        if (Staminer > 1 + (Stats.Staminer.Level * MaxStaminer / 2000) && stopcheats > 0)
                        {
                            if (Stats.GravityProject.Level < 15)
                            {
                                if (Stats.GravityProject.Level > 10)
                                {
                                    Stats.GravityProject.GainExp(0.025f);
                                }
                                else
                                {
                                    Stats.GravityProject.GainExp(0.09f);
                                }
                            }
                            Stats.Staminer.GainExp(0.09f);
                        }
                        // Cost is length * (Level + 3) * 0.25, so a unit input at level 1 costs
                        // 1.0.
                        Staminer -= (ingravity.Length() * (Stats.GravityProject.Level + 3f) * 0.25f);
                        if (Stats.GravityProject.LeveledUp())
                        {
                            parent.OutputHandler.WriteMsg("Gravity Bending Level ++", ref time, Color.Orange, true);
                        }
                        if (Stats.Staminer.LeveledUp())
                        {
                            parent.OutputHandler.WriteMsg("Stamina Level ++", ref time, Color.Orange, true);
                            MaxStaminer = 100 + ((Stats.Staminer.Level * 0.1f) * 50);
                        }
                    }
                }
            }
        }

        #endregion
        #region Creator
        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerClass"/> class.
        /// </summary>
        public PlayerClass() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerClass"/> class.
        /// </summary>
        /// <param name="Pos"> The position of the player</param>
        /// <param name="mass"> The mass</param>
        /// <param name="insprite">  The sprite</param>
        /// <param name="theparent">  The parent</param>
        public PlayerClass(Vector2 Pos, int mass, Texture2D insprite, Game1 theparent)
        {
           
           
            // Loaded before Reboot, because the player body is sized from this texture rather than
            // from insprite.
            this.Rect = theparent.Content.Load<Texture2D>("imgs\\mobs\\playerrect");

            Reboot(Pos, mass, insprite, theparent);
        }

        /// <summary>
        /// Reboots the specified Pos.
        /// </summary>
        /// <param name="Pos">The pos.</param>
        /// <param name="mass">The mass.</param>
        /// <param name="insprite">The insprite.</param>
        /// <param name="theparent">The theparent.</param>
        public void Reboot(Vector2 Pos, int mass, Texture2D insprite, Game1 theparent)
        {
            this.sprite = insprite;
            this.parent = theparent;
            // Created with on set to false, so the body starts disabled, and Update only sets
            // rotation while it is enabled.
            CreateRectangleObj(Pos, mass, 0, false, Rect, false);

            // MovePlayer's slope factor reads this value.
            noramlAngle = 90f;

            this.Col.Tag = "player";
            this.Col.OnCollision += new CollisionEventHandler(parent.PlayerColEvent);
            // With zero friction, and friction ignored, the player slides along surfaces and slows
            // only through the drag in Update.
            this.Col.FrictionCoefficient = 0f;

            this.Col.IgnoreFriction = true;

         
        }
        #endregion
        //movement


        /// <summary>
        /// Moves the specified amount.
        /// </summary>
        /// <param name="amount">The amount.</param>
        private void MovePlayer(float amount)
        {
            // After 40 ms of movement on the ground, amount is scaled by sin² of noramlAngle.
            // Math.Sin takes radians, so the initial value of 90 gives a factor of about 0.8.
            if (Ground && movingtime > 40)
            {
                amount *= (float)(Math.Abs(Math.Sin(noramlAngle)) * Math.Abs(Math.Sin(noramlAngle)));
            }
            // Any movement resets the stopcheats budget to 2000.
            if (CanMove)
            {
                stopcheats = 2000f;
                Vector2 move = Vector2.Zero;
                Vector2 Newmove = Vector2.Zero;

                // Exact float comparison: this branch runs only when the camera's target angle
                // equals the body rotation or its negative.
                if (parent.Player1Camera.TheNewAngle == body.Rotation || parent.Player1Camera.TheNewAngle == body.Rotation * -1)
                {
                    #region
                    // While a stored angle exists and the body has turned between π/2 and π + 0.5
                    // away from it, movement keeps using lastangle.
                    if (uselastangle && MathHelper.Distance(lastangle, body.Rotation) < (MathHelper.Pi + 0.5f) && MathHelper.Distance(lastangle, body.Rotation) > MathHelper.PiOver2)
                    {
                        if (Math.Abs(parent.Player1Camera.TheNewAngle) > -MathHelper.PiOver2 && Math.Abs(parent.Player1Camera.TheNewAngle) < MathHelper.PiOver2 + MathHelper.Pi)
                        {
                            newrot = lastangle;
                        }
                        else
                        {
                            newrot = lastangle;
                        }

                    }
                    else
                    {
                        // Because the absolute value is never negative, only the upper bound
                        // decides here. Camera angles with magnitude under 3π/2 are used directly,
                        // and larger ones are turned by π.
                        if ((Math.Abs(parent.Player1Camera.TheNewAngle) > -MathHelper.PiOver2 && Math.Abs(parent.Player1Camera.TheNewAngle) < MathHelper.PiOver2 + MathHelper.Pi))
                        {
                            newrot = parent.Player1Camera.TheNewAngle;


                        }
                        else
                        {
                            newrot = parent.Player1Camera.TheNewAngle + (float)Math.PI;



                        }
                    }

                    // On the ground, force is 20 * amount * mass and the speed cap is 40 * amount.
                    // For amount 1 and mass 1, that is a force of 100 after the later ×5, with a
                    // cap of 40.
                    if (Ground)
                    {

                        Newmove = Vector2.Transform(new Vector2(20 * amount * body.Mass, 0), Matrix.CreateRotationZ(newrot));
                        move = Vector2.Transform(new Vector2(40 * (amount), 0), Matrix.CreateRotationZ(newrot));

                    }
                    else
                    {
                        Newmove = Vector2.Transform(new Vector2(3 * amount * body.Mass, 0), Matrix.CreateRotationZ(newrot));
                        move = Vector2.Transform(new Vector2(25 * (amount), 0), Matrix.CreateRotationZ(newrot));

                    }
                    // On the first aligned call, the current rotation and dir are stored for the
                    // following calls.
                    if (!uselastangle)
                    {
                        uselastangle = true;
                        lastangle = body.Rotation;
                        this.lastdir = this.dir;
                    }

                    #endregion
                }
                else
                {
                    // Not aligned with the camera, so any stored angle and direction are dropped.
                    uselastangle = false;
                    lastdir = 0;
                    // A rotation magnitude between π/2 and 3π/2 is turned by π; for example, a
                    // rotation of π gives a direction of 2π.
                    if (Math.Abs(body.Rotation) > MathHelper.PiOver2 && Math.Abs(body.Rotation) < MathHelper.Pi + MathHelper.PiOver2)
                    {
                        newrot = body.Rotation + MathHelper.Pi;


                    }
                    else
                    {
                        newrot = body.Rotation;
                    }


                    // Same on-ground and in-air constants as the aligned branch above. In the air,
                    // force is 3 * amount * mass with a cap of 25 * amount.
                    if (Ground)
                    {

                        Newmove = Vector2.Transform(new Vector2(20 * amount * body.Mass, 0), Matrix.CreateRotationZ(newrot));
                        move = Vector2.Transform(new Vector2(40 * (amount), 0), Matrix.CreateRotationZ(newrot));

                    }
                    else
                    {
                        Newmove = Vector2.Transform(new Vector2(3 * amount * body.Mass, 0), Matrix.CreateRotationZ(newrot));
                        move = Vector2.Transform(new Vector2(25 * (amount), 0), Matrix.CreateRotationZ(newrot));

                    }


                }
                // Applied after the caps are derived, so only the push grows, not the speed limit.
                Newmove *= 5;
                // Each axis is pushed only while its velocity has not reached move in that
                // direction, and is then clamped to it. A zero component takes the else branch,
                // with a cap of 0.
                if ((move.X) > 0)
                {
                    if ((body.LinearVelocity.X < (move.X)))
                    {
                        body.ApplyForce(new Vector2(Newmove.X, 0));
                        if ((body.LinearVelocity.X > (move.X)))
                        {
                            body.LinearVelocity.X = move.X;
                        }
                    }
                }
                else
                {
                    if (body.LinearVelocity.X > (move.X))
                    {
                        body.ApplyForce(new Vector2(Newmove.X, 0));
                        if ((body.LinearVelocity.X < (move.X)))
                        {
                            body.LinearVelocity.X = move.X;
                        }
                    }
                }

                if ((move.Y) > 0)
                {


                    if (body.LinearVelocity.Y < move.Y)
                    {

                        body.ApplyForce(new Vector2(0, Newmove.Y));
                        if (body.LinearVelocity.Y > move.Y)
                        {
                            body.LinearVelocity.Y = move.Y;
                        }
                    }

                }
                else
                {
                    if (body.LinearVelocity.Y > move.Y)
                    {
                        body.ApplyForce(new Vector2(0, Newmove.Y));
                        if (body.LinearVelocity.Y < move.Y)
                        {
                            body.LinearVelocity.Y = move.Y;
                        }
                    }
                }
            }
        }



        public void Teleport()
        {
            // Stays at -1 when no teleporter contains the player.
            int tele =-1;
            // Scans the slots below TeleporterPointer, skipping nulls. The first teleporter whose
            // Rect contains the player's truncated position is triggered, and the scan stops
            // there.
            for (int i = 0; i < parent.TeleporterPointer; i++)
            {

                if (parent.GameTeleporters[i] != null)
                {
                    if (parent.GameTeleporters[i].Rect.Contains((int)body.Position.X, (int)body.Position.Y))
                    {
                        parent.GameTeleporters[i].Teleport();
                        tele = i;
                        break;
                    }
                }
            }

            if (tele != -1)
            {

                Vector2 theporalingObj = Vector2.Zero;
                // Every non-static game object whose position lies in the same teleporter's Rect
                // is moved by Teleport(ref), and the new position is written back.
                for(int i = 0; i < parent.ObjectPointer; i++)
                {
                    if (parent.GameObjects[i] != null)
                    {
                        if (!parent.GameObjects[i].body.IsStatic && parent.GameTeleporters[tele].Rect.Contains((int)parent.GameObjects[i].body.Position.X, (int)parent.GameObjects[i].body.Position.Y))
                        {
                            
                            theporalingObj = parent.GameObjects[i].body.Position;
                          
                            parent.GameTeleporters[tele].Teleport(ref theporalingObj);
                            parent.GameObjects[i].body.Position = theporalingObj;

                        }
                    }
                }
            }
        }

        public void Give_Damage(float amount, bool slowdonw)
        {

            // In the speedruns menu damage is tripled; otherwise it is multiplied by Difficulty,
            // so 10 at difficulty 2 takes 20.
            if (parent.Menus.CurrentMenu == "speedruns")
            {
                Helth -= amount * 3;
            }
            else
            {
                Helth -= (amount * parent.Difficulty);
            }
            // At difficulty 4, any hit empties health, even one with an amount of 0.
            if (parent.Difficulty == 4)
            {
                Helth = 0;
            }
            if (Helth < 0)
            {
                Helth = 0;
            }
            if (slowdonw)
            {
                // Halves both components of the current velocity.
                body.LinearVelocity /= 2f;
            }
            // Locks movement and restarts the 200 ms damage period that Update counts.
            IsRecivingDamage = true;
            isjumping = false;
            CanMove = false;

            LengthOfDamage = 0;

            ForcePos = Vector2.Zero;
        }
        double JumpTimer;
        public bool HasJumped;
        /// <summary>
        /// Jumps the player.
        /// </summary>
        /// <param name="time">The time.</param>
        public void Jump(ref GameTime time)
        {

            // Requires movement to be allowed, the parent's lock to be off, contact with the
            // ground, and no jump in the last 300 ms.
            if (CanMove && !parent.PlayerOneMoveLock && Ground && !HasJumped)
            {
                // Impulse of 46 * mass along the body's local up direction, rotated by its current
                // rotation.
                Vector2 Speed = Vector2.Transform(new Vector2(0, -46 * body.Mass), Matrix.CreateRotationZ(body.Rotation));
                body.ApplyImpulse(Speed);
                Ground = false;
                HasJumped = true;
                // Update clears HasJumped 300 ms after this timestamp, and keeps Ground false
                // until then.
                JumpTimer = time.TotalGameTime.TotalMilliseconds;
                isjumping = true;
                parent.PlayerOneJumpAnimation.SetFrame(0);
                parent.PlayerOneJumpAnimation.animate = true;
                parent.Soundsystem.EffectSystem.JumpSound();
            }

        }

        #region Create obj

        /// <summary>
        /// Creates the obj.
        /// </summary>
        /// <param name="Pos">The pos.</param>
        /// <param name="mass">The mass.</param>
        /// <param name="inRotation">The in rotation.</param>
        /// <param name="IsStatic">if set to <c>true</c> [is static].</param>
        /// <param name="sprite">The sprite.</param>
        /// <param name="on">if set to <c>true</c> [on].</param>
        /// <param name="inimgid">The inimgid.</param>
        /// <param name="type">The type.</param>
        public void CreateObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on, int inimgid, string type)
        {



            // Compared in lower case. A type matching none of the three creates nothing, and a
            // null type throws when ToLower is called.
            if (type.ToLower() == "vector")
            {
                CreateVectorObj(Pos, mass, inRotation, IsStatic, sprite, on);
            }
            if (type.ToLower() == "rectangle")
            {
                CreateRectangleObj(Pos, mass, inRotation, IsStatic, sprite, on);
            }
            if (type.ToLower() == "circle")
            {
                CreateCircleObj(Pos, mass, inRotation, IsStatic, sprite, on);
            }
        }

        /// <summary>
        /// Creates the circle obj.
        /// </summary>
        /// <param name="Pos">The pos.</param>
        /// <param name="mass">The mass.</param>
        /// <param name="inRotation">The in rotation.</param>
        /// <param name="IsStatic">if set to <c>true</c> [is static].</param>
        /// <param name="sprite">The sprite.</param>
        /// <param name="on">if set to <c>true</c> [on].</param>
        public void CreateCircleObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {

            this.inizalized = true;
            this.size = new Vector2(sprite.Width, sprite.Height);
            this.center = size / 2;

            // Radius is half the texture width, so the parent's simulator must already be set.
            this.body = BodyFactory.Instance.CreateCircleBody(parent.physicsSimulator, sprite.Width / 2, mass);
            this.Col = GeomFactory.Instance.CreateCircleGeom(parent.physicsSimulator, body, sprite.Width / 2, 16);

            body.Position = Pos;
            body.Enabled = on;
            body.IsStatic = IsStatic;

            body.Rotation = inRotation;

            this.Col.FrictionCoefficient = 0f;

            // Unlike the rectangle and vector shapes, this body keeps finite inertia and may spin,
            // with its spin slowed by this drag.
            body.RotationalDragCoefficient = 0.1f;
        }

        /// <summary>
        /// Creates the rectangle obj.
        /// </summary>
        /// <param name="Pos">The pos.</param>
        /// <param name="mass">The mass.</param>
        /// <param name="inRotation">The in rotation.</param>
        /// <param name="IsStatic">if set to <c>true</c> [is static].</param>
        /// <param name="sprite">The sprite.</param>
        /// <param name="on">if set to <c>true</c> [on].</param>
        public void CreateRectangleObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
            this.inizalized = true;
            this.size = new Vector2(sprite.Width, sprite.Height);
            this.center = size / 2;

            // Body and geometry match the texture's pixel dimensions, and it is the body that is
            // placed at Pos.
            this.body = BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator, sprite.Width, sprite.Height, mass);
            this.Col = GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, sprite.Width, sprite.Height, 0f);


            body.Position = Pos;
            body.Enabled = on;
            body.IsStatic = IsStatic;

            body.Rotation = inRotation;

            this.Col.FrictionCoefficient = 0f;
            // Infinite inertia stops contacts from spinning the body, so rotation changes only
            // when it is set directly, as Update does.
            body.MomentOfInertia = float.PositiveInfinity;

        }

        /// <summary>
        /// Creates the vector obj.
        /// </summary>
        /// <param name="Pos">The pos.</param>
        /// <param name="mass">The mass.</param>
        /// <param name="inRotation">The in rotation.</param>
        /// <param name="IsStatic">if set to <c>true</c> [is static].</param>
        /// <param name="sprite">The sprite.</param>
        /// <param name="on">if set to <c>true</c> [on].</param>
        public void CreateVectorObj(Vector2 Pos, int mass, float inRotation, bool IsStatic, Texture2D sprite, bool on)
        {
            this.inizalized = true;
            this.size = new Vector2(sprite.Width, sprite.Height);
            this.center = size / 2;

            // One uint per pixel, holding the whole texture.
            uint[] texData = new uint[sprite.Width * sprite.Height]; //texture size times texture count
            sprite.GetData<uint>(texData);

            // Builds the body outline from the pixel data.
            Vertices verts = Vertices.CreatePolygon(texData, sprite.Width, sprite.Height);

            // Replaces the half-size center with the polygon's centroid.
            this.center = verts.GetCentroid();
            this.body = BodyFactory.Instance.CreatePolygonBody(parent.physicsSimulator, verts, mass);
            this.Col = GeomFactory.Instance.CreatePolygonGeom(parent.physicsSimulator, body, verts, 0);


            body.Position = Pos;
            body.Enabled = on;

            body.IsStatic = IsStatic;

            body.Rotation = inRotation;
            body.MomentOfInertia = float.PositiveInfinity;

        }
        #endregion
        #region methods
        /// <summary>
        /// Gets the rect.
        /// </summary>
        /// <param name="inpos">The inpos.</param>
        /// <param name="sprite">The sprite.</param>
        /// <returns></returns>
        private Rectangle GetRect(Vector2 inpos, Texture2D sprite)
        {
            return new Rectangle((int)inpos.X, (int)inpos.Y, sprite.Width, sprite.Height);
        }
        /// <summary>
        /// for lerp business brob
        /// </summary>
        /// <param name="value"> the number</param>
        /// <param name="amount">to reduce by</param>
        /// <returns></returns>
        public Vector2 dec(Vector2 value, Vector2 amount)
        {
            // Moves each component toward zero by the magnitude of amount without crossing it. For
            // example, (5, -0.05) with (0.1, 0.1) gives (4.9, 0), and a zero component stays zero.
            amount.X = Math.Abs(amount.X);
            amount.Y = Math.Abs(amount.Y);
            if (value.X > 0)
            {
                value.X = value.X - amount.X;
                if (value.X < 0)
                {
                    value.X = 0;
                }
            }
            else
            {
                value.X = value.X + amount.X;
                if (value.X > 0)
                {
                    value.X = 0;
                }
            }
            if (value.Y > 0)
            {
                value.Y = value.Y - amount.Y;
                if (value.Y < 0)
                {
                    value.Y = 0;
                }
            }
            else
            {
                value.Y = value.Y + amount.Y;
                if (value.Y > 0)
                {
                    value.Y = 0;
                }
            }

            return value;
        }
        #endregion

        /// <summary>
        /// Set to 90 here and in Reboot; MovePlayer uses it for the slope factor.
        /// </summary>
        public float noramlAngle = 90f;


        public void Move(float amount)
        {

            // Only records the request, which Update consumes. This must be called every frame,
            // because Update clears MovingReq.
            if (CanMove)
            {
                MovingReq = true;

                MoveDir = amount;

                if (amount > 0)
                {
                    // Positive amounts set dir to 2, and zero or negative amounts set it to 1.
                    dir = 2;
                }
                else
                {
                    dir = 1;
                }

            }

        }

        float NewAngle;
        /// <summary>
        /// Recomputed from RotateGravity in Update while the body is enabled.
        /// </summary>
        public float RotateAngle;
        float MoveDir;
        /// <summary>
        /// Set by Move and cleared at the end of every Update.
        /// </summary>
        bool MovingReq;
        public bool IsMoveing;
        float LastMovingDir;
        float lastCamPerspetive;
        /// <summary>
        /// Read by drawing code to decide whether to mirror the player sprite.
        /// </summary>
        public bool flipornot = false; // whe everthe camera is switching just draw player normal 

        #region ped
        /// <summary>
        /// Stays 0 until Move is first called.
        /// </summary>
        public byte dir = 0;
        public byte lastdir = 0;

        #endregion
        public void Update(ref GameTime time)
        {
            #region staminer regen et
            // Keeps the clamp and the regeneration below from working with a zero or negative
            // maximum.
            if (MaxStaminer <= 0)
            {
                MaxStaminer = 150;
            }


            if (IsRecivingDamage)
            {

                // Adds up real elapsed time since the last Give_Damage; once it passes 200 ms,
                // control returns.
                LengthOfDamage += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (LengthOfDamage > 200)
                {
                    IsRecivingDamage = false;
                    CanMove = true;
                    GreenTint = false;
                }
            }
            #endregion
            if (Staminer > MaxStaminer)
            {
                Staminer = MaxStaminer;
            }
            // ped
            if (HasJumped)
            {
                // Keeps the player airborne for the whole jump window, even if contact sets
                // Ground.
                Ground = false;
            }

            if (time != null)
            {
                // 300 ms after the jump, another jump is allowed.
                if (JumpTimer + 300 < time.TotalGameTime.TotalMilliseconds)
                {
                    HasJumped = false;
                }
            }

            if (Ground)
            {
                if (IsMoveing)
                {
                    parent.Soundsystem.EffectSystem.WalingSound(ref time);
                }
            }

            // With no request this frame, the walk animation stops on frame 0, and IsMoveing is
            // cleared so a stale MoveDir does not keep pushing.
            if (!MovingReq)
            {
                IsMoveing = false;
                uselastangle = false;
                this.parent.PlayerOneSprite.animate = false;
                this.parent.PlayerOneSprite.SetFrame(0);


            }
            else
            {
                this.parent.PlayerOneSprite.animate = true;

            }
            // When the camera and body rotations differ, the sprite is flipped only if the last
            // requested direction was negative (dir 1).
            if (this.parent.Player1Camera.NewRotation == this.body.Rotation)
            {
                this.flipornot = false;

            }
            else
            {


                if (this.dir == 1)
                {
                    this.flipornot = true;
                }
                else
                {
                    this.flipornot = false;
                }
            }

            Vector2 linearSpeed = Vector2.Transform(body.LinearVelocity, Matrix.CreateRotationZ(body.Rotation));
            float Length = linearSpeed.Length();

            // Delay is 200 minus four times the speed, so at a speed of 25 it is 100 and the
            // animation runs faster.
            this.parent.PlayerOneSprite.ChangeDelay(200 - Vector2.Transform(body.LinearVelocity, Matrix.CreateRotationZ(body.Rotation)).Length() * 4f);


            // A change of sign between frames, or a reset request, restarts the ramp from now,
            // with no push on this frame.
            if (LastMovingDir > 0 && MoveDir <= 0 || MoveDir > 0 && LastMovingDir <= 0 || ResetMovment)
            {
                this.MovingReq = true;
                this.IsMoveing = false;
                MovementStartTime = (float)time.TotalGameTime.TotalMilliseconds;
                this.IsMoveing = true;
                ResetMovment = false;
                this.movingtime = 0;
            }
            else if (IsMoveing)
            {
                // Within the first 200 ms the push grows linearly; at 50 ms with MoveDir 1,
                // MovePlayer receives 0.25.
                float SpeedTime = 0;
                SpeedTime = (float)time.TotalGameTime.TotalMilliseconds - MovementStartTime;
                movingtime = SpeedTime;
                if (SpeedTime < 200)
                {
                    this.MovePlayer(MoveDir * (SpeedTime / 200));

                }
                else
                {
                    this.MovePlayer(MoveDir);
                }
            }


            // First requested frame after idling starts the timer, and pushing begins on the next
            // Update.
            if (MovingReq && !IsMoveing)
            {
                MovementStartTime = (float)time.TotalGameTime.TotalMilliseconds;
                this.IsMoveing = true;
            }


            MovingReq = false;

            LastMovingDir = MoveDir;






            if (this.IsSenceing && !this.parent.Player1Camera.Panning)
            {
                Staminer -= 2.3f;
            }
            if (Ground)
            {
                // Uses the Milliseconds component of the frame time.
                Groundtimer += time.ElapsedGameTime.Milliseconds;
                if (Groundtimer > 200)
                {
                    Ground = false;
                }
                else
                {
                    // sin(2π + r) equals sin r, so this is the unit vector along the body's local
                    // x axis. Near-zero parts are dropped so that no friction is applied across
                    // that axis.
                    Vector2 grav = new Vector2((float)Math.Cos(body.Rotation), (float)Math.Sin((float)Math.PI * 2 + body.Rotation));
                    if (Math.Abs(grav.X) < 0.01f)
                    {
                        grav.X = 0;
                    }
                    if (Math.Abs(grav.Y) < 0.01f)
                    {
                        grav.Y = 0;
                    }
                    // Ground friction: at rotation 0 the vector is (1, 0), so velocity X moves 2
                    // toward zero per frame.
                    body.LinearVelocity = dec(body.LinearVelocity, grav * 2);
                }
            }
            // General drag of 0.1 per axis per frame, applied whether grounded or not.
            body.LinearVelocity = dec(body.LinearVelocity, new Vector2(0.1f, 0.1f));
            if (body.Enabled)
            {
                // Gravity (0, 1) gives a rotation of 0, and (1, 0) gives -π/2, so the body's down
                // side faces the gravity direction.
                body.Rotation = (float)Math.Atan2(-Gravity.X, Gravity.Y);
                this.RotateAngle = (float)Math.Atan2(-RotateGravity.X, RotateGravity.Y);
            }



            // Self gravity is applied once, scaled by mass so it acts as an acceleration, then
            // cleared.
            body.ApplyForce(SelfGravity * body.Mass);
            SelfGravity = Vector2.Zero;

            if (Staminer < MaxStaminer)
            {
                // Regeneration per call is 0.7 + Level * MaxStaminer / 2000, so 0.775 at level 1
                // with a maximum of 150.
                Staminer += 0.7f + (Stats.Staminer.Level * MaxStaminer / 2000);
                if (Staminer > MaxStaminer)
                {
                    Staminer = MaxStaminer;
                }
            }
        }

    }
}
