/*
 * Handles menu input for the speed-run and options screens, and draws the game scene behind the
 * menus with the active menu and overlays on top. UpdateSpeedRuns has two stages keyed on
 * LevelSetSelected: -1 means a level set is being chosen, and any other value means levels in that
 * set are being browsed, where moving the highlight rebuilds Parent.Top50 from the shared score
 * list and confirming loads the level and starts a timed run. UpdateOptions moves between the
 * option list and the controls, credits and licence screens through ShowControls, ShowingCredits
 * and ShowLicense. Draw reads those flags and CurrentMenu, so each update call decides what the
 * next Draw shows. Most input is edge-detected by comparing Parent.kb and Pad1 with lastkb and
 * LastPad1.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        /// <summary>
        /// Reads input for the speed-run menu. optSelected is reused for both stages, so its
        /// meaning changes with LevelSetSelected: first it is the level-set row (0 to 3), then it
        /// is the level index inside the chosen set.
        /// </summary>
        public void UpdateSpeedRuns()
        {

            // -1 means no level set has been picked yet, so this branch moves over the four set
            // rows instead of over levels.
            if (LevelSetSelected == -1)
            {

                //Remap
                if (Parent.kb.IsKeyDown(Keys.Back) & Parent.lastkb.IsKeyUp(Keys.Back) || Parent.Pad1.Buttons.B == ButtonState.Pressed & Parent.LastPad1.Buttons.B == ButtonState.Released)
                {
                    // Backing out of set selection returns to the single-player menu and tells
                    // Bolders to show that menu's labels.
                    CurrentMenu = "singleplayer";
                    ChangeMenu();
                    Bolders.NextMenu("Play", "Campaign", "Speed Runs", "Games", "Puzzle");
                }

                if (Parent.kb.IsKeyDown(Keys.Up) & Parent.lastkb.IsKeyUp(Keys.Up) || Parent.Pad1.ThumbSticks.Left.Y > .8f & Parent.LastPad1.ThumbSticks.Left.Y <= .8f)
                {
                    // The lower bound 0 and the upper bound 3 below keep the highlight on the four
                    // rows.
                    if (optSelected > 0)
                    {
                        optSelected = optSelected - 1;
                    }
                }

                if (Parent.kb.IsKeyDown(Keys.Down) & Parent.lastkb.IsKeyUp(Keys.Down) || Parent.Pad1.ThumbSticks.Left.Y < -.8f & Parent.LastPad1.ThumbSticks.Left.Y >= -.8f)
                {
                    if (optSelected < 3)
                    {
                        optSelected = optSelected + 1;
                    }
                }


                // The Enter key passes this outer test on its own, but the inner check on
                // LastPad1.Buttons.A still applies, so Enter is ignored on a frame where A was
                // already held.
                if (Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter) || Parent.Pad1.Buttons.A == ButtonState.Pressed)
                {
                    if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                    {
                        // Rows 0 to 2 map straight to the level-set index of the same number,
                        // which later selects the folder in SpeedRunDirectorys.
                        if (optSelected == 0) LevelSetSelected = 0;
                        if (optSelected == 2) LevelSetSelected = 2;
                        if (optSelected == 1) LevelSetSelected = 1;
                        // Row 3 clears CurrentMenu and resets the highlight instead of choosing a
                        // set.
                        if (optSelected == 3) { CurrentMenu = ""; optSelected = 0; }
                    }
                }
            }
            else
            {
                // ThumbStickTimer adds up the milliseconds the right stick stays past 0.2 and
                // drops to 0 when the stick is released. For example, with 16 ms frames the timer
                // passes 500 after 32 frames.
                if (Math.Abs(Parent.Pad1.ThumbSticks.Right.Y) > .2F) ThumbStickTimer = ThumbStickTimer + Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds; else ThumbStickTimer = 0;

                // After the 500 ms hold, the score list scrolls one row on every call for as long
                // as the stick stays held, giving auto-repeat on top of the single steps further
                // down.
                if (ThumbStickTimer > 500)
                {
                    if (Parent.Pad1.ThumbSticks.Right.Y < -.2F) { if (Score_Offset < 44) { Score_Offset++; } };
                    if (Parent.Pad1.ThumbSticks.Right.Y > .2F) { if (Score_Offset > 0) { Score_Offset = Score_Offset - 1; } };
                }


                if (Parent.kb.IsKeyDown(Keys.I)) if (Score_Offset < (50 - 2))Score_Offset++;
                if (Parent.kb.IsKeyDown(Keys.K)) if (Score_Offset > 0) Score_Offset--;



                //Remap
                if (Parent.kb.IsKeyDown(Keys.Back) & Parent.lastkb.IsKeyUp(Keys.Back) || Parent.Pad1.Buttons.B == ButtonState.Pressed & Parent.LastPad1.Buttons.B == ButtonState.Released)
                {
                    // Backing out of a level set goes to the single-player menu with its second
                    // row highlighted.
                    optSelected = 1;
                    CurrentMenu = "singleplayer";
                    ChangeMenu();
                }



                if (Parent.kb.IsKeyDown(Keys.Up) & Parent.lastkb.IsKeyUp(Keys.Up) || Parent.Pad1.ThumbSticks.Left.Y > .8f & Parent.LastPad1.ThumbSticks.Left.Y <= .8f || Parent.Pad1.DPad.Up == ButtonState.Pressed)
                {
                    // This check on the previous D-pad state also blocks the keyboard and stick
                    // paths on a frame where D-pad Up was already held.
                    if (Parent.LastPad1.DPad.Up == ButtonState.Released)
                    {
                        if (optSelected > 0)
                        {
                            // The score view is reset before the move, so the new level's list
                            // starts at its top.
                            Score_Last_Score = 0;
                            optSelected = optSelected - 1;
                            Score_Offset = 0;
                            // GetHighscores fills Parent.SpeedRunScores, and its return value
                            // bounds the loop that filters them.
                            numberoftimeruns = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
                            int count = 0;
                            // A fresh 50-slot array is made each time, so no entries from the
                            // previous level remain.
                            Parent.Top50 = new Highscores.Highscore[50];
                            for (int i = 0; i < numberoftimeruns; i++)
                            {
                                // A score belongs to a level when its Message holds the level
                                // index as text. For example, optSelected 3 keeps the entries
                                // whose Message is "3".
                                if (Parent.SpeedRunScores[i].Message == optSelected.ToString())
                                {
                                    Parent.Top50[count] = Parent.SpeedRunScores[i];
                                    count++;
                                }
                            }
                            // This stores the index of the last kept entry rather than the count.
                            // Three matches give 2, and no matches give -1.
                            numberoftimeruns = count - 1;

                        }
                    }
                }

                if (Parent.kb.IsKeyDown(Keys.Down) & Parent.lastkb.IsKeyUp(Keys.Down) || Parent.Pad1.ThumbSticks.Left.Y < -.8f & Parent.LastPad1.ThumbSticks.Left.Y >= -.8f || Parent.Pad1.DPad.Down == ButtonState.Pressed)
                {
                    if (Parent.LastPad1.DPad.Down == ButtonState.Released)
                    {
                        // The upper bound comes from Parent.NumberOfPuzzleLevels, so the last
                        // reachable index is NumberOfPuzzleLevels - 1.
                        if (optSelected < Parent.NumberOfPuzzleLevels - 1)
                        {
                            // Same rebuild as the Up branch, done after the index moves, so Top50
                            // holds the scores for the newly highlighted level.
                            Score_Offset = 0;
                            Score_Last_Score = 0;
                            optSelected = optSelected + 1;
                            numberoftimeruns = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
                            int count = 0;
                            Parent.Top50 = new Highscores.Highscore[50];
                            for (int i = 0; i < numberoftimeruns; i++)
                            {
                                if (Parent.SpeedRunScores[i].Message == optSelected.ToString())
                                {
                                    Parent.Top50[count] = Parent.SpeedRunScores[i];
                                    count++;
                                }
                            }
                            numberoftimeruns = count - 1;
                        }
                    }
                }

                // A single flick of the right stick past 0.8 moves the score view by one row. The
                // 500 ms timer above handles a held stick.
                if (Parent.Pad1.ThumbSticks.Right.Y > .8f & Parent.LastPad1.ThumbSticks.Right.Y <= .8f)
                {
                    if (Score_Offset > 0)
                    {
                        Score_Offset = Score_Offset - 1;
                    }

                }

                if (Parent.Pad1.ThumbSticks.Right.Y < -.8f & Parent.LastPad1.ThumbSticks.Right.Y >= -.8f)
                {
                    // This path caps the offset at 38, while the auto-repeat path caps it at 44
                    // and the keyboard path at 48.
                    if (Score_Offset < (38))
                    {
                        Score_Offset = Score_Offset + 1;
                    }

                }


                if (Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter) || Parent.Pad1.Buttons.A == ButtonState.Pressed)
                {
                    if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                    {

                        // Each index in SpeedRunsLevelsUnloced says whether the level at the same
                        // index may be played as a speed run.
                        if (Parent.SpeedRunsLevelsUnloced[optSelected])
                        {
                            // Indexes 22 and up are puzzle levels, numbered from 1 in their own
                            // folder, so 22 loads Level1p.map and 23 loads Level2p.map. Lower
                            // indexes load Level(index+1).map from the chosen set's folder, so 0
                            // loads Level1.map.
                            if (optSelected >= 22) Parent.LevelSavingLoading.Load("content\\Levels\\PuzzleMode\\Level" + (optSelected-21).ToString() + "p.map", false, false);
                            else 
                            Parent.LevelSavingLoading.Load("content\\Levels\\" + SpeedRunDirectorys[LevelSetSelected] + "\\Level" + ((optSelected+1).ToString() + ".map"), false, false);
                            // After the map loads, the player's body is switched on and reset to
                            // the start location with full health and no rotation before
                            // CreateLevelStart runs.
                            Parent.GameMode = true;
                            Parent.Player1.body.Enabled = true;
                            Parent.Player1.body.Position = Parent.Player1StartLoc;
                            Parent.Player1.Helth = 100;
                            Parent.Player1.body.Rotation = 0;
                            Parent.CreateLevelStart();
                            // The run timer starts from zero here, so time spent in the menu is
                            // not counted.
                            Parent.CurrentTimeRun = System.TimeSpan.Zero;
                            StartLevel = 30;
                            Parent.MessageBoxHander.NewMsg("Speed Run Mode", "Complete the level in the", "fastest possible time.");
                        }
                        else
                        {
                            // The same split at 21 as the load path picks which mode the locked
                            // message names.
                            if (optSelected <= 21)
                            { //Normal levels
                                Parent.MessageBoxHander.NewMsg("Level Locked", "You must complete this level", "in 'Campaign Mode' to unlock it", "for speed run mode.");
                            }
                            else
                            { //Puzzle levels
                                Parent.MessageBoxHander.NewMsg("Level Locked", "You must complete this level", "in 'Puzzle Mode' to unlock it", "for speed run mode.");
                            } 
                        }
                        
                    }
                }
            }
        }
        /// <summary>
        /// Reads input for the options menu. Rows 0 and 1 adjust music and effect volume, row 2
        /// toggles the controls screen, and row 3 opens the credits. While either of those screens
        /// is open, only its own close keys are handled.
        /// </summary>
        public void UpdateOptions()
        {
            if (ShowingCredits == false & ShowControls == false)
            {
                if (Parent.kb.IsKeyDown(Keys.Back) & Parent.lastkb.IsKeyUp(Keys.Back) || Parent.Pad1.Buttons.B == ButtonState.Pressed & Parent.LastPad1.Buttons.B == ButtonState.Released)
                {
                    CurrentMenu = "mainmenu";
                    ChangeMenu();
                    optSelected = 0;
                    // Guide.IsTrialMode picks the main-menu labels, so a trial build shows
                    // Purchase in place of Create.
                    if (!Guide.IsTrialMode)
                        Bolders.PreviousMenu("Gravity", "Play", "Create", "Options", "Exit");
                    else
                        Bolders.PreviousMenu("Gravity", "Play", "Purchase", "Options", "Exit");
                }

                if (Parent.kb.IsKeyDown(Keys.Up) & Parent.lastkb.IsKeyUp(Keys.Up) || Parent.Pad1.ThumbSticks.Left.Y > .8f & Parent.LastPad1.ThumbSticks.Left.Y <= .8f || Parent.Pad1.DPad.Up == ButtonState.Pressed)
                {
                    if (Parent.LastPad1.DPad.Up == ButtonState.Released)
                    {
                        if (optSelected > 0)
                        {
                            optSelected = optSelected - 1;
                        }
                    }
                }

                if (Parent.kb.IsKeyDown(Keys.Down) & Parent.lastkb.IsKeyUp(Keys.Down) || Parent.Pad1.ThumbSticks.Left.Y < -.8f & Parent.LastPad1.ThumbSticks.Left.Y >= -.8f || Parent.Pad1.DPad.Down == ButtonState.Pressed)
                {
                    if (Parent.LastPad1.DPad.Down == ButtonState.Released)
                    {
                        if (optSelected < 3)
                        {
                            optSelected = optSelected + 1;
                        }
                    }
                }


                // Volume only responds to Left and Right while its row is highlighted. Each press
                // moves it by one step, kept within 0 to 10.
                if (optSelected == 0)
                {
                    if (Parent.kb.IsKeyDown(Keys.Left) & Parent.lastkb.IsKeyUp(Keys.Left) || Parent.Pad1.ThumbSticks.Left.X < -.8f & Parent.LastPad1.ThumbSticks.Left.X >= -.8f || Parent.Pad1.DPad.Left == ButtonState.Pressed & Parent.LastPad1.DPad.Left == ButtonState.Released)
                    {
                        if (Parent.Soundsystem.MusicVolume > 0)
                        {
                            Parent.Soundsystem.MusicVolume = Parent.Soundsystem.MusicVolume - 1;
                            // UpdateVolume is called after each change so the new level is applied
                            // to the sound system.
                            Parent.Soundsystem.UpdateVolume();
                        }
                    }
                    if (Parent.kb.IsKeyDown(Keys.Right) & Parent.lastkb.IsKeyUp(Keys.Right) || Parent.Pad1.ThumbSticks.Left.X > .8f & Parent.LastPad1.ThumbSticks.Left.X <= .8f || Parent.Pad1.DPad.Right == ButtonState.Pressed & Parent.LastPad1.DPad.Right == ButtonState.Released)
                    {
                        if (Parent.Soundsystem.MusicVolume < 10)
                        {
                            Parent.Soundsystem.MusicVolume = Parent.Soundsystem.MusicVolume + 1;
                            Parent.Soundsystem.UpdateVolume();
                        }
                    }
                }


                if (optSelected == 1)
                {
                    if (Parent.kb.IsKeyDown(Keys.Left) & Parent.lastkb.IsKeyUp(Keys.Left) || Parent.Pad1.ThumbSticks.Left.X < -.8f & Parent.LastPad1.ThumbSticks.Left.X >= -.8f || Parent.Pad1.DPad.Left == ButtonState.Pressed & Parent.LastPad1.DPad.Left == ButtonState.Released)
                    {
                        if (Parent.Soundsystem.EffectSystem.EffectVolume > 0)
                        {
                            Parent.Soundsystem.EffectSystem.EffectVolume = Parent.Soundsystem.EffectSystem.EffectVolume - 1;
                            // Effect volume uses the same 0 to 10 range and its own apply call,
                            // UpdateEffectVolume.
                            Parent.Soundsystem.UpdateEffectVolume();
                        }

                    }
                    if (Parent.kb.IsKeyDown(Keys.Right) & Parent.lastkb.IsKeyUp(Keys.Right) || Parent.Pad1.ThumbSticks.Left.X > .8f & Parent.LastPad1.ThumbSticks.Left.X <= .8f || Parent.Pad1.DPad.Right == ButtonState.Pressed & Parent.LastPad1.DPad.Right == ButtonState.Released)
                    {
                        if (Parent.Soundsystem.EffectSystem.EffectVolume < 10)
                        {
                            Parent.Soundsystem.EffectSystem.EffectVolume = Parent.Soundsystem.EffectSystem.EffectVolume + 1;
                            Parent.Soundsystem.UpdateEffectVolume();
                        }
                    }
                }

                if (Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter) || Parent.Pad1.Buttons.A == ButtonState.Pressed)
                {
                    if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                    {
                        // Row 2 toggles the controls screen, while row 3 only opens the credits.
                        // Closing the credits is handled in the else branch below.
                        if (optSelected == 2) ShowControls = !ShowControls;
                        if (optSelected == 3)
                        {
                            ShowingCredits = true;

                        }
                    }
                }

            }
            else
            {
                //Stuff to be done while in these screens goes here.
                if (ShowControls == true)
                {

                    // ShowControls and ShowingCredits are checked one after the other, so if both
                    // were set, both would react to the same press.
                    if (Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter) || Parent.Pad1.Buttons.A == ButtonState.Pressed)
                    {
                        if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                        {
                            ShowControls = false;
                        }
                    }
                    if (Parent.kb.IsKeyDown(Keys.Back) & Parent.lastkb.IsKeyUp(Keys.Back) || Parent.Pad1.Buttons.B == ButtonState.Pressed & Parent.LastPad1.Buttons.B == ButtonState.Released)
                    {
                        ShowControls = false;
                    }
                }

                if (ShowingCredits == true)
                {
                    // Y toggles the licence view on the credits screen and sends its scroll back
                    // to the top.
                    if (Parent.kb.IsKeyDown(Keys.Y) & Parent.lastkb.IsKeyUp(Keys.Y) || Parent.Pad1.Buttons.Y == ButtonState.Pressed)
                    {
                        if (Parent.LastPad1.Buttons.Y == ButtonState.Released)
                        {
                            ShowLicense = !ShowLicense;
                            licenseoffset = 0;
                        }
                    }

                    // Both sticks scroll the licence at 5 units per full deflection each. Both
                    // pushed fully down (Y = -1) add 10 per call, and both pushed up subtract 10.
                    // The result is then clamped to 0 to 330.
                    licenseoffset = licenseoffset - (Parent.Pad1.ThumbSticks.Left.Y * 5 + Parent.Pad1.ThumbSticks.Right.Y * 5);
                    if (licenseoffset < 0) licenseoffset = 0;
                    if (licenseoffset > 330) licenseoffset = 330;

                    if (ShowLicense == true)
                    {
                        if (Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter) || Parent.Pad1.Buttons.A == ButtonState.Pressed)
                        {
                            if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                            {
                                ShowLicense = false;
                            }
                        }
                        if (Parent.kb.IsKeyDown(Keys.Back) & Parent.lastkb.IsKeyUp(Keys.Back) || Parent.Pad1.Buttons.B == ButtonState.Pressed & Parent.LastPad1.Buttons.B == ButtonState.Released)
                        {
                            ShowLicense = false;
                        }
                    }
                    else
                    {
                        // The credits close only while the licence is not shown, so a press that
                        // closes the licence leaves the credits up.
                        if (Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter) || Parent.Pad1.Buttons.A == ButtonState.Pressed)
                        {
                            if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                            {
                                ShowingCredits = false;
                            }
                        }
                        if (Parent.kb.IsKeyDown(Keys.Back) & Parent.lastkb.IsKeyUp(Keys.Back) || Parent.Pad1.Buttons.B == ButtonState.Pressed & Parent.LastPad1.Buttons.B == ButtonState.Released)
                        {
                            ShowingCredits = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the level scene, scaled by Parent.Zoom, with the menu for CurrentMenu on top, and
        /// then any overlays that are active. Both batches use Immediate sorting, so later draws
        /// appear over earlier ones.
        /// </summary>
        public void Draw()
        {
            //Draw in-game stuff
            ScaleMatrix = Matrix.CreateScale(new Vector3(Parent.Zoom, Parent.Zoom, 1));
            backgroundBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix);
            // Only backdrops with Layer up to 1.0 are drawn here. Each is shifted by the camera
            // position times its layer, giving parallax. For example, a camera at (200, 0) and a
            // layer of 0.5 draw the backdrop at Pos minus (100, 0).
            for (int i = 0; i < Parent.BackdropPointer; i++)
            {
                if (Parent.GameBackDrops[i] != null)
                {
                    if (Parent.GameBackDrops[i].Layer <= 1.0F)
                    {
                        backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[Parent.GameBackDrops[i].imgid], Parent.GameBackDrops[i].Pos - Parent.Player1Camera.pos * Parent.GameBackDrops[i].Layer, Color.White);
                    }
                }
            }

            for (int i = 0; i < Parent.ObjectPointer; i++)
            {
                if (Parent.GameObjects[i] != null)
                {
                    // Objects are placed in screen space by subtracting the camera position, sized
                    // by their size field, and rotated about their center by the body's rotation.
                    backgroundBatch.Draw(Parent.TexturePack.Textures[Parent.GameObjects[i].imgid], new Rectangle((int)(Parent.GameObjects[i].body.Position.X - Parent.Player1Camera.pos.X), (int)(Parent.GameObjects[i].body.Position.Y - Parent.Player1Camera.pos.Y), (int)Parent.GameObjects[i].size.X, (int)Parent.GameObjects[i].size.Y), null, Color.White, Parent.GameObjects[i].body.Rotation, Parent.GameObjects[i].center, SpriteEffects.None, 0);
                }

            }

            //Draw Menu Stuff
            menuBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix);
            // These four menus share the background image and the animated bolders, drawn before
            // the menu-specific content.
            if (CurrentMenu == "mainmenu" || CurrentMenu == "Options" || CurrentMenu == "singleplayer" || CurrentMenu == "dif")
            {
                menuBatch.Draw(MenuBackGround, Vector2.Zero, Color.White);
                DrawBackGroundBolders();
                // optSelected is passed by ref, so Bolders.Draw can read the highlighted row and
                // also change it.
                Bolders.Draw(ref menuBatch,ref optSelected);
            }
            if (CurrentMenu == "mainmenu")
            {
                DrawMainMenu();
            }
            else if (CurrentMenu == "unlock")
            {
                DrawUnlockArea();
            }
            else if (CurrentMenu == "splashscreen")
            {
                DrawSplashScreen();
            }
            else if (CurrentMenu == "speedruns")
            {
                DrawSpeedRuns();
            }
            else if (CurrentMenu == "Options")
            {
                DrawOptions();
            }
            else if (CurrentMenu == "games")
            {
                DrawGamesMenu();
            }
            else if (CurrentMenu == "puzzlemode")
            {
                DrawPuzzleMode();
            }
            else if (CurrentMenu == "dif")
            {
                DrawDiff();
            }
            backgroundBatch.End();
        


        // The overlays below are drawn after the menu, in this order, so each covers whatever was
        // drawn before it. The intro video fills a 1280 by 720 area.
        if (IntroMode)
        {
            menuBatch.Draw(Parent.videoPlayer.GetTexture(), new Rectangle(0, 0, 1280, 720), Color.White);
        }

        // While WaitOnPlayerBuyOrNot is set, the splash texture is drawn over the whole menu.
        if (WaitOnPlayerBuyOrNot == true) menuBatch.Draw(SplashScreenTexture, Vector2.Zero, Color.White);

        // The exit prompt is an icon with a line of text below it, drawn at fixed positions.
        if (ExitConfirmation == true)
        {
            menuBatch.Draw(Parent.MessageBoxHander.ConfirmIcon, new Vector2(400, 300), Color.White);
            menuBatch.DrawString(Parent.FontPack.DebugFont, "Are you sure you want to exit?", new Vector2(435, 350), Color.White);
        }

        // This draws the credits image only. The licence flag and its scroll offset are not read
        // in this method.
        if (ShowingCredits) menuBatch.Draw(CreditsTexture, Vector2.Zero, Color.White);

        if (isexiting) menuBatch.Draw(exitingtexture, new Vector2(300, 200), Color.White);

        menuBatch.End();
    }

        /// <summary>
        /// Called from Draw for the "dif" menu after the background and bolders are drawn, and adds
        /// nothing of its own.
        /// </summary>
        public void DrawDiff()
        {
        }
    
    }



}
