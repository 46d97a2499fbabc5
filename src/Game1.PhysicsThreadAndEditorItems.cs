/*
 * Holds the Game1 logic that snapshots level state, the worker loop that runs emitters and queued
 * load and save work, and the level-editor actions that place and delete items. The snapshot
 * methods copy the live state of physics bodies, switches, gravity fields, rolling stones, turrets
 * and soldiers into parallel arrays that use the same indexes as the live arrays: one set for the
 * level start and one for a checkpoint. PhysicsThread blocks on PhysicsStartThread each cycle and
 * acts on request flags only while _Can_Load is set, so callers such as CreateCheckPoint just
 * raise a flag and the worker does the copy. The Add methods share one slot scheme: each live
 * array is used up to its pointer count, a null slot below the pointer is reused first, and
 * otherwise the item is appended and the pointer grows until it reaches its Max cap. DeleteObject
 * nulls selected items without lowering any pointer, which leaves holes for later Add calls to
 * fill.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.Threading;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class Game1 : Game
    {
        #region "Constent Save Data Functions"
        /// <summary>
        /// Records the state a level restart returns to, writing only the first pointer-count
        /// entries of each snapshot array. PhysicsThread calls it when _Thread_CreateLevelStart is
        /// set and again right after a map load in game mode. It clears that flag first so the
        /// worker does not repeat the capture on its next cycle.
        /// </summary>
        public void CreateLevelStartData()
        {
            _Thread_CreateLevelStart = false;
            // Taking the start snapshot also lets the player move again.
            Player1.CanMove = true;
            for (int i = 0; i < ObjectPointer; i++)
            {
                if (GameObjects[i] != null)
                {
                    GameObjectPos[i] = GameObjects[i].body.Position;
                    GameObjectRotatin[i] = GameObjects[i].body.Rotation;
                    GameObjectRotatinspeed[i] = GameObjects[i].body.AngularVelocity;
                }
                else
                {
                    GameObjectPos[i] = Vector2.Zero;
                    GameObjectRotatin[i] = 0;
                }
            }
            for (int i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] != null)
                {
                    GameSwitchsActiveated[i] = GameSwitchs[i].Activated;
                }
                else
                {
                    GameSwitchsActiveated[i] = false;
                }
            }
            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] != null)
                {
                    GameGravityFieldsOn[i] = GameGravityFields[i].on;
                }
                else
                {
                    GameGravityFieldsOn[i] = false;
                }
            }
            // Rolling stone, turret and soldier entries for null slots are not written here, so
            // they keep whatever was stored there before.
            for (int i = 0; i < rollingstonepointer; i++)
            {
                if (GameRollingStones[i] != null)
                {
                    RollingStonesPos[i] = GameRollingStones[i].body.Position;
                    RollingStonesVel[i] = GameRollingStones[i].body.LinearVelocity;
                }
            }
            for (int i = 0; i < TurretPointer; i++)
            {
                if (GameTurrets[i] != null)
                {
                    // Only the gun body's position is stored for turrets.
                    TurretPos[i] = GameTurrets[i].TurretGunBody.Position;
                }
            }
            for (int i = 0; i < SolderPointer; i++)
            {
                if (GameSolders[i] != null)
                {
                    SolderInfection[i] = GameSolders[i].InfectionLevel;
                }
            }
            // The run timer restarts from zero every time a level start is captured.
            CurrentTimeRun = TimeSpan.Zero;
        }
        /// <summary>
        /// Only requests a checkpoint. The snapshot itself is taken by CreateCheckPointData on the
        /// worker, during the next cycle in which _Can_Load is set.
        /// </summary>
        public void CreateCheckPoint()
        {
            _Thread_CreateCheckPoint = true;
        }
        /// <summary>
        /// Takes the checkpoint snapshot: the elapsed run time, the player's position, health and
        /// stamina, the same per-item state as the level start, and each region's activated state.
        /// GotCheckPoint marks that a checkpoint now exists. Clearing the request flag first keeps
        /// the worker from taking the snapshot again.
        /// </summary>
        public void CreateCheckPointData()
        {
            _Thread_CreateCheckPoint = false;
            // MemCurrentTimeRun holds the run time reached at this checkpoint, while the
            // level-start snapshot resets the timer instead.
            MemCurrentTimeRun = CurrentTimeRun;
            GotCheckPoint = true;
            // The checkpoint keeps the player's current position, whereas the level start relies
            // on Player1StartLoc.
            CheckPointPlayer1StartLoc = Player1.body.Position;
            for (int i = 0; i < ObjectPointer; i++)
            {
                if (GameObjects[i] != null)
                {
                    CheckPointGameObjectPos[i] = GameObjects[i].body.Position;
                    CheckPointGameObjectRotatin[i] = GameObjects[i].body.Rotation;
                    CheckPointGameObjectRotatinspeed[i] = GameObjects[i].body.AngularVelocity;
                }
                else
                {
                    CheckPointGameObjectPos[i] = Vector2.Zero;
                    CheckPointGameObjectRotatin[i] = 0;
                }
            }
            for (int i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] != null)
                {
                    CheckPointGameSwitchsActiveated[i] = GameSwitchs[i].Activated;
                }
                else
                {
                    CheckPointGameSwitchsActiveated[i] = false;
                }
            }
            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] != null)
                {
                    CheckPointGameGravityFieldsOn[i] = GameGravityFields[i].on;
                }
                else
                {
                    CheckPointGameGravityFieldsOn[i] = false;
                }
            }
            // Regions are captured only for checkpoints; the level-start snapshot has no region
            // array.
            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] != null)
                {
                    CheckPointRegionsActivated[i] = GameRegions[i].Activated;
                }
                else
                {
                    CheckPointRegionsActivated[i] = false;
                }
            }
            for (int i = 0; i < rollingstonepointer; i++)
            {
                if (GameRollingStones[i] != null)
                {
                    CheckPointRollingStonesPos[i] = GameRollingStones[i].body.Position;
                    CheckPointRollingStonesVel[i] = GameRollingStones[i].body.LinearVelocity;
                }
            }
            for (int i = 0; i < TurretPointer; i++)
            {
                if (GameTurrets[i] != null)
                {
                    CheckPointTurretPos[i] = GameTurrets[i].TurretGunBody.Position;
                }
            }
            for (int i = 0; i < SolderPointer; i++)
            {
                if (GameSolders[i] != null)
                {
                    CheckPointSolderInfection[i] = GameSolders[i].InfectionLevel;
                }
            }
            // Health and stamina are recorded only here; the level-start path sets health to 100
            // after a load instead.
            checkpointhelth = Player1.Helth;
            checkpointstaminer = Player1.Staminer;
        }
        #endregion
        #region "Thread Function"

        /// <summary>
        /// Body of the worker thread: an endless loop that waits for PhysicsStartThread to be
        /// signalled and then runs one cycle. Each cycle advances the force, teleporter and
        /// checkpoint emitters and the gravity field emitters, using the game clock in
        /// GloableTimeSpan. Queued work runs only when _Can_Load is true, in a fixed order: map
        /// load, map save, checkpoint capture, level-start capture, checkpoint restore, level-start
        /// restore. _Can_Load is then cleared, so any work flagged later waits until it is set
        /// again.
        /// </summary>
        public void PhysicsThread()
        {
            while (true)
            {
                // Blocks until signalled. Without a signal the loop does no work, and the thread
                // never leaves the loop.
                PhysicsStartThread.WaitOne();

                // Emitters take the total and the elapsed game time in seconds. For example, 12.5
                // s total with 1/60 s elapsed gives Update(12.5f, 0.0167f).
                ForceEmitter.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                TeleporterEmitter.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                CheckPointEmitter.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                // Updates the first MaxGravityFieldEmitters entries, so
                // BuildEmiters.GravityFieldEmiters must hold at least that many non-null emitters.
                for (int i = 0; i < MaxGravityFieldEmitters; i++)
                {
                    BuildEmiters.GravityFieldEmiters[i].Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                }
                // This gate covers all the queued load, save and snapshot work for the cycle; the
                // emitter updates above run every cycle regardless.
                if (_Can_Load)
                {
                    #region "Loading Map "
                    if (_Thread_Physics_LoadMapRequest)
                    {
                        try
                        {
                            // Marks the load as in progress. The mark is cleared after the
                            // try/catch whether or not LoadLevel throws.
                            _Thread_Phyiscs_Prossesing_Load = true;
                            // Loads from _Thread_Physics_SavePath on DeviceHander.MainDevice, the
                            // same path that a save writes to.
                            LevelSavingLoading.LoadLevel(_Thread_Physics_SavePath, DeviceHander.MainDevice);
                            // The player is placed and the start snapshot taken when not in the
                            // level editor, or when already in game mode. In the editor with game
                            // mode off, the level is only loaded.
                            if (LevelEditorMode == false || GameMode == true)
                            {
                                GameMode = true;
                                Player1.body.Enabled = true;
                                // Resets the player at Player1StartLoc with 100 health and zero
                                // rotation. CreateLevelStartData then captures the item states and
                                // also clears any pending level-start request.
                                Player1.body.Position = Player1StartLoc;
                                Player1.Helth = 100;
                                Player1.body.Rotation = 0.0f;
                                CreateLevelStartData();
                                CurrentTimeRun = TimeSpan.Zero;
                                // The run timer starts 30 frames after a load.
                                Menus.StartLevel = 30;
                            }
                        }
                        catch { MessageBoxHander.NewMsg("Error", "There was an error loading data.", "Please ensure that the storage ", "device is connected properly."); }
                        _Thread_Phyiscs_Prossesing_Load = false;
                    }
                    #endregion
                    #region "Saving Map"
                    // Saving runs after any load in the same cycle and uses the same path field.
                    if (_Thread_Physics_SaveMapRequest)
                    {
                        try
                        {
                            // Marks the save in progress; the mark is cleared after the try/catch
                            // even if SaveLevel throws. A failure shows a message box instead of
                            // escaping the worker loop.
                            _Thread_Phyiscs_Prossesing_Save = true;
                            LevelSavingLoading.SaveLevel(_Thread_Physics_SavePath, DeviceHander.MainDevice);
                        }
                        catch { MessageBoxHander.NewMsg("Error", "There was an error loading data.", "Please ensure that the storage ", "device is connected properly."); }
                        _Thread_Phyiscs_Prossesing_Save = false;
                    }
                    #endregion
                    #region "SaveCheckPoint"
                    // Captures run before restores within one cycle. CreateCheckPointData clears
                    // its own request flag.
                    if (_Thread_CreateCheckPoint)
                    {
                        CreateCheckPointData();
                    }
                    #endregion
                    #region "CreateLevelStart"
                    if (_Thread_CreateLevelStart)
                    {
                        CreateLevelStartData();
                    }
                    #endregion
                    #region "LoadCheckPoint"
                    // LoadCheckPointData and LoadLevelStartData are called whenever their flags
                    // are set; this method does not clear those flags.
                    if (_Thread_LoadCheckPoint)
                    {
                        LoadCheckPointData();
                    }
                    #endregion
                    #region "LoadLevelStart"
                    if (_Thread_LoadLevelStart)
                    {
                        LoadLevelStartData();
                    }
                    #endregion
                    // Cleared after all queued jobs, so this work runs once per time _Can_Load is
                    // set; the individual request flags are not touched here.
                    _Can_Load = false;
                }

            }
        }
        #endregion
        #region "Add new Items to their array places"
        /// <summary>
        /// Places a new physics object at pos using the editor's current selection.
        /// Buttons[0].cursel picks the shape and joint, and Buttons[buttonSelect].cursel picks the
        /// texture and the id passed to the object. A null slot below ObjectPointer is reused
        /// first; otherwise the object is appended at ObjectPointer, which then grows. Nothing
        /// happens once ObjectPointer reaches MaxObjects. Both paths repeat the same setup, so a
        /// change to one must be made to the other.
        /// </summary>
        public void AddObject(bool isstatic, Vector2 pos)
        {
            bool foundspace = false;
            // Reuses the first hole left by DeleteObject and leaves ObjectPointer unchanged.
            for (int i = 0; i < ObjectPointer; i++)
            {
                if (GameObjects[i] == null)
                {
                    // Selections 8 and 12 make circles. Selections 9 and 14 make rectangles pinned
                    // by a fixed revolute joint when not static. Selections 10 and 11 use the
                    // vector shape, pinned when not static. Any other selection makes an unpinned
                    // rectangle.
                    if (ButtonHandler.Buttons[0].cursel == 8)
                    {

                        GameObjects[i] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "circle", this);
                    }
                    else if (ButtonHandler.Buttons[0].cursel == 9)
                    {
                        GameObjects[i] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "rectangle", this);
                        if (isstatic == false)
                        {
                            // The fixed revolute joint anchors the body to a world point at its
                            // own position, so a dynamic object of this kind can only turn in
                            // place.
                            FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, GameObjects[i].body, GameObjects[i].body.Position);
                        }
                    }
                    else if (ButtonHandler.Buttons[0].cursel == 10)
                    {
                        GameObjects[i] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "vector", this);
                        if (isstatic == false)
                        {
                            // The anchor is offset from the body: position minus (72, -36) is 72
                            // units lower in X and 36 higher in Y. For example, a body at (200,
                            // 100) is pinned at (128, 136).
                            FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, GameObjects[i].body, GameObjects[i].body.Position - new Vector2(72.0f, -36.0f));
                        }
                    }
                    else if (ButtonHandler.Buttons[0].cursel == 11)
                    {
                        GameObjects[i] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "vector", this);
                        if (isstatic == false)
                        {
                            FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, GameObjects[i].body, GameObjects[i].body.Position);
                        }
                    }
                    else if (ButtonHandler.Buttons[0].cursel == 12)
                    {
                        GameObjects[i] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "circle", this);
                    }
                    else if (ButtonHandler.Buttons[0].cursel == 14)
                    {
                        GameObjects[i] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "rectangle", this);
                        if (isstatic == false)
                        {
                            FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, GameObjects[i].body, GameObjects[i].body.Position);
                        }
                    }
                    else
                    {
                        GameObjects[i] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "rectangle", this);
                    }
                    // Shared physics setup for every placed object. Friction 0.4 is the default
                    // that the tag rules below may raise.
                    GameObjects[i].body.LinearDragCoefficient = 0.1f;
                    GameObjects[i].body.RotationalDragCoefficient = 1.0f;
                    GameObjects[i].Col.FrictionCoefficient = 0.4f;
                    // Tags mark the collision geometry by kind: 13, 14 and 15 get "spicks" and
                    // friction 1.0, 16, 19 and 21 get "mettlebox", and 17 and 18 get "woodbox". No
                    // tag is set here for other selections.
                    if (ButtonHandler.Buttons[0].cursel == 13 | ButtonHandler.Buttons[0].cursel == 14 | ButtonHandler.Buttons[0].cursel == 15)
                    {
                        GameObjects[i].Col.Tag = "spicks";
                        GameObjects[i].Col.FrictionCoefficient = 1.0f;
                    }

                    if (ButtonHandler.Buttons[0].cursel == 16 | ButtonHandler.Buttons[0].cursel == 21 | ButtonHandler.Buttons[0].cursel == 19)
                    {
                        GameObjects[i].Col.Tag = "mettlebox";
                    }
                    if (ButtonHandler.Buttons[0].cursel == 17 | ButtonHandler.Buttons[0].cursel == 18)
                    {
                        GameObjects[i].Col.Tag = "woodbox";
                    }
                    // Mass is the object's area divided by 150, then rounded: a 60 by 30 object
                    // gets 1800 / 150 = 12, and areas of 75 or less round to 0. Moment of inertia
                    // uses the solid-rectangle formula, mass times (width squared plus height
                    // squared) over 12, giving 12 × (3600 + 900) / 12 = 4500 for that object.
                    GameObjects[i].body.Mass = (float)Math.Round(((GameObjects[i].size.X * GameObjects[i].size.Y) / 150));
                    GameObjects[i].body.MomentOfInertia = (GameObjects[i].body.Mass * ((GameObjects[i].size.X * GameObjects[i].size.X) + (GameObjects[i].size.Y * GameObjects[i].size.Y))) / 12;

                    // Stops at the first reused slot so that only one object is placed.
                    foundspace = true;

                    break;
                }
            }

            // Append path, taken only when no hole exists and the array still has room.
            // ObjectPointer is raised after setup so the new object falls within the range that
            // every loop scans.
            if (foundspace == false && ObjectPointer < MaxObjects)
            {
                if (ButtonHandler.Buttons[0].cursel == 8)
                {
                    GameObjects[ObjectPointer] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "circle", this);
                }
                else if (ButtonHandler.Buttons[0].cursel == 9)
                {
                    GameObjects[ObjectPointer] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "rectangle", this);
                    if (isstatic == false)
                    {
                        FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, GameObjects[ObjectPointer].body, GameObjects[ObjectPointer].body.Position);
                    }
                }
                else if (ButtonHandler.Buttons[0].cursel == 10)
                {
                    GameObjects[ObjectPointer] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "vector", this);
                    if (isstatic == false)
                    {
                        FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, GameObjects[ObjectPointer].body, GameObjects[ObjectPointer].body.Position - new Vector2(72.0f, -36.0f));
                    }
                }
                else if (ButtonHandler.Buttons[0].cursel == 11)
                {
                    GameObjects[ObjectPointer] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "vector", this);
                    if (isstatic == false)
                    {
                        FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, GameObjects[ObjectPointer].body, GameObjects[ObjectPointer].body.Position);
                    }
                }
                else if (ButtonHandler.Buttons[0].cursel == 12)
                {
                    GameObjects[ObjectPointer] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "circle", this);
                }
                else if (ButtonHandler.Buttons[0].cursel == 14)
                {
                    GameObjects[ObjectPointer] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "rectangle", this);
                    if (isstatic == false)
                    {
                        FarseerGames.FarseerPhysics.Factories.JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, GameObjects[ObjectPointer].body, GameObjects[ObjectPointer].body.Position);
                    }
                }
                else
                {
                    GameObjects[ObjectPointer] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "rectangle", this);
                }
                GameObjects[ObjectPointer].body.LinearDragCoefficient = 0.1f;
                GameObjects[ObjectPointer].body.RotationalDragCoefficient = 1.0f;
                GameObjects[ObjectPointer].Col.FrictionCoefficient = 0.4f;
                if (ButtonHandler.Buttons[0].cursel == 13 | ButtonHandler.Buttons[0].cursel == 14 | ButtonHandler.Buttons[0].cursel == 15)
                {
                    GameObjects[ObjectPointer].Col.Tag = "spicks";
                    GameObjects[ObjectPointer].Col.FrictionCoefficient = 1.0f;
                }
                if (ButtonHandler.Buttons[0].cursel == 16 | ButtonHandler.Buttons[0].cursel == 21 | ButtonHandler.Buttons[0].cursel == 19)
                {
                    GameObjects[ObjectPointer].Col.Tag = "mettlebox";
                }
                if (ButtonHandler.Buttons[0].cursel == 17 | ButtonHandler.Buttons[0].cursel == 18)
                {
                    GameObjects[ObjectPointer].Col.Tag = "woodbox";
                }
                GameObjects[ObjectPointer].body.Mass = (float)Math.Round(((GameObjects[ObjectPointer].size.X * GameObjects[ObjectPointer].size.Y) / 150));
                GameObjects[ObjectPointer].body.MomentOfInertia = (GameObjects[ObjectPointer].body.Mass * ((GameObjects[ObjectPointer].size.X * GameObjects[ObjectPointer].size.X) + (GameObjects[ObjectPointer].size.Y * GameObjects[ObjectPointer].size.Y))) / 12;

                ObjectPointer++;
            }
        }
        /// <summary>
        /// Creates a rolling stone at the mouse's game-world position, using the same rule of
        /// reusing a hole or else appending. rollingstonepointer grows only on append.
        /// </summary>
        public void AddRollingStone()
        {
            bool foundspace = false;
            for (int i = 0; i < rollingstonepointer; i++)
            {
                if (GameRollingStones[i] == null)
                {
                    GameRollingStones[i] = new RollingStoneClass(this, gameMouse.RealGamePos);
                    foundspace = true;
                    break;
                }
            }

            // The cap is MaxRollingStones, the length of GameRollingStones.
            if (foundspace == false && rollingstonepointer < MaxRollingStones)
            {
                GameRollingStones[rollingstonepointer] = new RollingStoneClass(this, gameMouse.RealGamePos);
                rollingstonepointer++;
            }
        }
        /// <summary>
        /// Applies the same slot rule to soldiers placed at the mouse position. If SolderPointer
        /// has reached MaxSolders and there are no holes, nothing is added.
        /// </summary>
        public void AddSolder()
        {
            bool foundspace = false;
            for (int i = 0; i < SolderPointer; i++)
            {
                if (GameSolders[i] == null)
                {
                    GameSolders[i] = new EnimyPlayerClass(this, gameMouse.RealGamePos);
                    foundspace = true;
                    break;
                }
            }

            if (foundspace == false && SolderPointer < MaxSolders)
            {
                GameSolders[SolderPointer] = new EnimyPlayerClass(this, gameMouse.RealGamePos);
                SolderPointer++;
            }
        }
        /// <summary>
        /// Places a backdrop so the chosen texture, indexed by Buttons[5].cursel, is centred on the
        /// mouse by subtracting half its width and height. For example, a 200 by 100 texture with
        /// the mouse at (500, 300) is placed at (400, 250). Integer halving drops the odd pixel of
        /// odd sizes.
        /// </summary>
        public void AddBackdrop()
        {
            bool foundspace = false;
            for (int i = 0; i < BackdropPointer; i++)
            {
                if (GameBackDrops[i] == null)
                {
                    foundspace = true;
                    GameBackDrops[i] = new backdropclass(1f, gameMouse.RealGamePos - new Vector2(TexturePack.BackDropTextures[ButtonHandler.Buttons[5].cursel].Width / 2, TexturePack.BackDropTextures[ButtonHandler.Buttons[5].cursel].Height / 2), ButtonHandler.Buttons[5].cursel);
                    break;
                }
            }

            if (foundspace == false && BackdropPointer < MaxBackDrops)
            {
                GameBackDrops[BackdropPointer] = new backdropclass(1f, gameMouse.RealGamePos - new Vector2(TexturePack.BackDropTextures[ButtonHandler.Buttons[5].cursel].Width / 2, TexturePack.BackDropTextures[ButtonHandler.Buttons[5].cursel].Height / 2), ButtonHandler.Buttons[5].cursel);
                BackdropPointer++;
            }
        }
        /// <summary>
        /// Removes every selected item of every kind in one pass. Objects, switches, turrets and
        /// rolling stones have their body and geometry removed from physicsSimulator before the
        /// slot is nulled, so the simulation stops acting on them. Gravity fields, teleporters,
        /// backdrops, regions and soldiers are only nulled. No pointer is lowered, so each loop
        /// that scans up to a pointer must skip null entries, and the Add methods refill these
        /// holes first.
        /// </summary>
        public void DeleteObject()
        {
            for (int i = 0; i < ObjectPointer; i++)
            {
                if (GameObjects[i] != null)
                {
                    if (GameObjects[i].Selected)
                    {
                        physicsSimulator.Remove(GameObjects[i].body);
                        physicsSimulator.Remove(GameObjects[i].Col);
                        GameObjects[i] = null;
                    }
                }
            }
            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] != null)
                {
                    if (GameGravityFields[i].Selected)
                    {
                        GameGravityFields[i] = null;
                    }
                }
            }
            for (int i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] != null)
                {
                    if (GameSwitchs[i].Selected)
                    {
                        physicsSimulator.Remove(GameSwitchs[i].body);
                        physicsSimulator.Remove(GameSwitchs[i].Col);
                        GameSwitchs[i] = null;
                    }
                }
            }
            for (int i = 0; i < TeleporterPointer; i++)
            {
                if (GameTeleporters[i] != null)
                {
                    if (GameTeleporters[i].Selected)
                    {
                        GameTeleporters[i] = null;
                    }
                }
            }
            for (int i = 0; i < BackdropPointer; i++)
            {
                if (GameBackDrops[i] != null)
                {
                    if (GameBackDrops[i].Selected)
                    {
                        GameBackDrops[i] = null;
                    }
                }
            }
            for (int i = 0; i < TurretPointer; i++)
            {
                if (GameTurrets[i] != null)
                {
                    if (GameTurrets[i].Selected)
                    {
                        physicsSimulator.Remove(GameTurrets[i].TurretGunBody);
                        physicsSimulator.Remove(GameTurrets[i].TurretGunCol);
                        GameTurrets[i] = null;
                    }
                }
            }
            for (int i = 0; i < rollingstonepointer; i++)
            {
                if (GameRollingStones[i] != null)
                {
                    if (GameRollingStones[i].Selected)
                    {
                        physicsSimulator.Remove(GameRollingStones[i].body);
                        physicsSimulator.Remove(GameRollingStones[i].Col);
                        GameRollingStones[i] = null;
                    }
                }
            }
            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] != null)
                {
                    if (GameRegions[i].Selected)
                    {
                        GameRegions[i] = null;
                    }
                }
            }
            for (int i = 0; i < SolderPointer; i++)
            {
                if (GameSolders[i] != null)
                {
                    if (GameSolders[i].Selected)
                    {
                        GameSolders[i] = null;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a gravity field whose rectangle is the size of ButtonHandler.TaskBar, centred on
        /// the mouse, with the vector (0, -9.81). The mouse position is truncated to int before the
        /// halves are subtracted. For example, a 100 by 60 task bar with the mouse at (300, 200)
        /// gives a rectangle at (250, 170) sized 100 by 60.
        /// </summary>
        public void AddGravityField()
        {
            bool foundspace = false;
            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] == null)
                {
                    GameGravityFields[i] = new GravityFieldClass(new Rectangle((int)gameMouse.RealGamePos.X - (ButtonHandler.TaskBar.Width / 2), (int)gameMouse.RealGamePos.Y - (ButtonHandler.TaskBar.Height / 2), ButtonHandler.TaskBar.Width, ButtonHandler.TaskBar.Height), new Vector2(0.0f, -9.81f), true);
                    foundspace = true;
                    break;
                }
            }

            if (foundspace == false && gravityfieldpointer < MaxGravityFields)
            {
                GameGravityFields[gravityfieldpointer] = new GravityFieldClass(new Rectangle((int)gameMouse.RealGamePos.X - (ButtonHandler.TaskBar.Width / 2), (int)gameMouse.RealGamePos.Y - (ButtonHandler.TaskBar.Height / 2), ButtonHandler.TaskBar.Width, ButtonHandler.TaskBar.Height), new Vector2(0.0f, -9.81f), true);
                gravityfieldpointer++;
            }
        }
        /// <summary>
        /// Adds a switch at the mouse position, turned by the editor's current
        /// ButtonHandler.Rotation, using the same hole-then-append rule capped by MaxSwitches.
        /// </summary>
        public void AddSwitch()
        {
            bool foundspace = false;
            for (int i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] == null)
                {
                    GameSwitchs[i] = new SwitchesClass(this, new Vector2(gameMouse.RealGamePos.X, gameMouse.RealGamePos.Y), ButtonHandler.Rotation);
                    foundspace = true;
                    break;
                }
            }

            if (foundspace == false && SwitchPointer < MaxSwitches)
            {
                GameSwitchs[SwitchPointer] = new SwitchesClass(this, new Vector2(gameMouse.RealGamePos.X, gameMouse.RealGamePos.Y), ButtonHandler.Rotation);
                SwitchPointer++;
            }
        }
        /// <summary>
        /// Adds a teleporter whose rectangle has TeleporterTexture's size and is centred on the
        /// mouse. The subtraction is done in float and then truncated: mouse X 100.7 with a 64-wide
        /// texture gives (int)(100.7 - 32) = 68.
        /// </summary>
        public void AddTeleporters()
        {
            bool foundspace = false;
            for (int i = 0; i < TeleporterPointer; i++)
            {
                if (GameTeleporters[i] == null)
                {
                    GameTeleporters[i] = new TeliporterClass(new Rectangle((int)(gameMouse.RealGamePos.X - TeleporterTexture.Width / 2), (int)(gameMouse.RealGamePos.Y - TeleporterTexture.Height / 2), TeleporterTexture.Width, TeleporterTexture.Height), this);
                    foundspace = true;
                    break;
                }
            }

            if (foundspace == false && TeleporterPointer < MaxTeleporters)
            {
                GameTeleporters[TeleporterPointer] = new TeliporterClass(new Rectangle((int)(gameMouse.RealGamePos.X - TeleporterTexture.Width / 2), (int)(gameMouse.RealGamePos.Y - TeleporterTexture.Height / 2), TeleporterTexture.Width, TeleporterTexture.Height), this);
                TeleporterPointer++;
            }
        }
        /// <summary>
        /// Sets the start location for player 1 or 2 so the start marker is centred on the mouse,
        /// and records that the start exists; any other id changes nothing. Both players are offset
        /// by Player1StartLocTexture's size. Player1StartLoc is where a game-mode map load places
        /// the player.
        /// </summary>
        public void AddStartLoc(byte Playerid)
        {
            if (Playerid == 1)
            {
                Player1StartLoc = new Vector2(gameMouse.RealGamePos.X - (Player1StartLocTexture.Width / 2), gameMouse.RealGamePos.Y - (Player1StartLocTexture.Height / 2));
                HaveStartLocPlayer1 = true;
            }
            if (Playerid == 2)
            {
                Player2StartLoc = new Vector2(gameMouse.RealGamePos.X - (Player1StartLocTexture.Width / 2), gameMouse.RealGamePos.Y - (Player1StartLocTexture.Height / 2));
                HaveStartLocPlayer2 = true;
            }
        }
        /// <summary>
        /// Adds a turret at the mouse position under the hole-then-append rule capped by
        /// MaxTurrets. The snapshots store only its gun body position.
        /// </summary>
        public void AddTurret()
        {
            bool foundspace = false;
            for (int i = 0; i < TurretPointer; i++)
            {
                if (GameTurrets[i] == null)
                {
                    GameTurrets[i] = new Turretclass(this, gameMouse.RealGamePos);
                    foundspace = true;
                    break;
                }
            }

            if (foundspace == false && TurretPointer < MaxTurrets)
            {
                GameTurrets[TurretPointer] = new Turretclass(this, gameMouse.RealGamePos);
                TurretPointer++;
            }
        }
        /// <summary>
        /// Adds a region at the mouse position with 0 as its first constructor argument, under the
        /// same slot rule capped by MaxRegions. Regions are captured only in checkpoints.
        /// </summary>
        public void AddRegion()
        {
            bool foundspace = false;
            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] == null)
                {
                    GameRegions[i] = new RegionClass(0, gameMouse.RealGamePos, this);
                    foundspace = true;
                    break;
                }
            }

            if (foundspace == false && RegionPointer < MaxRegions)
            {
                GameRegions[RegionPointer] = new RegionClass(0, gameMouse.RealGamePos, this);
                RegionPointer++;
            }
        }
        #endregion
        #region "Rectangle Helper Functions"
        /// <summary>
        /// Builds a rectangle at pos with the texture's width and height. The position is truncated
        /// toward zero, so (10.9, -3.7) becomes (10, -3).
        /// </summary>
        private Rectangle GetRect(Vector2 pos, Texture2D tx)
        {
            return new Rectangle((int)pos.X, (int)pos.Y, tx.Width, tx.Height);
        }
        #endregion
    }
}
