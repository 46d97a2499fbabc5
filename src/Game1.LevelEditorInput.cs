/*
 * Handles level-editor input once per call: keyboard shortcuts and gamepad controls save, list and
 * load levels, start a blank level, switch to test play, and change the settings of whichever
 * editor items are selected. Single-press actions compare kb and Pad1 with lastkb and LastPad1, so
 * those pairs must hold this frame's and the previous frame's states when it runs. The file
 * commands go through DeviceHander's storage device and the Guide keyboard, and pass results on
 * through flags such as LoadFromFile and LoadAMapFile. Editing runs only while LeftControl is up
 * and walks the shared pointer-bounded arrays of objects, fields, switches, regions, backdrops,
 * turrets and teleporters.
 */
#region Using Statements
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

#endregion

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The GameTime is used only for the save message. Each block below tests its own input, so
        /// several actions can fire in the same call, and the order matters where blocks share keys
        /// or flags.
        /// </summary>
        public void LevelEditorInputHandler(ref GameTime time)
        {
            // Clearing SaveCompleate before writing means the message is written once each time
            // the flag is raised, not on every frame.
            if (SaveCompleate == true)
            {
                SaveCompleate = false;
                OutputHandler.WriteMsg("Save Complete", ref time, Color.White, true);
            }

            // Ctrl+S fires on the frame S goes down, or whenever leveleditosavereq is set.
            if ((kb.IsKeyDown(Keys.LeftControl) & kb.IsKeyDown(Keys.S) & lastkb.IsKeyUp(Keys.S)) || leveleditosavereq == true)
            {
                // The request flag is cleared at once, so a save that cannot start below, with no
                // device or with the Guide already open, is dropped rather than retried on later
                // frames.
                leveleditosavereq = false;
                // The on-screen keyboard cannot be opened while the Guide is showing, so the save
                // is skipped in that case; a storage device must also be present.
                if (DeviceHander.MainDevice != null && Guide.IsVisible == false)
                {
                    if (leveleditorcurrentfilename == null)
                    {
                        // A level with no name yet gets a default made from the gamertag signed in
                        // on ProfileOne's controller followed by "level", e.g. gamertag Player
                        // becomes "Playerlevel".
                        leveleditorcurrentfilename = Gamer.SignedInGamers[ProfileOne.Controler].Gamertag + "level";
                    }
                    // Opens the on-screen keyboard with the current name filled in; the entered
                    // text arrives asynchronously in GetKeyboardInput, so whatever follows the
                    // naming happens from that callback and not in this frame.
                    Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Level Name", "Please enter the name for your level", leveleditorcurrentfilename, new AsyncCallback(GetKeyboardInput), null);
                }
            }

            // Ctrl+L or leveleditorloadreq lists the saved levels; the load itself happens in the
            // LoadAMapFile block below once that flag and filenumberselected are set.
            if ((kb.IsKeyDown(Keys.LeftControl) & kb.IsKeyDown(Keys.L) & lastkb.IsKeyUp(Keys.L)) || leveleditorloadreq == true)
            {
                leveleditorloadreq = false;

                // Any exception from opening the container or reading its folder lands in the
                // catch and is reported as having no levels to load.
                try
                {
                    // Listing only runs when GotDevice equals 2 and a device object exists;
                    // otherwise nothing is shown, because the request flag has already been
                    // cleared.
                    if (DeviceHander.GotDevice == 2)
                    {
                        if (DeviceHander.MainDevice != null)
                        {
                            //Get the files from the container
                            StorageContainer container = DeviceHander.MainDevice.OpenContainer("Levels");

                            // Only files ending in .map are listed, and the shared filenames array
                            // is replaced. Directory.GetFiles returns full paths, which the loop
                            // below cuts down.
                            filenames = Directory.GetFiles(container.Path, "*.map");
                            for (int i = 0; i < filenames.Length; i++)
                            {
                                // Keeps the file name; the load and the delete join it to the
                                // container path.
                                filenames[i] = Path.GetFileName(filenames[i]);
                            }

                            // The container is disposed as soon as the names have been copied out,
                            // since only the names are needed from here on.
                            container.Dispose();
                            // LoadFromFile is raised only when at least one level file exists, so
                            // an empty folder shows an error instead of going on with an empty
                            // list.
                            if (filenames.Length > 0)
                            {
                              LoadFromFile = true;
                            }
                            else
                            {
                                MessageBoxHander.NewMsg("Error", "There are no levels to load");
                            }
                        }
                        
                    }

                }
                catch
                {
                    MessageBoxHander.NewMsg("Error", "There are no levels to load");
                }
            }

            // LoadAMapFile hands over the file choice. filenumberselected indexes the filenames
            // array filled by the Ctrl+L block; a negative value skips the load but still closes
            // the in-game menu.
            if(LoadAMapFile)
            {
                LoadAMapFile = false;
                InGameMenu = false;
                if (filenumberselected >= 0)
                {
                    // Loads the chosen name from the listing, with the same two boolean arguments
                    // as the blank-level load below.
                    LevelSavingLoading.Load(filenames[filenumberselected], true, false);
                }
                // Copying the current states into lastkb and LastPad1 makes every later press
                // check in this call see the keys as already held, so a key or button used to
                // confirm the choice cannot also trigger an edit in the same frame.
                lastkb = kb;
                LastPad1 = Pad1;
                if (filenumberselected >= 0)
                {
                    // The file's name becomes the editable name, so the next save offers it. The
                    // first four characters are also kept in xboxsubstring.
                    leveleditorcurrentfilename = filenames[filenumberselected];
                    // Substring(0, 4) needs a file name at least four characters long, e.g.
                    // "Playerlevel.map" gives "Play".
                    xboxsubstring = filenames[filenumberselected].Substring(0, 4);
                }
            }

            // Ctrl+N, like the save, needs a storage device; it loads an empty name, which by the
            // inline comment makes a new level.
            if (kb.IsKeyDown(Keys.LeftControl) & kb.IsKeyDown(Keys.N) & lastkb.IsKeyUp(Keys.N) & DeviceHander.MainDevice != null) // creates a new level and set it up so
            {
                LevelSavingLoading.Load("", true, false);//creates a new level
                // Clearing the name makes the next Ctrl+S fall back to the gamertag default.
                leveleditorcurrentfilename = null;
            }

            // All remaining controls run only with LeftControl up, so Ctrl+S does not also lower
            // friction or gravity through the plain S branch further down.
            if(kb.IsKeyUp(Keys.LeftControl))
            {
               

                // T or a fresh press of Back starts test play; Back must have been Released on the
                // previous frame, so holding it does not start play again.
                if ((kb.IsKeyDown(Keys.T) & lastkb.IsKeyUp(Keys.T)) || (Pad1.Buttons.Back == ButtonState.Pressed && LastPad1.Buttons.Back == ButtonState.Released))
                {
                    // A start location equal to Vector2.Zero counts as no start, so a start placed
                    // exactly at the origin is rejected the same way.
                    if (Player1StartLoc == Vector2.Zero)
                    {
                        MessageBoxHander.NewMsg("Error", "You must have a start location", "to test the level");
                    }
                    else
                    {
                        // Switches to game mode and resets the player body before CreateLevelStart
                        // runs: enabled, moved to the start, health set to 100 and rotation set to
                        // 0.
                        GameMode = true;

                        Player1.body.Enabled = true;
                        Player1.body.Position = Player1StartLoc;
                        Player1.Helth = 100;
                        Player1.body.Rotation = 0f;

                        CreateLevelStart();
                    }
                }

                // P flips PrintScreenMode once per press.
                if (kb.IsKeyDown(Keys.P) && lastkb.IsKeyUp(Keys.P))
                {
                    PrintScreenMode = !PrintScreenMode;
                }

               


                // deleteobj waits for a confirmation: A calls DeleteObject, B cancels, and both
                // clear the flag. This check sits above the Delete handler, so a flag raised in
                // this call is answered from the next call on.
                if (deleteobj == true)
                {
                    // Keyboard A counts while held, but pad A needs a fresh press. Keyboard A also
                    // shifts the gravity of selected rect fields in the A block further down, so
                    // confirming with it does both in the same frame.
                    if (kb.IsKeyDown(Keys.A) | (Pad1.IsButtonDown(Buttons.A) & LastPad1.IsButtonUp(Buttons.A)))
                    {
                        deleteobj = false;
                        DeleteObject();
                    }
                    if (kb.IsKeyDown(Keys.B) | (Pad1.IsButtonDown(Buttons.B) & LastPad1.IsButtonUp(Buttons.B)))
                    {
                        deleteobj = false;
                    }
                }

                // A fresh right click, ignored while an on-screen button is selected (buttonSelect
                // other than -1), links the selected items to whatever lies under the cursor in
                // game coordinates. Teleporters are tried first, then switches, then regions, and
                // telnumber doubles as a flag so that only the first kind that links is used.
                if (gameMouse.Rbutton == ButtonState.Pressed && gameMouse.lastRbutton == ButtonState.Released && ButtonHandler.buttonSelect == -1)
                {
                    //Link Teliporters, Links teliportes together
                    int telnumber = -1;
                    // Finds the first teleporter whose Rect holds the cursor; only indices below
                    // TeleporterPointer are searched, and null slots are skipped.
                    for (int i = 0; i < TeleporterPointer; i++)
                    {
                        if (GameTeleporters[i] != null && GameTeleporters[i].Rect.Contains((int)gameMouse.RealGamePos.X, (int)gameMouse.RealGamePos.Y))
                        {
                            telnumber = i;
                            break;
                        }
                    }
                    if(telnumber != -1)
                    {
                        // Every selected teleporter is pointed at the clicked one's index,
                        // including the clicked one itself if it is selected.
                        for(int i = 0; i < TeleporterPointer; i++)
                        {
                            if(GameTeleporters[i] != null && GameTeleporters[i].Selected)
                            {
                                GameTeleporters[i].LinkToTeliporter = telnumber;
                            }
                        }
                    }
                    //Link Switches
                    if (telnumber == -1)
                    {
                        for (int i = 0; i < SwitchPointer; i++)
                        {
                            if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                            {
                                // The search does not stop at a hit, so when gravity fields
                                // overlap under the cursor, each selected switch takes the one
                                // with the highest index.
                                for (int j = 0; j < gravityfieldpointer; j++)
                                {
                                    if (GameGravityFields[j] != null && GameGravityFields[j].rect.Contains((int)gameMouse.RealGamePos.X, (int)gameMouse.RealGamePos.Y))
                                    {
                                        GameSwitchs[i].gravityfieldid = j;
                                        // Zero here only marks that a link was made; it keeps the
                                        // region pass from running on the same click.
                                        telnumber = 0;
                                    }
                                }
                            }
                        }
                    }
                    //Link Regions
                    if (telnumber == -1)
                    {
                        for (int i = 0; i < RegionPointer; i++)
                        {
                            if (GameRegions[i] != null && GameRegions[i].Selected)
                            {
                                for (int j = 0; j < gravityfieldpointer; j++)
                                {
                                    if (GameGravityFields[j] != null && GameGravityFields[j].rect.Contains((int)gameMouse.RealGamePos.X, (int)gameMouse.RealGamePos.Y))
                                    {
                                        // The field index is stored through a byte cast, so an
                                        // index above 255 wraps, e.g. 300 becomes 44.
                                        GameRegions[i].idnumber = (byte)j;
                                        telnumber = 0;
                                    }
                                }
                            }
                        }
                    }
                }

                // Delete or Y only arms the confirmation; it counts while held, so holding it just
                // keeps deleteobj set.
                if (kb.IsKeyDown(Keys.Delete) || Pad1.Buttons.Y == ButtonState.Pressed)
                {
                    deleteobj = true;
                }

               

              


                // Space or a fresh D-pad up toggles Pan on each selected switch. The same D-pad
                // press also drives the teleporter reset and the RotateCam toggle further down, so
                // one pad press acts on all three kinds.
                if ((kb.IsKeyDown(Keys.Space) & lastkb.IsKeyUp(Keys.Space))
                    || (Pad1.DPad.Up == ButtonState.Pressed && LastPad1.DPad.Up == ButtonState.Released))
                {
                    for (int i = 0; i < SwitchPointer; i++)
                    {
                        if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                        {
                            GameSwitchs[i].Pan = !GameSwitchs[i].Pan;
                        }
                    }
                }

                // Stick up with the right trigger under 0.5, or the Up key, acts on every frame it
                // is held. Nothing sets the priority: selected objects get restitution first, and
                // only if none are selected do fields, switches, backdrops and turrets get a turn,
                // in that order.
                if((Pad1.ThumbSticks.Right.Y >= 0.2f && Pad1.Triggers.Right < 0.5f)  || kb.IsKeyDown(Keys.Up))
                {
                    bool Nothing = true;//Used to speed up alog if nothing is selected
                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null && GameObjects[i].Selected)
                        {
                            Nothing = false;
                            // Restitution rises by 0.01 per frame and is clamped at 1, e.g. 0.995
                            // becomes 1.005 and is then set back to 1.0.
                            GameObjects[i].Col.RestitutionCoefficient += 0.01f;
                            if(GameObjects[i].Col.RestitutionCoefficient > 1.0f)
                            {
                                GameObjects[i].Col.RestitutionCoefficient = 1.0f;
                            }
                        }
                    }
                    //if nothing is selected, edit gravity field size
                    if (Nothing)
                    {
                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                            {
                                // Only rectangular fields count as handled; a selected round field
                                // leaves Nothing set, so switches and the later kinds still get
                                // edited.
                                if (GameGravityFields[i].RectField)
                                {
                                    Nothing = false;
                                    // Height shrinks by 10 while it is above 10, e.g. 25 goes to
                                    // 15, then 5, and stops.
                                    if (GameGravityFields[i].rect.Height > 10)
                                    {
                                        GameGravityFields[i].rect.Height -= 10;
                                    }
                                }
                            }
                        }
                    }
                    //if nothing is selected, edit switch
                    if (Nothing)
                    {
                        for (int i = 0; i < SwitchPointer; i++)
                        {
                            if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                            {
                                Nothing = false;
                                // The timer grows by 10 per frame with no upper limit in this
                                // branch.
                                GameSwitchs[i].timer += 10f;
                            }
                        }
                    }

                    // Backdrop layers move one step per press: the key must have been up and the
                    // stick below 0.2 on the last frame. A disconnected pad reads its sticks as
                    // centred, so without a pad the keyboard press alone decides.
                    if ((lastkb.IsKeyUp(Keys.Up) && LastPad1.ThumbSticks.Right.Y < 0.2f))
                    { //Only happens once per press of the button
                        if (Nothing)
                        {
                            for (int i = 0; i < BackdropPointer; i++)
                            {
                                if (GameBackDrops[i] != null && GameBackDrops[i].Selected)
                                {
                                    Nothing = false;
                                    // Only layers below 1.5 step up, and each step also shifts Pos
                                    // by a tenth of the camera position; the Down step takes the
                                    // same amount back off.
                                    if (GameBackDrops[i].Layer < 1.5f)
                                    {
                                        GameBackDrops[i].Pos += Player1Camera.pos * 0.1f;
                                        //Backdrops far away are computed as if 0.1 for performence, can cuase glithes
                                        //and will cause a offset, jsut add some more
                                        if (GameBackDrops[i].Layer >= 1f)
                                        {
                                            // From layer 1 upward the step is only 0.0001, so e.g.
                                            // 0.9 steps to 1.0, then 1.0001, 1.0002 and so on, and
                                            // the 1.5 cap is far off.
                                            GameBackDrops[i].Layer += 0.0001f; //Just to fix any possible glithes
                                        }
                                        else
                                        {
                                            GameBackDrops[i].Layer += 0.1f;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (Nothing)
                    {
                        for (int i = 0; i < TurretPointer; i++)
                        {
                            if (GameTurrets[i] != null && GameTurrets[i].Selected)
                            {
                                Nothing = false;
                                // TargetArea grows by 1 per frame up to 1000; the Down branch
                                // lowers it to a floor of 10.
                                if (GameTurrets[i].TargetArea < 1000)
                                {
                                    GameTurrets[i].TargetArea++;
                                }
                            }
                        }
                    }


                }

                // Mirror of the Up branch with the same priority chain: it lowers restitution,
                // grows rect field height, lowers switch timers, steps backdrop layers down and
                // shrinks turret range.
                if ((Pad1.ThumbSticks.Right.Y <= -0.2f && Pad1.Triggers.Right < 0.5f) || kb.IsKeyDown(Keys.Down))
                {
                    bool Nothing = true;//Used to speed up alog if nothing is selected
                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null && GameObjects[i].Selected)
                        {
                            Nothing = false;
                            // Restitution falls by 0.01 per frame and is clamped at 0.
                            GameObjects[i].Col.RestitutionCoefficient -= 0.01f;
                            if (GameObjects[i].Col.RestitutionCoefficient < 0.0f)
                            {
                                GameObjects[i].Col.RestitutionCoefficient = 0.0f;
                            }
                        }
                    }



                    //if nothing is selected, edit gravity field size
                    if (Nothing)
                    {
                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected && GameGravityFields[i].RectField)
                            {
                                Nothing = false;
                                // Height grows by 10 while under 3000; the RectField test sits in
                                // the same condition here, and round fields still leave Nothing
                                // set.
                                if (GameGravityFields[i].rect.Height < 3000)
                                {
                                    GameGravityFields[i].rect.Height += 10;
                                }
                            }
                        }
                    }

                    //if nothing is selected, edit switch
                    if (Nothing)
                    {
                        for (int i = 0; i < SwitchPointer; i++)
                        {
                            if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                            {
                                Nothing = false;
                                // Subtracts 10 only while the timer is above zero, e.g. 30 goes to
                                // 20, 10, 0 and stops.
                                if (GameSwitchs[i].timer > 0)
                                {
                                    GameSwitchs[i].timer -= 10;
                                }
                            }
                        }
                    }




                    // One step per press, the mirror of the Up branch's press test.
                    if ((lastkb.IsKeyUp(Keys.Down) && LastPad1.ThumbSticks.Right.Y > -0.2f))
                    { //Only happens once per press of the button
                        if (Nothing)
                        {
                            for (int i = 0; i < BackdropPointer; i++)
                            {
                                if (GameBackDrops[i] != null && GameBackDrops[i].Selected)
                                {
                                    Nothing = false;
                                    //doing this to (0.1f) will cause glithes
                                    if (GameBackDrops[i].Layer > 0.1)
                                    {
                                        // Steps down only while Layer is above 0.1 and takes back
                                        // the Pos shift that the Up step added.
                                        GameBackDrops[i].Pos -= Player1Camera.pos * 0.1f;
                                        GameBackDrops[i].Layer -= 0.1f;
                                    }

                                }
                            }
                        }
                    }

                    if (Nothing)
                    {
                        for (int i = 0; i < TurretPointer; i++)
                        {
                            if (GameTurrets[i] != null && GameTurrets[i].Selected)
                            {
                                Nothing = false;
                                // Lowers TargetArea by one per frame only while it is above 10, so
                                // it stays at 10 or more.
                                if (GameTurrets[i].TargetArea > 10)
                                {
                                    GameTurrets[i].TargetArea--;
                                }
                            }
                        }
                    }




                }

                // Stick right with the trigger under 0.5, or the Right key. For selected objects
                // the effect depends on the body: static bodies turn and dynamic bodies gain mass.
                if ((Pad1.ThumbSticks.Right.X >= 0.2f && Pad1.Triggers.Right < 0.5f) || kb.IsKeyDown(Keys.Right))
                {
                   
                    bool Nothing = true;//Used to speed up alog if nothing is selected
                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null && GameObjects[i].Selected)
                        {
                            Nothing = false;
                            if (GameObjects[i].body.IsStatic == true)
                            {
                                // Without a pad the full 0.05 radian step applies on each frame;
                                // with one, the step is scaled by the stick, which is at least 0.2
                                // here, e.g. deflection 0.5 gives 0.025.
                                if (Pad1.IsConnected == false)
                                {
                                    GameObjects[i].body.Rotation += 0.05f;
                                }
                                else
                                {
                                    GameObjects[i].body.Rotation += 0.05f * Pad1.ThumbSticks.Right.X;
                                }
                            }
                            else
                            {
                                if (Pad1.IsConnected == false)// Normal Keyboard.
                                {
                                    GameObjects[i].body.Mass += 0.5f;
                                }
                                else// With the gemapad, the arrow keys are ment to be used
                                {
                                    GameObjects[i].body.Mass += 0.5f * Pad1.ThumbSticks.Right.X;
                                }
                                // The moment of inertia is worked out again from mass and size, as
                                // for a solid rectangle, m*(w*w + h*h)/12, e.g. mass 2 and size 40
                                // by 20 give 2 * 2000 / 12, about 333.3.
                                GameObjects[i].body.MomentOfInertia = ((GameObjects[i].body.Mass * ((GameObjects[i].size.X * GameObjects[i].size.X) + (GameObjects[i].size.Y * GameObjects[i].size.Y)))) / 12;
                            }
                            
                        }
                    }

                    if (Nothing)
                    {
                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                            {
                                Nothing = false;
                                // Width grows while under 8000, by 10 per frame on the keyboard
                                // or, with a pad, by the scaled stick cut to an int, e.g.
                                // deflection 0.25 gives (int)2.5 = 2.
                                if (Pad1.IsConnected == false)
                                {
                                    if (GameGravityFields[i].rect.Width < 8000)
                                    {
                                        GameGravityFields[i].rect.Width += 10;
                                    }
                                }
                                else
                                {
                                    if (GameGravityFields[i].rect.Width < 8000)
                                    {
                                        GameGravityFields[i].rect.Width += (int)(10f * Pad1.ThumbSticks.Right.X);
                                    }
                                }

                                
                            }
                        }
                    }


                    if (Nothing)
                    {
                        for (int i = 0; i < RegionPointer; i++)
                        {
                            if (GameRegions[i] != null && GameRegions[i].Selected)
                            {
                                Nothing = false;
                                // Region ids change once per press: the Right key must have been
                                // up and the stick under 0.2 on the last frame.
                                if (lastkb.IsKeyUp(Keys.Right) && (LastPad1.ThumbSticks.Right.X < 0.2f))
                                {
                                    GameRegions[i].idnumber += 1;
                                }
                            }
                        }
                    }



                }

                // Mirror of the Right branch. The pad steps negate the stick, which is at most
                // -0.2 here, so each step keeps the right sign, e.g. X = -0.6 takes off 0.03
                // radians.
                if ((Pad1.ThumbSticks.Right.X <= -0.2f && Pad1.Triggers.Right < 0.5f) || kb.IsKeyDown(Keys.Left))
                {
                    
                    bool Nothing = true; //for performence
                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null && GameObjects[i].Selected)
                        {
                            Nothing = false;
                            if (GameObjects[i].body.IsStatic == true)
                            {
                                if (Pad1.IsConnected == false)// normal kb
                                {
                                    GameObjects[i].body.Rotation -= 0.05f;
                                }
                                else
                                {
                                    GameObjects[i].body.Rotation -= 0.05f * -Pad1.ThumbSticks.Right.X;
                                }
                            }
                            else if (GameObjects[i].body.Mass > 1f)
                            {
                                // Mass only drops while above 1, e.g. 1.3 falls to 0.8 in one
                                // keyboard step and then stays there.
                                if (Pad1.IsConnected == false)//normal kb
                                {
                                    GameObjects[i].body.Mass -= 0.5f;
                                }
                                else
                                {
                                    GameObjects[i].body.Mass -= 0.5f * -Pad1.ThumbSticks.Right.X;
                                }
                                // Same rectangle formula as the Right branch, so the inertia
                                // follows the new mass.
                                GameObjects[i].body.MomentOfInertia = ((GameObjects[i].body.Mass * ((GameObjects[i].size.X * GameObjects[i].size.X) + (GameObjects[i].size.Y * GameObjects[i].size.Y)))) / 12;
                            }

                           
                        }
                    }

                    if (Nothing)
                    {
                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                            {
                                Nothing = false; 
                                //Prevents gravtiy field from dissapearing
                                if (GameGravityFields[i].rect.Width > 10)
                                {
                                    // Width shrinks only while above 10; a keyboard step from 15
                                    // leaves 5.
                                    if (Pad1.IsConnected == false)//normal kb
                                    {
                                        GameGravityFields[i].rect.Width -= 10;
                                    }
                                    else
                                    {
                                        GameGravityFields[i].rect.Width -= (int)(10f * -Pad1.ThumbSticks.Right.X);
                                    }
                                }

                                
                            }
                        }
                    }

                    if (Nothing)
                    {
                        for (int i = 0; i < RegionPointer; i++)
                        {
                            if (GameRegions[i] != null && GameRegions[i].Selected)
                            {
                                Nothing = false;
                                // Lowered once per press and only while above 0, so the id stops
                                // at 0.
                                if (lastkb.IsKeyUp(Keys.Left) && (LastPad1.ThumbSticks.Right.X > -0.2f) && GameRegions[i].idnumber > 0)
                                {
                                    GameRegions[i].idnumber -= 1;
                                }
                                if (GameRegions[i].idnumber < 0)
                                {
                                    GameRegions[i].idnumber = 0;
                                }
                            }
                        }
                    }



                }

                // W, or stick up with the trigger past 0.5, raises the friction of selected
                // objects. With none selected it edits fields instead: rect fields lower gravity.Y
                // by 0.1 per frame and round fields lose 0.1 strength.
                if (kb.IsKeyDown(Keys.W) || (Pad1.Triggers.Right > 0.5f && Pad1.ThumbSticks.Right.Y > 0.2f))
                {
                    bool Nothing = true;
                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null && GameObjects[i].Selected)
                        {
                            // Friction rises by 0.01 per frame, and the second test clamps any
                            // overshoot back to 1.
                            if (GameObjects[i].Col.FrictionCoefficient < 1.0f)
                            {
                                GameObjects[i].Col.FrictionCoefficient += 0.01f;
                            }
                            if (GameObjects[i].Col.FrictionCoefficient > 1f)
                            {
                                GameObjects[i].Col.FrictionCoefficient = 1f;
                            }
                            Nothing = false;
                        }
                    }
                    if (Nothing == true)
                    {
                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                            {
                                if (GameGravityFields[i].RectField == true)
                                {
                                    GameGravityFields[i].gravity.Y -= 0.1f;
                                    Nothing = false;
                                }
                                else //Not rect field
                                {
                                    // Strength drops only while positive; a value the last step
                                    // left below zero, e.g. 0.05 minus 0.1, is set to 0 on the
                                    // next frame.
                                    if (GameGravityFields[i].Strength > 0.0f)
                                    {
                                        GameGravityFields[i].Strength -= 0.1f;
                                    }
                                    else
                                    {
                                        GameGravityFields[i].Strength = 0f;
                                    }
                                }
                            }
                        }
                    }
                }
                // S, or stick down with the trigger held, mirrors W: friction falls to a floor of
                // 0, and for fields gravity.Y rises by 0.1, or strength grows by 0.1, per frame
                // with no upper limit.
                if (kb.IsKeyDown(Keys.S) || (Pad1.Triggers.Right > 0.5f && Pad1.ThumbSticks.Right.Y < -0.2f))
                {
                    bool Nothing = true;
                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null && GameObjects[i].Selected)
                        {

                            if (GameObjects[i].Col.FrictionCoefficient > 0.0f)
                            {
                                GameObjects[i].Col.FrictionCoefficient -= 0.01f;
                            }
                            if (GameObjects[i].Col.FrictionCoefficient < 0f)
                            {
                                GameObjects[i].Col.FrictionCoefficient = 0f;
                            }
                            Nothing = false;
                        }
                    }
                    if (Nothing == true)
                    {
                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                            {
                                if (GameGravityFields[i].RectField == true)
                                {
                                    GameGravityFields[i].gravity.Y += 0.1f;

                                }
                                else //Not rect field
                                {
                                    GameGravityFields[i].Strength += 0.1f;
                                }
                            }
                        }
                    }
                }
                // A and D, or the stick sideways with the trigger held, shift gravity.X of
                // selected rect fields by 0.1 per frame; round fields are left alone.
                if (kb.IsKeyDown(Keys.A) || (Pad1.Triggers.Right > 0.5f && Pad1.ThumbSticks.Right.X < -0.2f))
                {
                    for (int i = 0; i < gravityfieldpointer; i++)
                    {
                        if (GameGravityFields[i] != null && GameGravityFields[i].Selected && GameGravityFields[i].RectField == true)
                        {
                            GameGravityFields[i].gravity.X -= 0.1f;
                        }
                    }
                }
                if (kb.IsKeyDown(Keys.D) || (Pad1.Triggers.Right > 0.5f && Pad1.ThumbSticks.Right.X > 0.2f))
                {
                    for (int i = 0; i < gravityfieldpointer; i++)
                    {
                        if (GameGravityFields[i] != null && GameGravityFields[i].Selected && GameGravityFields[i].RectField == true)
                        {
                            GameGravityFields[i].gravity.X += 0.1f;
                        }
                    }
                }

                //Pae Celetor. Turns gravity field on an off
                if ((kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter)) || (Pad1.Buttons.X == ButtonState.Pressed))
                {
                    // The inner test makes pad X act once per press. An Enter press has to pass it
                    // as well, so Enter is ignored while pad X was held on the previous frame.
                    if(LastPad1.Buttons.X == ButtonState.Released)
                    {
                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                            {
                                // The same press toggles on for selected fields and StayOn for
                                // selected switches.
                                GameGravityFields[i].on = !GameGravityFields[i].on;
                            }
                        }
                        for (int i = 0; i < SwitchPointer; i++)
                        {
                            if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                            {
                                GameSwitchs[i].StayOn = !GameSwitchs[i].StayOn;
                            }
                        }
                    }
                }
                //Teliporters

                if ((kb.IsKeyDown(Keys.E) & lastkb.IsKeyUp(Keys.E))
                    || (Pad1.DPad.Up == ButtonState.Pressed && LastPad1.DPad.Up == ButtonState.Released))
                {
                    // E or a fresh D-pad up sets each selected teleporter's link to -2, and D4, D5
                    // and R below set -4, -5 and -3. These negative codes replace any teleporter
                    // index stored by a right-click link.
                    for (int i = 0; i < TeleporterPointer; i++)
                    {
                        if (GameTeleporters[i] != null && GameTeleporters[i].Selected)
                        {
                            GameTeleporters[i].LinkToTeliporter = -2;
                        }
                    }
                }

                if (kb.IsKeyDown(Keys.D4) & lastkb.IsKeyUp(Keys.D4))
                {
                    for (int i = 0; i < TeleporterPointer; i++)
                    {
                        if (GameTeleporters[i] != null && GameTeleporters[i].Selected)
                        {
                            GameTeleporters[i].LinkToTeliporter = -4;
                        }
                    }
                }
                if (kb.IsKeyDown(Keys.D5) & lastkb.IsKeyUp(Keys.D5))
                {
                    for (int i = 0; i < TeleporterPointer; i++)
                    {
                        if (GameTeleporters[i] != null && GameTeleporters[i].Selected)
                        {
                            GameTeleporters[i].LinkToTeliporter = -5;
                        }
                    }
                }
                if (kb.IsKeyDown(Keys.R) & lastkb.IsKeyUp(Keys.R))
                {
                    for (int i = 0; i < TeleporterPointer; i++)
                    {
                        if (GameTeleporters[i] != null && GameTeleporters[i].Selected)
                        {
                            GameTeleporters[i].LinkToTeliporter = -3;
                        }
                    }
                }//id change end
                //c cahnge
                if ((kb.IsKeyDown(Keys.C) & lastkb.IsKeyUp(Keys.C))
                    || (Pad1.DPad.Up == ButtonState.Pressed && LastPad1.DPad.Up == ButtonState.Released))
                {
                    // C or a fresh D-pad up toggles RotateCam on the selected fields.
                    for (int i = 0; i < gravityfieldpointer; i++)
                    {
                        if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                        {
                            GameGravityFields[i].RotateCam = !GameGravityFields[i].RotateCam;
                        }
                    }
                }
                // X and Y toggle the axis locks of the selected backdrops once per press; these
                // two keys have no pad binding.
                if (kb.IsKeyDown(Keys.X) & lastkb.IsKeyUp(Keys.X))
                {
                    for (int i = 0; i < BackdropPointer; i++)
                    {
                        if (GameBackDrops[i] != null && GameBackDrops[i].Selected)
                        {
                            GameBackDrops[i].LockXAxis = !GameBackDrops[i].LockXAxis;
                        }
                    }
                }
                if (kb.IsKeyDown(Keys.Y) & lastkb.IsKeyUp(Keys.Y))
                {
                    for (int i = 0; i < BackdropPointer; i++)
                    {
                        if (GameBackDrops[i] != null && GameBackDrops[i].Selected)
                        {
                            GameBackDrops[i].LockYAxis = !GameBackDrops[i].LockYAxis;
                        }
                    }
                }
            } 
        }

        /// <summary>
        /// Blocks on RenderStartThread for ever: each signal only lets the loop come round to wait
        /// again, so the method never returns and keeps whatever thread runs it.
        /// </summary>
        public void RenderThreadLoop()
        {
            while (true)
            {
                RenderStartThread.WaitOne();
            }
        }

       
    }
}
