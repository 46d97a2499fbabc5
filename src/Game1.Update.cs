/*
 * Runs one frame of the game. Update records the frame time, then, while _Can_Load is not yet
 * true, it drives the profile, audio, storage sign-in, input, the active mode's update, the custom
 * gravity fields, the player's gravity-shift force and the physics step, and it rebuilds the
 * camera matrix before setting _Can_Load. After that block it checks the end of the height-jump
 * and long-jump runs and the debug and admin toggles. It then stores this frame's keyboard and pad
 * state for next frame's newly-pressed checks and signals PhysicsStartThread. While the physics
 * save or load flags are set, GameUpdate and LevelEditorUpdate are skipped. GetKeyboardInput is
 * the on-screen keyboard callback: it checks a typed map name and either saves the level or stages
 * an overwrite confirmation.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Mathematics;

using System.Threading;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // Update Fuctions
        protected override void Update(GameTime gameTime)
        {
            // Time Variables
            GloableTimeSpan = gameTime;

            // Thread Controlling
            if (_Thread_CreateCheckPoint || _Thread_CreateLevelStart || _Thread_LoadCheckPoint || _Thread_LoadLevelStart || _Thread_Phyiscs_Prossesing_Load || _Thread_Phyiscs_Prossesing_Save || _Thread_Physics_LoadMapRequest || _Thread_Physics_SaveMapRequest)
            {
                // _Can_Operate is true when any of the eight save, load or physics-processing
                // flags is set. It is recomputed every frame, so it falls back to false as soon as
                // all of them clear.
                _Can_Operate = true;
            }
            else
            {
                _Can_Operate = false;
            }


            // Everything in this block runs only while _Can_Load is not true, and the block ends
            // by setting it true, so later frames skip it until _Can_Load is false again. The
            // jump-run checks, debug toggles, input backup and thread signal below run every frame
            // regardless.
            if (_Can_Load != true)
            {
                // Profile Controller
                ProfileOne.Update(ref gameTime);

                // Audio Controller
                if (LevelEditorMode && !GameMode)
                {
                    // The sound mode is chosen again every frame. The editor mode wins only when
                    // GameMode is off, because GameMode is tested in the next branch.
                    Soundsystem.setmode("leveleditor");
                }
                else if (GameMode)
                {
                    // randomNumber.Next(1) returns 0 every time, so game mode always gets
                    // MusicGameModes[0], passed to setmode on every frame.
                    Soundsystem.setmode(MusicGameModes[Soundsystem.EffectSystem.randomNumber.Next(1)]);
                }
                else
                {
                    // Any state that is neither the editor nor game mode, including admin mode,
                    // falls back to the menu sound mode.
                    Soundsystem.setmode("menu");
                }

         

                // Soundsystem.Update runs after setmode, so it acts on the mode chosen this frame.
                Soundsystem.Update();
                // End

                // Stroaage Device Controller or sigin in and out controller.
                if (Menus.CurrentMenu != "splashscreen")
                {
                    // Storage and sign-in are skipped on the splash screen. Past it, a gamer
                    // signed in on the profile's controller index is required before any storage
                    // device is requested.
                    if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler] != null)
                    {
                        // getdevice and Update run every frame while a gamer is signed in. The
                        // profile file is read only once GotDevice equals 2, the same test that
                        // guards the jump-run saves further down.
                        DeviceHander.getdevice(ref gameTime, ProfileOne.Controler);
                        DeviceHander.Update(ProfileOne.Controler, ref gameTime);

                        // loadreq stays set across frames until GotDevice equals 2, so a load
                        // request waits rather than being dropped.
                        if (loadreq)
                        {
                            if (DeviceHander.GotDevice == 2)
                            {
                                // We open a file stream and do all the saving and loading
                                try
                                {
                                    // The profile file name is the gamer's gamertag plus .sav, so
                                    // each signed-in gamer has their own file on MainDevice. Any
                                    // exception from Load lands in the catch below.
                                    ProflieSaving.Load(Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag + ".sav", DeviceHander.MainDevice);
                                }
                                catch
                                {
                                    // IsConnected separates the two failures. A connected device
                                    // means the data itself could not be read, so only a message
                                    // is shown.
                                    if (DeviceHander.MainDevice.IsConnected)
                                    {
                                        MessageBoxHander.NewMsg("Error", "There was an error loading data.", "Please ensure that the storage ", "device is connected properly.");
                                    }
                                    else
                                    {
                                        // With the device disconnected, the menu returns to the
                                        // splash screen, which also stops this storage block from
                                        // running until the menu changes.
                                        MessageBoxHander.NewMsg("Error", "Storage Device is not connected!", "Saving and loading disabled.");
                                        Menus.CurrentMenu = "splashscreen";
                                    }
                                }
                                // loadreq is cleared and userWantsToLoad_ is set whether Load
                                // succeeded or failed, so a failed load is not retried by this
                                // block.
                                loadreq = false;
                                GloableScores.userWantsToLoad_ = true;
                            }
                        }
                    }
                    else
                    {
                        // With nobody signed in, sign-in is requested only after the first 100
                        // milliseconds of total game time. From then on SignPlayerIn is called on
                        // every frame in which no gamer is signed in at that index.
                        if (gameTime.TotalGameTime.TotalMilliseconds > 100)
                        {
                            ProfileOne.SignPlayerIn();
                        }
                    }
                }
                // End

                // Player Controller
                if (!Guide.IsVisible)
                {
                    if (MessageBoxHander.Is_Showing_Msg != true)
                    {
                        // Input is read only while no message box is open. Otherwise the box gets
                        // the controller, and kb and Pad1 keep the state from the last frame they
                        // were read, so the checks below see that older input.
                        kb = Keyboard.GetState();
                        Pad1 = GamePad.GetState(ProfileOne.Controler);
                    }
                    else
                    {
                        MessageBoxHander.Update(ProfileOne.Controler);
                    }

                    // The debug toggle needs A, N and P held, with P up in lastkb (the previous
                    // frame's state, copied near the end of Update). Holding the keys therefore
                    // flips DebugMode once, not every frame.
                    if (kb.IsKeyDown(Keys.A) && kb.IsKeyDown(Keys.N) && kb.IsKeyDown(Keys.P) && (lastkb.IsKeyUp(Keys.P)) && Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler] != null)
                    {
                        // Only the three gamertags listed here, compared in lower case, can flip
                        // DebugMode.
                        if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devplayerone" || Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devplayertwo" || Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devplayerthree")
                        {
                            DebugMode = !DebugMode;
                        }
                    }
                }

                // Opening the guide or losing the pad while playing forces the in-game menu. In
                // the editor this check does nothing; the editor's disconnect case is handled
                // further down.
                if (Guide.IsVisible || Pad1.IsConnected != true)
                {
                    if (GameMode)
                    {
                        InGameMenu = true;
                    }
                }

                // With DebugMode on, Q exits the game. kb can be held over from an earlier frame
                // while a message box is open.
                if (kb.IsKeyDown(Keys.Q) && DebugMode == true)
                {
                    Exit();
                }

                
                // End
           

                if (!Guide.IsVisible)
                {
                    // Mode updates run only while the guide is closed, and GameMode takes priority
                    // over LevelEditorMode when both are set.
                    if (GameMode == true)
                    {
                        // While a physics save or load flag is set, the game update is skipped
                        // entirely, and so is its pad-disconnect check.
                        if (!_Thread_Phyiscs_Prossesing_Save && !_Thread_Phyiscs_Prossesing_Load)
                        {
                            GameUpdate(ref gameTime);

                            if (Pad1.IsConnected != true)
                            {
                                InGameMenu = true;
                            }
                        }
                    }
                    else if (LevelEditorMode == true)
                    {
                        if (!_Thread_Phyiscs_Prossesing_Save && !_Thread_Phyiscs_Prossesing_Load)
                        {
                            LevelEditorUpdate(ref gameTime);

                            if (Pad1.IsConnected != true)
                            {
                                InGameMenu = true;
                            }
                        }
                    }
                    else if (GameMode != true && LevelEditorMode != true && AdminMode != true)
                    {
                        // Menus update only when no mode, AdminMode included, is active.
                        Menus.Update(ref gameTime);
                    }
                }
                // Allows all functions and controls the pausing of the game
            
                if (GameMode || LevelEditorMode)
                {
                    // Physics is paused whenever the in-game menu, a teleport or a message box is
                    // up. Enabled is recalculated every frame, so physics resumes as soon as all
                    // three clear.
                    if (InGameMenu || BeginTeleporting || MessageBoxHander.Is_Showing_Msg)
                    {
                        physicsSimulator.Enabled = false;
                    }
                    else
                    {
                        physicsSimulator.Enabled = true;
                    }


                    if (physicsSimulator.Enabled)
                    {
                        // Custom gravity on the player, the gravity shift and the turret updates
                        // happen only in game mode outside a teleport. The editor branch further
                        // down handles objects only.
                        if (GameMode && !BeginTeleporting)
                        {
                            // Zero Set
                            Player1.Gravity = NormalGravity;
                            // Gravity and RotateGravity both restart from NormalGravity every
                            // frame, so the field contributions below are summed fresh rather than
                            // building up across frames.
                            Player1.RotateGravity = NormalGravity;

                            // Loop for each Gravity feild
                            for (int j = 0; j < gravityfieldpointer; j++)
                            {
                                // Only fields below gravityfieldpointer that exist and are
                                // switched on apply. Each one acts on every non-static object
                                // below ObjectPointer and then on the player.
                                if (GameGravityFields[j] != null && GameGravityFields[j].on == true)
                                {
                                    // Object Gravity Controller
                                    for (int i = 0; i < ObjectPointer; i++)
                                    {
                                        if (GameObjects[i] != null && !GameObjects[i].body.IsStatic)
                                        {
                                            // A rectangular field acts through an object's
                                            // collision vertices. If every world vertex is inside
                                            // rect, the full force (gravity times mass) is applied
                                            // at the body's local origin; otherwise each inside
                                            // vertex receives an equal share at that vertex.
                                            if (GameGravityFields[j].RectField)
                                            {
                                                // count tallies the inside vertices. It is set to -1
                                                // once all of them are inside, which tells the
                                                // second loop to skip the partial case.
                                                int count = 0;

                                                foreach (Vector2 pos in GameObjects[i].Col.WorldVertices)
                                                {
                                                    Point point = new Point((int)pos.X, (int)pos.Y);
                                                    if (GameGravityFields[j].rect.Contains(point))
                                                    {
                                                        count += 1;
                                                    }

                                                    // count rises by at most one per vertex, so it can
                                                    // equal the vertex count only on the last vertex,
                                                    // and the full force is applied at most once per
                                                    // object per field.
                                                    if (count == GameObjects[i].Col.WorldVertices.Count)
                                                    {
                                                        count = -1;
                                                        GameObjects[i].body.ApplyForceAtLocalPoint(GameGravityFields[j].gravity * GameObjects[i].body.Mass, Vector2.Zero);
                                                    }
                                                }

                                                // In the partial case each inside vertex gets
                                                // gravity times mass divided by the vertex count, at
                                                // the vertex position truncated to whole units.
                                                // Example: with 4 vertices and 3 inside, three
                                                // quarter-forces give three quarters of the full
                                                // pull, applied off-centre. With no vertices at all,
                                                // count stays 0 and neither loop applies anything.
                                                if (count != -1)
                                                {
                                                    foreach (Vector2 pos in GameObjects[i].Col.WorldVertices)
                                                    {
                                                        Point point = new Point((int)pos.X, (int)pos.Y);
                                                        if (GameGravityFields[j].rect.Contains(point))
                                                        {
                                                            GameObjects[i].body.ApplyForceAtWorldPoint(GameGravityFields[j].gravity * GameObjects[i].body.Mass / (float)GameObjects[i].Col.WorldVertices.Count, new Vector2(point.X, point.Y));
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A circular field is centred on CirPos with radius
                                                // rect.Width / 2, an integer division. newtonGrav is
                                                // the vector from the body's position to that
                                                // centre.
                                                Vector2 newtonGrav = Vector2.Zero;
                                                newtonGrav.X = GameGravityFields[j].CirPos.X - GameObjects[i].body.Position.X;
                                                newtonGrav.Y = GameGravityFields[j].CirPos.Y - GameObjects[i].body.Position.Y;
                                                if (Math.Abs(newtonGrav.Length()) <= GameGravityFields[j].rect.Width / 2)
                                                {
                                                    // The angle rotates (-Strength, 0) so that newt has
                                                    // length Strength and points at CirPos. Example:
                                                    // with the centre straight below, newtonGrav is (0,
                                                    // 10), so Atan2(0, 10) is 0, minus PI/2 gives -PI/2,
                                                    // and the rotation yields (0, Strength), pointing
                                                    // down toward the centre.
                                                    float angle = (float)Math.Atan2(-newtonGrav.X, newtonGrav.Y);
                                                    angle -= (float)(Math.PI / 2);
                                                    Vector2 newt = Vector2.Transform(new Vector2(-GameGravityFields[j].Strength, 0), Matrix.CreateRotationZ(angle));

                                                    // Both forces are scaled by mass, so every body gets
                                                    // the same acceleration whatever its mass. The first
                                                    // force offsets an acceleration of NormalGravity,
                                                    // and the second pulls toward the centre.
                                                    GameObjects[i].body.ApplyForce(-NormalGravity * GameObjects[i].body.Mass);
                                                    GameObjects[i].body.ApplyForce(newt * GameObjects[i].body.Mass);
                                                }
                                            }
                                        }
                                    }

                                    // Player Gravity Controller
                                    if (GameGravityFields[j].RectField)
                                    {
                                        // The player is tested with a sprite-sized box centred on
                                        // the body, and any overlap with rect counts. Unlike
                                        // objects, which are tested vertex by vertex, the player
                                        // always gets the full field force with no partial share.
                                        if (GameGravityFields[j].rect.Intersects(new Rectangle((int)Player1.body.Position.X - Player1.sprite.Width / 2, (int)Player1.body.Position.Y - Player1.sprite.Height / 2, Player1.sprite.Width, Player1.sprite.Height)))
                                        {
                                            if (GameGravityFields[j].RotateCam)
                                            {
                                                // RotateGravity collects only fields with RotateCam
                                                // set, while Gravity on the next line collects every
                                                // field.
                                                Player1.RotateGravity += GameGravityFields[j].gravity;
                                            }

                                            Player1.Gravity += GameGravityFields[j].gravity;
                                            Player1.body.ApplyForce(GameGravityFields[j].gravity * Player1.body.Mass);
                                        }
                                    }
                                    else
                                    {
                                        // This is the same circular pull as for objects, measured
                                        // from the player's body position.
                                        Vector2 newtonGrav = Vector2.Zero;
                                        newtonGrav.X = GameGravityFields[j].CirPos.X - Player1.body.Position.X;
                                        newtonGrav.Y = GameGravityFields[j].CirPos.Y - Player1.body.Position.Y;
                                        if (Math.Abs(newtonGrav.Length()) <= GameGravityFields[j].rect.Width / 2)
                                        {
                                            float angle = (float)Math.Atan2(-newtonGrav.X, newtonGrav.Y);
                                            angle -= (float)(Math.PI / 2);
                                            Vector2 newt = Vector2.Transform(new Vector2(-GameGravityFields[j].Strength, 0), Matrix.CreateRotationZ(angle));

                                            // Adding newt - NormalGravity to a vector that started
                                            // at NormalGravity leaves newt when only this field
                                            // applies. Example: NormalGravity (0, 10) and newt (5,
                                            // 0) give (0, 10) + (5, -10) = (5, 0).
                                            Player1.Gravity += newt - NormalGravity;
                                            if (GameGravityFields[j].RotateCam)
                                            {
                                                Player1.RotateGravity += newt - NormalGravity;
                                            }

                                            Player1.body.ApplyForce(-NormalGravity * Player1.body.Mass);
                                            Player1.body.ApplyForce(newt * Player1.body.Mass);
                                        }
                                    }
                                }
                            }

                            // forceArea is the gravity-shift area. ForcePos offsets its top-left
                            // corner from the player's body position and ForceSize gives its width
                            // and height, each truncated to int. The same rectangle is used for
                            // objects, bullets and soldiers below.
                            Rectangle forceArea = new Rectangle((int)(Player1.ForcePos.X + Player1.body.Position.X), (int)(Player1.ForcePos.Y + Player1.body.Position.Y), (int)Player1.ForceSize.X, (int)Player1.ForceSize.Y);


                            // Gravity shift this is the section that controls the force that the player uses to manipulate objects
                            if (kb.IsKeyDown(Keys.LeftShift) || Pad1.Triggers.Left >= (float).5 || Pad1.Buttons.LeftShoulder == ButtonState.Pressed)
                            {
                                // The gravity shift is active while LeftShift is held, the left
                                // trigger is at 0.5 or more, or the left shoulder is pressed. It
                                // acts on non-static objects, then turret bullets, then soldiers.
                                for (int i = 0; i < ObjectPointer; i++)
                                {
                                    if (GameObjects[i] != null && !GameObjects[i].body.IsStatic)
                                    {
                                        // Without GravityLift the area acts like a rectangular
                                        // field whose gravity is ForceGravity: the full force at
                                        // the origin when all vertices are inside, otherwise a
                                        // share per inside vertex.
                                        if (!Player1.GravityLift)
                                        {
                                            int count = 0;

                                            foreach (Vector2 pos in GameObjects[i].Col.WorldVertices)
                                            {
                                                Point point = new Point((int)pos.X, (int)pos.Y);
                                                if (forceArea.Contains(point))
                                                {
                                                    count += 1;
                                                }
                                                if (count == GameObjects[i].Col.WorldVertices.Count)
                                                {
                                                    count = -1;
                                                    GameObjects[i].body.ApplyForceAtLocalPoint(Player1.ForceGravity * GameObjects[i].body.Mass, Vector2.Zero);
                                                }
                                            }

                                            // As with the fields, -1 marks that the full force was
                                            // already applied.
                                            if (count != -1)
                                            {

                                                foreach (Vector2 pos in GameObjects[i].Col.WorldVertices)
                                                {
                                                    Point point = new Point((int)pos.X, (int)pos.Y);
                                                    if (forceArea.Contains(point))
                                                    {
                                                        GameObjects[i].body.ApplyForceAtWorldPoint(Player1.ForceGravity * GameObjects[i].body.Mass / (float)GameObjects[i].Col.WorldVertices.Count, new Vector2(point.X, point.Y));
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With GravityLift the area acts as a circle. Its
                                            // centre is the middle of forceArea, computed in
                                            // floats from the body position, and its radius is
                                            // half of ForceSize.X.
                                            Vector2 newtonGrav = Vector2.Zero;
                                            newtonGrav = (Player1.body.Position + Player1.ForcePos + (Player1.ForceSize / 2)) - GameObjects[i].body.Position;
                                            if (Math.Abs(newtonGrav.Length()) <= Player1.ForceSize.X / 2)
                                            {
                                                float angle = (float)Math.Atan2(-newtonGrav.X, newtonGrav.Y);
                                                angle -= (float)(Math.PI / 2);
                                                // The pull strength here is fixed at 40 instead of
                                                // coming from ForceGravity. The angle math matches
                                                // the circular fields, so newt points at the area's
                                                // centre.
                                                Vector2 newt = Vector2.Transform(new Vector2(-40, 0), Matrix.CreateRotationZ(angle));

                                                // NormalGravity is offset first, as in the circular
                                                // fields.
                                                GameObjects[i].body.ApplyForce(-NormalGravity * GameObjects[i].body.Mass);
                                                GameObjects[i].body.ApplyForce(newt * GameObjects[i].body.Mass);
                                            }

                                        }

                                    }
                                }

                                // Start Turret Control
                                for (int i = 0; i < TurretPointer; i++)
                                {
                                    // Each turret is read as having bullet slots 0 to 9, so
                                    // Bullets must hold at least ten entries or the indexing
                                    // throws.
                                    for (int j = 0; j < 10; j++)
                                    {
                                        if (GameTurrets[i] != null && GameTurrets[i].Bullets[j] != null)
                                        {
                                            // Only a live bullet whose position, truncated to
                                            // whole units, lies inside forceArea is pushed.
                                            if (GameTurrets[i].Bullets[j].Alive && forceArea.Contains(new Point((int)GameTurrets[i].Bullets[j].body.Position.X, (int)GameTurrets[i].Bullets[j].body.Position.Y)))
                                            {
                                                // Bullets get ForceGravity times 4 with no mass
                                                // factor, unlike objects.
                                                GameTurrets[i].Bullets[j].body.ApplyForce(Player1.ForceGravity * 4);
                                            }
                                        }
                                    }
                                }
                                // End

                                // Start Solder Control
                                for (int i = 0; i < SolderPointer; i++)
                                {
                                    // A soldier is affected only while ForceGravity has non-zero
                                    // length. Otherwise the else-if below clears its levitation.
                                    if (GameSolders[i] != null && Player1.ForceGravity.Length() > 0)
                                    {
                                        if (forceArea.Intersects(GameSolders[i].rect))
                                        {
                                            // Levitation needs GravityProject level 2 or more and
                                            // Staminer above 10. Either way the soldier takes a
                                            // tenth of ForceGravity's length as damage on every
                                            // frame it overlaps. Example: a ForceGravity of length
                                            // 30 deals 3 damage per frame.
                                            if (Player1.Stats.GravityProject.Level >= 2 && Player1.Staminer > 10)
                                            {
                                                GameSolders[i].IsLevitating = true;
                                                GameSolders[i].Give_Damage(Player1.ForceGravity.Length() * .1f);
                                            }
                                            else
                                            {
                                                // This branch deals the same damage but leaves
                                                // IsLevitating as it was.
                                                GameSolders[i].Give_Damage(Player1.ForceGravity.Length() * .1f);
                                            }

                                        }
                                        else
                                        {
                                            // A soldier outside forceArea stops levitating.
                                            GameSolders[i].IsLevitating = false;
                                        }
                                    }
                                    else if (GameSolders[i] != null)
                                    {
                                        GameSolders[i].IsLevitating = false;
                                    }
                                }
                                // End Solder Control
                            }
                            else
                            {
                                // When the shift input is released, every soldier below
                                // SolderPointer stops levitating.
                                for (int i = 0; i < SolderPointer; i++)
                                {
                                    if(GameSolders[i] != null)
                                    {
                                        GameSolders[i].IsLevitating = false;
                                    }
                                }
                            }
                            // End

                            // Rollingstoen Controller
                            for (int i = 0; i < rollingstonepointer; i++)
                            {
                                // Rolling stones update on every game-mode frame in which physics
                                // is enabled and no teleport is running.
                                if (GameRollingStones[i] != null)
                                {
                                    GameRollingStones[i].Update();
                                }
                            }
                            // End


                            if (!BeginTeleporting)
                            {
                                // Turret Control
                                for (int i = 0; i < TurretPointer; i++)
                                {
                                    // Turrets update after the gravity shift has acted on their
                                    // bullets for this frame.
                                    if (GameTurrets[i] != null)
                                    {
                                        GameTurrets[i].Update();
                                    }
                                }
                                // End
                            }
                        }

                        // Leveleditor Controller
                        if (LevelEditorMode && !GameMode)
                        {
                            // Rollingstoen Controller
                            for (int i = 0; i < rollingstonepointer; i++)
                            {
                                // The editor branch runs only the rolling stones and the object
                                // part of the gravity fields, with no player gravity, gravity
                                // shift or turret update.
                                if (GameRollingStones[i] != null)
                                {
                                    GameRollingStones[i].Update();
                                }
                            }
                            // End

                            // Gravity Field Controller
                            for (int j = 0; j < gravityfieldpointer; j++)
                            {
                                // This loop repeats the game-mode object loop: the vertex-count
                                // test for rectangular fields, and a pull of Strength toward
                                // CirPos with NormalGravity offset for circular ones.
                                if (GameGravityFields[j] != null && GameGravityFields[j].on == true)
                                {
                                    // Object Gravity Controller
                                    for (int i = 0; i < ObjectPointer; i++)
                                    {
                                        if (GameObjects[i] != null && !GameObjects[i].body.IsStatic)
                                        {
                                            if (GameGravityFields[j].RectField)
                                            {
                                                int count = 0;

                                                foreach (Vector2 pos in GameObjects[i].Col.WorldVertices)
                                                {
                                                    Point point = new Point((int)pos.X, (int)pos.Y);
                                                    if (GameGravityFields[j].rect.Contains(point))
                                                    {
                                                        count += 1;
                                                    }

                                                    if (count == GameObjects[i].Col.WorldVertices.Count)
                                                    {
                                                        count = -1;
                                                        GameObjects[i].body.ApplyForceAtLocalPoint(GameGravityFields[j].gravity * GameObjects[i].body.Mass, Vector2.Zero);
                                                    }
                                                }

                                                if (count != -1)
                                                {
                                                    foreach (Vector2 pos in GameObjects[i].Col.WorldVertices)
                                                    {
                                                        Point point = new Point((int)pos.X, (int)pos.Y);
                                                        if (GameGravityFields[j].rect.Contains(point))
                                                        {
                                                            GameObjects[i].body.ApplyForceAtWorldPoint(GameGravityFields[j].gravity * GameObjects[i].body.Mass / (float)GameObjects[i].Col.WorldVertices.Count, new Vector2(point.X, point.Y));
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                Vector2 newtonGrav = Vector2.Zero;
                                                newtonGrav.X = GameGravityFields[j].CirPos.X - GameObjects[i].body.Position.X;
                                                newtonGrav.Y = GameGravityFields[j].CirPos.Y - GameObjects[i].body.Position.Y;
                                                if (Math.Abs(newtonGrav.Length()) <= GameGravityFields[j].rect.Width / 2)
                                                {
                                                    float angle = (float)Math.Atan2(-newtonGrav.X, newtonGrav.Y);
                                                    angle -= (float)(Math.PI / 2);
                                                    Vector2 newt = Vector2.Transform(new Vector2(-GameGravityFields[j].Strength, 0), Matrix.CreateRotationZ(angle));

                                                    GameObjects[i].body.ApplyForce(-NormalGravity * GameObjects[i].body.Mass);
                                                    GameObjects[i].body.ApplyForce(newt * GameObjects[i].body.Mass);
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            // End
                        }
                    }
                    // The step is called on every frame in game or editor mode, even while Enabled
                    // is false. The first argument is the elapsed milliseconds divided by 137 and
                    // the second is the raw elapsed milliseconds; a 16.67 ms frame gives about
                    // 0.1217 and 16.67.
                    physicsSimulator.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds / 137, (float)gameTime.ElapsedGameTime.TotalMilliseconds);
                   
                }
                // Allows all functions to be used while loading and saving.
                Menus.UpdateCinamatic(ref gameTime);
                // The camera matrix is rebuilt every frame in row-vector order: shift by minus
                // half the viewport, shift by minus Player1Camera.pos, rotate, shift back by half
                // the viewport, then scale. Example: with an 800x600 viewport and pos (100, 50),
                // world point (500, 350) goes to (0, 0), stays there through the rotation, then
                // moves to (400, 300), so the rotation pivots about pos plus half the viewport.
                MovementMatrix = Matrix.CreateTranslation(new Vector3(-ViewPort.Width / 2, -ViewPort.Height / 2, 0));
                MovementMatrix *= Matrix.CreateTranslation(new Vector3(-Player1Camera.pos, 0));
                if (GameMode)
                {
                    // Only game mode rotates the view, by the negated camera rotation. Other modes
                    // use a zero-angle rotation.
                    MovementMatrix *= Matrix.CreateRotationZ(-Player1Camera.Rotation);
                }
                else
                {
                    MovementMatrix *= Matrix.CreateRotationZ(0f);
                }
                MovementMatrix *= Matrix.CreateTranslation(new Vector3(ViewPort.Width / 2, ViewPort.Height / 2, 0));
                // Scaling comes last, so Zoom also scales the half-viewport offset added just
                // before it.
                MovementMatrix *= Matrix.CreateScale(new Vector3(Zoom, Zoom, 1));
                // Allows the output class to work
                OutputHandler.Update(ref gameTime);
                _Can_Load = true;
            }
            // End Code


            // Allow for the highscore thread to contoll the tow map types

            // Checks the time and there for allows for the ending of a map
            if (HeighjumpMode && GameMode && (CurrentTimeRun.TotalSeconds > 20))
            {
                // A height-jump run ends once CurrentTimeRun passes 20 seconds. MaxHeight is
                // recorded under 55, game mode and the height-jump flag are cleared, and player
                // data is saved only when GotDevice equals 2. This check runs every frame, outside
                // the _Can_Load block.
                Menus.AddPlayerTimeRun(55, MaxHeight);
                GameMode = false;
                HeighjumpMode = false;
                if (DeviceHander.GotDevice == 2)
                {
                    Menus.SavePlayerDataToFile();
                }
            }

            // A long-jump run ends on the first frame the player is on the ground with a positive
            // CurrentLength and no message box open. CurrentLength is recorded under 56, and data
            // is saved under the same GotDevice test.
            if (LongJumpMode && GameMode && Player1.Ground && CurrentLength > 0 && !MessageBoxHander.Is_Showing_Msg)
            {
                GameMode = false;
                Menus.AddPlayerTimeRun(56, CurrentLength);
                LongJumpMode = false;
                if (DeviceHander.GotDevice == 2)
                {
                    Menus.SavePlayerDataToFile();
                }
            }
            // End

            // This marks the end of fully threaded code

            // Allow the user to turn Dubug Mode and Admin Mode on
            if (DebugMode)
            {
                // The admin toggle works only while DebugMode is on. It needs R, M and B held with
                // B newly pressed, and accepts only the first two of the gamertags allowed for the
                // debug toggle.
                if (kb.IsKeyDown(Keys.R) && kb.IsKeyDown(Keys.M) && kb.IsKeyDown(Keys.B) && (lastkb.IsKeyUp(Keys.B)) && Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler] != null)
                {
                    if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devplayerone" || Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devplayertwo")
                    {
                        AdminMode = !AdminMode;
                        if (AdminMode)
                        {
                            // A welcome message appears only when AdminMode turns on, not when it
                            // turns off.
                            MessageBoxHander.NewMsg("Admin Mode", "Admin mode has been enabled", "Wellcome " + Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag);
                        }
                        // Input is read again right after the toggle, so the state copied to
                        // lastkb and LastPad1 below is taken after the toggle.
                        kb = Keyboard.GetState();
                        Pad1 = GamePad.GetState(ProfileOne.Controler);
                    }
                }

                // UpdateAdminMode runs every frame while both DebugMode and AdminMode are on.
                // Turning DebugMode off stops it without clearing AdminMode.
                if (AdminMode)
                {
                    UpdateAdminMode();
                }
            }
            // End Allow the user to turn Dubug Mode and Admin Mode on

            // Keyboard and gamepad 2 backups
            lastkb = kb;
            // These copies are the previous-frame states that the newly-pressed checks compare
            // against on the next Update.
            LastPad1 = Pad1;
            LastPad2 = Pad2;
            // End
          
          // This sends a set singnle to the thread allowing for multi threading.
            PhysicsStartThread.Set();
            // base.Update runs last, after PhysicsStartThread has been signalled for this frame,
            // whether or not the _Can_Load block ran.
            base.Update(gameTime);
        }


        /// <summary>
        /// Completion callback for the on-screen keyboard. EndShowKeyboardInput returns the typed
        /// text and IsGettingKeyboardInput is cleared before any checks; a null result ends the
        /// method with nothing saved or shown.
        /// </summary>
        public void GetKeyboardInput(IAsyncResult result)
        {
            String typedName = Guide.EndShowKeyboardInput(result);
            IsGettingKeyboardInput = false;

            if (typedName != null)
            {
                // A name must be longer than 4 characters and shorter than 30.
                // Anything else falls through to the error messages below.
                if (typedName.Length > 4 && typedName.Length < 30)
                {
                    // The last four characters decide whether .map is appended. Example: level01
                    // becomes level01.map, while cave.map is kept as typed. The length rule is
                    // checked on the typed text, so the final name can reach 33 characters.
                    string mapFileName = typedName.Substring(typedName.Length - 4);
                    if (mapFileName == ".map")
                    {
                        mapFileName = typedName;
                    }
                    else
                    {
                        mapFileName = typedName + ".map";
                    }

                    // Every character of the final name, .map included, must exist in DebugFont.
                    // Each missing one is appended with a comma and a space, three characters per
                    // entry, which is why the count shown below is illegalchars.Length / 3.
                    // Example: two unsupported characters give a six-character string and a count
                    // of 2.
                    string illegalchars = "";
                    for (int i = 0; i < mapFileName.Length; i++)
                    {
                        if (!FontPack.DebugFont.Characters.Contains(mapFileName[i]))
                        {
                            illegalchars += mapFileName[i].ToString() + ", ";
                        }
                    }

                    if (illegalchars.Length == 0)
                    {
                        try
                        {
                            
                            // The Levels container is opened only to test for an existing file,
                            // and it is disposed on both paths before the message or the save.
                            StorageContainer container = DeviceHander.MainDevice.OpenContainer("Levels");
                            string filename;

                            filename = Path.Combine(container.Path, mapFileName);

                            // An existing file is not overwritten here. The confirm box is raised,
                            // the name is stored in WaitForUsrPathName with .map and in
                            // UsrPathname as typed, and WaitForUsrConfermation is set so the
                            // answer can be acted on later.
                            if (File.Exists(filename) == true)
                            {
                                container.Dispose();
                                MessageBoxHander.NewMsgConfirm("File Already Exists!", "Do you wish to override?");
                                WaitForUsrPathName = mapFileName;
                                WaitForUsrConfermation = true;
                                UsrPathname = typedName;
                            }
                            else
                            {
                                container.Dispose();
                                // Save receives the name with .map, while
                                // leveleditorcurrentfilename keeps the name as typed.
                                LevelSavingLoading.Save(mapFileName);
                                SaveCompleate = true;
                                leveleditorcurrentfilename = typedName;
                            }
                        }
                        catch
                        {
                            // Any exception from opening the container, checking the file or
                            // saving ends in the same generic message.
                            MessageBoxHander.NewMsg("Erorr", "The was an error saveing.", "Please try again");
                        }
                    }
                    else
                    {
                        MessageBoxHander.NewMsg("Erorr", "File name not valid", (illegalchars.Length / 3).ToString() + " Illegal characters found");
                    }
                }
                else
                {
                    // Here the typed length is either at most 4 or at least 30, and each case gets
                    // its own message.
                    if (typedName.Length >= 30)
                    {
                        MessageBoxHander.NewMsg("Error", "You must enter a map name with less ", "than 30 characters");
                    }
                    else
                    {
                        MessageBoxHander.NewMsg("Error", "You must enter a map name with more", "than 4 characters");
                    }
                }
            }
        }
	}
}
