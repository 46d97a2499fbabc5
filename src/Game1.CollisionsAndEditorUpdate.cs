/*
 * Handles the physics collision callbacks and the per-frame input for the level editor. The three
 * callbacks read the first contact's normal and the moving body's velocity to estimate impact
 * speed. From that they apply damage, play impact and landing sounds scaled by speed, distance and
 * side, and set the player's ground state. LevelEditorUpdate picks one of three states each frame:
 * the in-game menu (handed to LevelEditorMenuUpdate), the file picker while LoadFromFile is set,
 * or normal editing. The input handlers act only when a key or button goes down between
 * lastkb/LastPad1 and the current state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Controllers;
using ProjectMercury;
using ProjectMercury.Emitters;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;

using Level_Saving_And_Loading;


namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Collision callback for loose objects, active only in game or editor mode and only when
        /// geom1 is not static. It always returns true, so the engine keeps processing the contact.
        /// It assumes the contact list has at least one entry, because it reads list[0].
        /// </summary>
        public bool ObjectColEvent(Geom geom1, Geom geom2, ContactList list)
        {
            if (GameMode || LevelEditorMode)
            {
                if (!(geom1.Body.IsStatic))
                {
                    // A collision during a hammer-through run with some distance covered ends game
                    // mode. It records the run under id 57 with CurrentDistance and writes player
                    // data only when GotDevice is 2.
                    if (HammerThrough)
                    {
                        if (CurrentDistance > 0)
                        {
                            GameMode = false;
                            HammerThrough = false;
                            Menus.AddPlayerTimeRun(57, CurrentDistance);
                            if (DeviceHander.GotDevice == 2)
                            {
                                Menus.SavePlayerDataToFile();
                            }
                        }
                    }

                    Vector2 CheckingNormal = list[0].Normal;
                    // The contact normal's direction, in radians, from Atan2; it lies between -Pi
                    // and Pi.
                    float Angle = (float)Math.Atan2(CheckingNormal.Y, CheckingNormal.X);

                    if (geom1 > geom2)
                    {
                        if (Angle == MathHelper.TwoPi)
                        {
                            Angle = 0;
                        }
                        else
                        {
                            // Reverses the angle when the pair compares in the other order.
                            Angle = Angle*-1;
                        }
                    }

                    Vector2 ColDir = Vector2.Zero;
                    // Scales each velocity component by the cosine or sine of the contact angle to
                    // estimate the speed along the normal.
                    ColDir = new Vector2((float)(Math.Cos(Angle) * geom1.Body.LinearVelocity.X), ((float)(Math.Sin(Angle) * geom1.Body.LinearVelocity.Y)));


                    // Any component below 0.1, negative ones included, counts as zero. Only
                    // positive components add to the impact length tested below.
                    if (ColDir.X < 0.1f)
                    {
                        ColDir.X = 0;
                    } if (ColDir.Y < 0.1f)
                    {
                        ColDir.Y = 0;
                    }
                    // A fast object (over 100 units of speed) hitting the player costs health in
                    // proportion to penetration depth and mass.
                    if (geom2.Tag == "player" && !geom1.Body.IsStatic && geom1.Body.LinearVelocity.Length() > 100f)
                    {
                        if (list[0].Separation < -0.15f)
                        {
                            // Separation is negative here, so health drops. For example, a
                            // separation of -0.2 on a body of mass 40 removes 8.
                            Player1.Helth += list[0].Separation * geom1.Body.Mass;
                        }

                    }
                    // Only a fairly deep contact (past -0.05) with an impact length over 15 makes
                    // a sound. The inner test then raises the depth bar to -0.15.
                    if (list[0].Separation < -0.05f && ColDir.Length() > 15f)
                    {
                        if (list[0].Separation < -0.15f)
                        {
                            // Loudness factor from speed; 250 units of speed gives 2.5 before
                            // clamping.
                            float power = geom1.Body.LinearVelocity.Length() / 100;

                            // Pitch grows with mass and is clamped to [-1, 1]; a mass of 50 gives
                            // 0.4. It is negated when played, so heavier boxes sound lower.
                            float pitch = ((geom1.Body.Mass) / 100 - 0.1f);
                            if (pitch < -1f)
                            {
                                pitch = -1f;
                            }
                            if (pitch > 1f)
                            {
                                pitch = 1;
                            }

                            // Volume falls off linearly with distance from the player and reaches
                            // zero at 1000 units; a box 300 away gives 0.7.
                            float distanceVolume = 1 - ((Player1.body.Position - geom1.Body.Position).Length() / 1000); 
                            

                            if (distanceVolume < 0)
                            {
                                distanceVolume = 0;
                            }
                            if (distanceVolume > 1)
                            {
                                distanceVolume = 1f;
                            }

                            // Stereo pan from the horizontal offset, clamped to [-1, 1]; a box 250
                            // units to the player's right pans to 0.25.
                            float player_Dir = (geom1.Body.Position.X - Player1.body.Position.X) / 1000;

                            if (player_Dir < -1)
                            {
                                player_Dir = -1;
                            }
                            if (player_Dir > 1)
                            {
                                player_Dir = 1f;
                            }

                            // Caps the combined loudness. With power 2 and distance volume 0.7 the
                            // product is 1.4, so both become 1 and the sound plays at full effect
                            // volume.
                            if (power * distanceVolume > 1)
                            {
                                power = 1f;
                                distanceVolume = 1;
                            }
                            // The sound is chosen by geom1's tag: metal, wood or a generic bang.
                            // Hits where geom2 is the player make no sound here.
                            if (geom1.Tag == "mettlebox" && geom2.Tag != "player")
                            {
                                Soundsystem.EffectSystem.MettleHit1.Play((power * distanceVolume) * (Soundsystem.EffectSystem.EffectVolume / 10), pitch * -1, player_Dir);
                            }
                            else if (geom1.Tag == "woodbox" && geom2.Tag != "player")
                            {
                                Soundsystem.EffectSystem.WoodHit1.Play(((power * distanceVolume) * (Soundsystem.EffectSystem.EffectVolume / 10)), pitch * -1, player_Dir);
                            }
                            else if (geom2.Tag != "player")
                            {
                                Soundsystem.EffectSystem.BoxBang.Play(((power * distanceVolume) * (Soundsystem.EffectSystem.EffectVolume / 10)), pitch * -1f, player_Dir);
                            }

                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Callback for the rolling stone; touching the player deals 5 damage per difficulty step
        /// (Difficulty 3 gives 15). Always returns true.
        /// </summary>
        public bool RollingStondColEvent(Geom geom1, Geom geom2, ContactList list)
        {
            if (geom2.Tag == "player")
            {
                Player1.Give_Damage(5 * Difficulty, false);
            }
            return true;
        }

        /// <summary>
        /// Collision callback for the player body. It damages the player on hard impacts, records
        /// the largest impact, and decides from the contact angle whether the player is standing on
        /// ground. It also applies fixed damage for some hazard tags. It reads list[0], so it
        /// relies on at least one contact, and it always returns true.
        /// </summary>
        public bool PlayerColEvent(Geom geom1, Geom geom2, ContactList list)
        {
            
            
                // The player's "down" direction: body rotation plus a quarter turn.
                playerangle = Player1.body.Rotation + MathHelper.PiOver2;
                Vector2 CheckingNormal = list[0].Normal;
                float Angle = (float)Math.Atan2(CheckingNormal.Y, CheckingNormal.X);
                Vector2 ColDir = Vector2.Zero;
                // Builds the impact vector from the normal's angle. The sine term is taken against
                // TwoPi with a sign that depends on the angle's half-plane; as in ObjectColEvent,
                // components under 0.1 count as zero.
                if (Angle < 0f)
                {
                    ColDir = new Vector2((float)(Math.Cos(Angle) * geom1.Body.LinearVelocity.X), ((float)(Math.Sin((double)MathHelper.TwoPi + Angle)) * geom1.Body.LinearVelocity.Y));
                }
                else
                {
                    ColDir = new Vector2((float)(Math.Cos(Angle) * geom1.Body.LinearVelocity.X), ((float)(Math.Sin((double)MathHelper.TwoPi - Angle)) * -geom1.Body.LinearVelocity.Y));
                }
                if (ColDir.X < 0.1f)
                {
                    ColDir.X = 0;
                }
                if (ColDir.Y < 0.1f)
                {
                    ColDir.Y = 0;
                }
                // The safe impact speed rises with the Staminer and GravityProject levels. Each
                // unit above it costs 8 health: with levels 2 and 3 the limit is 82, so an impact
                // of 90 deals 64.
                if (ColDir.Length() > (77 + Player1.Stats.Staminer.Level + Player1.Stats.GravityProject.Level))
                {
                    Player1.Give_Damage((ColDir.Length() - (77 + Player1.Stats.Staminer.Level + +Player1.Stats.GravityProject.Level)) * 8, false);
                }
                // Keeps the largest impact speed seen; this handler only ever raises it.
                if (ColDir.Length() > MaxImpactSpeed)
                {
                    MaxImpactSpeed = ColDir.Length();
                }
                // The contact counts as ground when its normal lies within about 1.37 radians
                // (roughly 78.5 degrees) of the player's down direction. The second test also
                // catches the same case when the difference has wrapped by a full turn.
                if (Math.Abs(playerangle - Angle) < 1.370796325f || Math.Abs((playerangle - Angle) - MathHelper.TwoPi) < 1.370796325f)
                {
                    // Stores the surface orientation in both the player and playerangle, so the
                    // next contact this frame compares against the new ground direction.
                    Player1.Normal_conatact = (Player1.body.Rotation + Angle) + MathHelper.Pi;
                    playerangle = (Player1.body.Rotation + Angle) + MathHelper.Pi;
                    PlayerGroundAngle = Angle;
                    Player1.Ground = true;
                    // Resetting the timer and setting Ground marks the player as grounded for this
                    // frame. A jump in progress is ended only if HasJumped is not set.
                    Player1.Groundtimer = 0;
                    if (!Player1.HasJumped)
                    {
                        Player1.isjumping = false;
                    }
                    if (ColDir.Length() > 40)
                    {
                        // The landing sound plays only for impacts over 40 and at most once per
                        // 100 ms of game time, so repeated contacts on one landing do not stack
                        // the sound.
                        if (Time_Since_Last_Player_Col + 100 < GloableTimeSpan.TotalGameTime.TotalMilliseconds)
                        {
                            Soundsystem.EffectSystem.Land.Play((Soundsystem.EffectSystem.EffectVolume / 10) * 0.2f, -1f, 0f);
                            Time_Since_Last_Player_Col = GloableTimeSpan.TotalGameTime.TotalMilliseconds;
                        }
                    }
                }
                else
                {
                    // Wall or ceiling contact: after more than 30 units of movingtime the player's
                    // movement is flagged for reset.
                    if (Player1.movingtime > 30)
                    {
                        Player1.ResetMovment = true;
                    }
                    Player1.stopcheats = 0;
                }
                // Fixed damage by the other geom's tag: bullets deal 10 with the flag set to true,
                // while spikes and rolling stones deal 5.
                if (geom2.Tag == "bullet")
                {
                    Player1.Give_Damage(10.0f, true);
                }

                if (geom2.Tag == "spicks")
                {
                    Player1.Give_Damage(5.0f, false);
                }

                if (geom2.Tag == "rollingstone")
                {
                    Player1.Give_Damage(5.0f, false);
                }
            
            
            return true;
        }
       

        /// <summary>
        /// Runs once per frame in editor mode. Each branch compares kb/Pad1 with lastkb/LastPad1,
        /// which the caller is expected to refresh between frames.
        /// </summary>
        public void LevelEditorUpdate(ref GameTime time)
        {
            if (InGameMenu == false)
            {
                if (LoadFromFile == false)
                {
                    if (Guide.IsVisible == false)
                    {
                        // The editor mouse, and with it the camera, is frozen while the platform
                        // guide overlay is visible.
                        gameMouse.update(ref this.Player1Camera);
                    }
                    // update teh button handler
                    ButtonHandler.Update();

                    if (deleteobj == false)
                    {
                        // Object selection is skipped while a delete is in progress.
                        SelectionHandler();
                    }

                    // Disabled every frame so the player body does not simulate while the level is
                    // being edited.
                    Player1.body.Enabled = false;
                    // Saving is deferred until the user confirms the dialog, and dropped when they
                    // decline it; the save uses WaitForUsrPathName but records UsrPathname as the
                    // current file.
                    if (WaitForUsrConfermation && MessageBoxHander.Confirm)
                    {
                        LevelSavingLoading.Save(WaitForUsrPathName);
                        SaveCompleate = true;
                        leveleditorcurrentfilename = UsrPathname;
                        WaitForUsrConfermation = false;
                    }
                    else if (MessageBoxHander.Cancel)
                    {
                        WaitForUsrConfermation = false;
                    }

                    LevelEditorInputHandler(ref time);

                    // Escape or Start opens the in-game menu on the frame the key goes down.
                    if ((kb.IsKeyDown(Keys.Escape) && lastkb.IsKeyUp(Keys.Escape)) ||
                        (Pad1.Buttons.Start == ButtonState.Pressed &&
                        LastPad1.Buttons.Start == ButtonState.Released))
                    {
                        InGameMenu = true;
                    }

                    // do the switch effect handling
                    for (int i = 0; i < SwitchPointer; i++)
                    {
                        if (GameSwitchs[i] != null)
                        {
                            GameSwitchs[i].Update(ref time, ref GameObjects, ref GameGravityFields);
                        }
                    }

                    if (kb.IsKeyDown(Keys.M))
                    {
                        // Holding M keeps the camera on the first game object.
                        Player1Camera.pos = GameObjects[0].body.Position;
                    }
                    TurretParticalRing.Update((float)time.TotalGameTime.TotalSeconds, (float)time.ElapsedGameTime.TotalSeconds);
                    // done the turret effects.
                }
                else
                {
                    // File-picker mode: Down or a left-stick flick past -0.5 moves the selection
                    // down the file list.
                    if ((kb.IsKeyDown(Keys.Down) && (lastkb.IsKeyUp(Keys.Down))) ||
                        (Pad1.ThumbSticks.Left.Y < -0.5f &&
                        LastPad1.ThumbSticks.Left.Y > -0.5f))
                    {
                        // The index stops at the last listed file.
                        if (filenames != null && filenumberselected < filenames.Length - 1)
                        {
                            filenumberselected++;
                        }
                    }
                    if ((kb.IsKeyDown(Keys.Up) && lastkb.IsKeyUp(Keys.Up)) ||
                        (Pad1.ThumbSticks.Left.Y > 0.5f &&
                        LastPad1.ThumbSticks.Left.Y < 0.5f))
                    {
                        if (filenumberselected > 0)
                        {
                            filenumberselected--;
                        }
                    }
                    // Enter or A leaves the picker and flags the selected file for loading.
                    if ((kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter)) ||
                        (Pad1.Buttons.A == ButtonState.Pressed &&
                        LastPad1.Buttons.A != ButtonState.Pressed))
                    {
                        LoadAMapFile = true;
                        LoadFromFile = false;
                    }
                    // Y only opens a confirmation box; the delete happens on a later frame when
                    // the box reports Confirm.
                    if ((kb.IsKeyDown(Keys.Y) && lastkb.IsKeyUp(Keys.Y)) ||
                        (Pad1.Buttons.Y == ButtonState.Pressed &&
                        LastPad1.Buttons.Y != ButtonState.Pressed))
                    {
                        DeleteFile = true;
                        MessageBoxHander.NewMsgConfirm("Delete File","Are you sure you wish to delete","the file?");
                    }
                    if (DeleteFile)
                    {
                        if (MessageBoxHander.Confirm)
                        {
                            StorageContainer container = null;

                            // Opens the "Levels" container on the main storage device and resolves
                            // the selected file name inside it. The container is disposed once the
                            // delete attempt is done.
                            container = DeviceHander.MainDevice.OpenContainer("Levels");

                            string filePath = System.IO.Path.Combine(container.Path, filenames[filenumberselected]);

                            if (System.IO.File.Exists(filePath))
                            {
                                System.IO.File.Delete(filePath);
                                // After a successful delete both flags clear, which also leaves
                                // the picker.
                                LoadAMapFile = false;
                                LoadFromFile = false;
                            }
                            else
                            {
                                MessageBoxHander.NewMsg("Error", "Can not locate file.");
                            }
                            container.Dispose();
                            DeleteFile = false;
                        }
                        if (MessageBoxHander.Cancel)
                        {
                            DeleteFile = false;
                        }
                    }

                    // Back or B leaves the picker without loading.
                    if ((kb.IsKeyDown(Keys.Back) && lastkb.IsKeyUp(Keys.Back)) ||
                        (Pad1.Buttons.B == ButtonState.Pressed &&
                        LastPad1.Buttons.B != ButtonState.Pressed))
                    {
                        LoadFromFile = false;
                    }
                }         

            }
            else
            {
                // if inGame Menu check for Mneu Input
                LevelEditorMenuUpdate();
            }
        }

        /// <summary>
        /// Drives the in-game editor menu, options 0 to 5: resume, new, save, load, help and exit.
        /// While the help screen is shown it pages through help screens 0 to 4 instead. Selection
        /// is checked last, so it runs whether or not help is showing.
        /// </summary>
        public void LevelEditorMenuUpdate()
        {
            if (Showing_Level_Editor_Help == false)
            {
                if ((Pad1.Buttons.Start == ButtonState.Pressed && LastPad1.Buttons.Start != ButtonState.Pressed) ||
                    (kb.IsKeyDown(Keys.Escape) && lastkb.IsKeyUp(Keys.Escape)))
                {
                    InGameMenu = false;
                }
                if ((kb.IsKeyDown(Keys.Down) && lastkb.IsKeyUp(Keys.Down)) ||
                    (Pad1.ThumbSticks.Left.Y < -0.8f && LastPad1.ThumbSticks.Left.Y >= -0.8f) ||
                    Pad1.DPad.Down == ButtonState.Pressed)
                {
                    // The move happens only when the D-pad was up last frame, even for keyboard or
                    // stick input, so holding the D-pad steps once.
                    if (LastPad1.DPad.Down == ButtonState.Released)
                    {
                        if (InGameMenuOpt < 5)
                        {
                            InGameMenuOpt++;
                        }
                        // With GotDevice at 1, save and load (2 and 3) are unavailable, so moving
                        // down from 1 lands on 4.
                        if (InGameMenuOpt == 2 && DeviceHander.GotDevice == 1)
                        {
                            InGameMenuOpt = 4;
                        }
                    }
                }
                if ((kb.IsKeyDown(Keys.Up) && lastkb.IsKeyUp(Keys.Up)) ||
                    (Pad1.ThumbSticks.Left.Y > 0.8f && LastPad1.ThumbSticks.Left.Y <= 0.8f) ||
                    Pad1.DPad.Up == ButtonState.Pressed)
                {
                    if (LastPad1.DPad.Up == ButtonState.Released)
                    {
                        if (InGameMenuOpt > 0)
                        {
                            InGameMenuOpt--;
                        }
                        // Moving up from 4 lands on 3, which is unavailable with GotDevice at 1,
                        // so the selection jumps to 1.
                        if (InGameMenuOpt == 3 && DeviceHander.GotDevice == 1)
                        {
                            InGameMenuOpt = 1;
                        }
                    }
                }


            }
            else
            {
                if ((kb.IsKeyDown(Keys.Left) && lastkb.IsKeyUp(Keys.Left)) ||
                    (Pad1.ThumbSticks.Left.X < -0.8f && LastPad1.ThumbSticks.Left.X >= -0.8f) ||
                    Pad1.Triggers.Left >= 0.5f)
                {
                    // Paging steps once per trigger pull because the trigger must have been under
                    // 0.5 last frame.
                    if (LastPad1.Triggers.Left < 0.5f)
                    {
                        if (Current_Level_Editor_Help > 0)
                        {
                            Current_Level_Editor_Help -= 1;
                        }
                    }
                }
                if ((kb.IsKeyDown(Keys.Right) && lastkb.IsKeyUp(Keys.Right)) ||
                    (Pad1.ThumbSticks.Left.X > 0.8f && LastPad1.ThumbSticks.Left.X <= 0.8f) ||
                    Pad1.Triggers.Right >= 0.5f)
                {
                    if (LastPad1.Triggers.Right < 0.5f)
                    {
                        if (Current_Level_Editor_Help < 4)
                        {
                            Current_Level_Editor_Help += 1;
                        }
                    }
                }
                if ((kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter)) ||
                    (Pad1.Buttons.A == ButtonState.Pressed && LastPad1.Buttons.A == ButtonState.Released) ||
                    (Pad1.Buttons.B == ButtonState.Pressed && LastPad1.Buttons.B == ButtonState.Released) ||
                    (Pad1.Buttons.Start == ButtonState.Pressed && LastPad1.Buttons.Start == ButtonState.Released))
                {
                    // Copying the current input into the last-input fields uses up this press. The
                    // selection check below then sees no new Enter or A and does not react on the
                    // same frame.
                    Showing_Level_Editor_Help = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                }
            }
            if ((kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter)) ||
                (Pad1.Buttons.A == ButtonState.Pressed && LastPad1.Buttons.A == ButtonState.Released))
            {
                // Uses up the pad press, so later edge checks this frame do not see A again.
                LastPad1 = Pad1;
                if (InGameMenuOpt == 0)
                {
                    InGameMenu = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                    ButtonHandler.buttonSelect = -1;
                }
                if (InGameMenuOpt == 1)
                {
                    // new
                    LevelSavingLoading.Load("", false, false);// level nae, save mode, load mode
                    leveleditorcurrentfilename = null;
                    InGameMenu = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                }
                // Save and load only raise request flags, and only when GotDevice is 2. The actual
                // save or load is handled elsewhere.
                if (InGameMenuOpt == 2 && DeviceHander.GotDevice == 2)
                {
                    leveleditosavereq = true;
                    InGameMenu = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                }
                if (InGameMenuOpt == 3 && DeviceHander.GotDevice == 2)
                {
                    leveleditorloadreq = true;
                    InGameMenu = false;
                    lastkb = kb;
                    LastPad1 = Pad1;
                }
                if (InGameMenuOpt == 4)
                {
                    // help
                    Showing_Level_Editor_Help = true;
                }
                // Leaves the editor completely and returns to the main menus with the first option
                // selected.
                if (InGameMenuOpt == 5)
                {
                    InGameMenu = false;
                    LevelEditorMode = false;
                    Menus.ChangeMenu();
                    Menus.optSelected = 0;
                    lastkb = kb;
                    LastPad1 = Pad1;

                }
            }
        }
        
       
    }
}
