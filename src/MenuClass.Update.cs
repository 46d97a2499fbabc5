/*
 * Runs the menu screens of the game once per frame. Update checks, in order, a pending exit, an
 * exit confirmation, the intro video and a purchase prompt; otherwise it routes input to one
 * screen handler chosen by the string in CurrentMenu. Input is read from Parent's current and
 * previous keyboard and pad states, and most actions fire only on the frame a key or button goes
 * from up to down. The handlers share the fields optSelected, StartingNewGame, SelectingSlot,
 * SelectingNewGame and SlotSelected, and they change screens by setting CurrentMenu, calling
 * ChangeMenu and relabelling Bolders. Choosing a save slot either copies that slot's stats, level
 * and unlock arrays from Parent.SaveData into the live fields on Parent, or resets both for a new
 * game. The two AddPlayerTimeRun overloads post a result to the global table, reload it and
 * rebuild Top50 from the entries for the current mode.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        /// <summary>
        /// Called once per frame. The checks run in a fixed order, and the earlier ones return or
        /// skip the rest: a pending exit, then the exit confirmation, then either the intro video
        /// or the menus. While CimimaticLockOut is set the screen handlers are skipped, but the
        /// Bolders still animate.
        /// </summary>
        public void Update(ref GameTime time)
        {
            // isexiting is set later in a frame and acted on at the start of the next one. The
            // method keeps running after Parent.Exit() is called.
            if (isexiting == true)
            {
                
                Parent.Exit();
            }

            // While the exit question is up, only Enter/A (confirm) and Back/B (cancel) are read.
            // The early return keeps every menu handler and the Bolders from seeing the same
            // input.
            if (ExitConfirmation == true)
            {

                if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter)) || (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released))
                {
                    isexiting = true;
                }
                 if ((Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back)) || (Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released))
                {
                    ExitConfirmation = false;
                }
                return;
            }

            if (IntroMode == false)
            {
                // The elapsed frame time is stored in dump on each frame the menus run; nothing
                // else in this method reads it.
                dump = time.ElapsedGameTime;


                // WaitOnPlayerBuyOrNot is the trial-mode prompt raised by choosing Exit on the
                // main menu. While it is set the menus are frozen and only the buy and leave
                // inputs are read.
                if (WaitOnPlayerBuyOrNot == false)
                {
                    UpdateBackGroundBolders();

                    if (CimimaticLockOut == false)
                    {
                        // Screens are picked by exact, case-sensitive string match, so "Options"
                        // must keep its capital. Names not listed, such as "campaign" set by
                        // UpdateSinglePlayer, dispatch nothing here.
                        if (CurrentMenu == "mainmenu")
                        {
                            UpdateMainMenu();
                        }
                        else if (CurrentMenu == "singleplayer")
                        {
                            // Only the single-player handler receives the frame time.
                            UpdateSinglePlayer(ref time);
                        }
                        else if (CurrentMenu == "unlock")
                        {
                            UpdateUnlockArea();
                        }
                        else if (CurrentMenu == "splashscreen")
                        {
                            UpdateSplashScree();
                        }
                        else if (CurrentMenu == "speedruns")
                        {
                            UpdateSpeedRuns();
                        }
                        else if (CurrentMenu == "Options")
                        {
                            UpdateOptions();
                        }
                        else if (CurrentMenu == "dif")
                        {
                            UpdateDiff();
                        }
                        else if (CurrentMenu == "games")
                        {
                            UpdateGamesMenu();
                        }
                        else if (CurrentMenu == "puzzlemode")
                        {
                            UpdatePuzzelMode();
                        }
                    }


                    // Bolders advance on every frame outside the buy prompt, including during
                    // CimimaticLockOut, so transitions started by NextMenu or PreviousMenu keep
                    // playing.
                    Bolders.Update();
                }
                else
                {


                    // Enter or A tries to open the marketplace. The gamer at the profile's
                    // controller must exist, be signed in to Xbox Live and hold the purchase
                    // privilege; each failed check shows its own message instead.
                    if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter)) || (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released))
                    {
                        if (Gamer.SignedInGamers[Parent.ProfileOne.Controler] != null)
                        {
                            if (Gamer.SignedInGamers[Parent.ProfileOne.Controler].IsSignedInToLive)
                            {
                                if (Gamer.SignedInGamers[Parent.ProfileOne.Controler].Privileges.AllowPurchaseContent == true)
                                {
                                    Guide.ShowMarketplace(Parent.ProfileOne.Controler);
                                }
                                else
                                {
                                    Parent.MessageBoxHander.NewMsg("Purchase", "You do not have permission to buy ", "this game. Please sign in to an account", "that has permission to buy content.");
                                }
                            }
                            else
                            {
                                Parent.MessageBoxHander.NewMsg("Purchase", "Your account must be signed", "in to xbox live to buy this game.", "Please sign in to xbox live");
                            }
                        }
                        else
                        {
                            Parent.MessageBoxHander.NewMsg("Purchase", "You must be signed in to buy", "this game.", "Please sign in.");
                        }
                        // The prompt closes after any Enter/A press, whether or not the
                        // marketplace opened, and the menus run again from the next frame.
                        WaitOnPlayerBuyOrNot = false;
                    }

                    // Here the keyboard uses the B key rather than Back. Declining the purchase
                    // leaves the game, and the exit happens at the top of the next Update.
                    if ((Parent.kb.IsKeyDown(Keys.B) && Parent.lastkb.IsKeyUp(Keys.B)) || (Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released))
                    {
                        isexiting = true;
                        return;
                    }
                }


            }
            else
            {
                // In intro mode, Enter or the A button on any of the four pads stops the video.
                // These are held-state tests, not edge tests, so holding the button while the
                // intro starts also skips it.
                for (PlayerIndex I = PlayerIndex.One; I <= PlayerIndex.Four; I++)
                {
                    if (Parent.kb.IsKeyDown(Keys.Enter) || GamePad.GetState(I).Buttons.A == ButtonState.Pressed)
                    {
                        if (Parent.videoPlayer.State == MediaState.Playing)
                        {
                            Parent.videoPlayer.Stop();
                        }
                    }
                }
                // The intro ends once the player reports Stopped, whether it was skipped above or
                // played to the end; the menus take over on the following frame.
                if (Parent.videoPlayer.State == MediaState.Stopped)
                {
                    IntroMode = false;
                }
            }
        }
        /// <summary>
        /// Handles the main menu and its nested new-game choices. StartingNewGame moves the cursor
        /// to a three-entry list in SelectingNewGame (0 continue, 1 new game over a slot, 2 load a
        /// slot), and SelectingSlot then moves it to SlotSelected over three slots.
        /// </summary>
        private void UpdateMainMenu()
        {
            // Up moves the cursor; the four-entry main list wraps from 0 to 3.
            if ((Parent.kb.IsKeyDown(Keys.Up) && Parent.lastkb.IsKeyUp(Keys.Up)) || (Parent.Pad1.ThumbSticks.Left.Y > 0.8f && Parent.LastPad1.ThumbSticks.Left.Y <= 0.8f) || (Parent.Pad1.DPad.Up == ButtonState.Pressed && Parent.LastPad1.DPad.Up == ButtonState.Released))
            {
                if (StartingNewGame == false)
                {
                    optSelected--;
                    if (optSelected < 0)
                    {
                        optSelected = 3;
                    }
                }
                else
                {
                    if (SelectingSlot == false)
                    {
                        SelectingNewGame--;
                        // The test for a value above 5 catches a decrement that wrapped below
                        // zero, as an unsigned field does (0 - 1 gives 255), and puts the cursor
                        // on the last entry, 2.
                        if (SelectingNewGame > 5)
                        {
                            SelectingNewGame = 2;
                        }
                    }
                    else
                    {
                        SlotSelected--;
                        // Same wrap for the slot cursor: from 0 it goes to 2.
                        if (SlotSelected > 5)
                        {
                            SlotSelected = 2;
                        }
                    }
                }
            }
            // The D-pad edge is tested in two parts: the outer condition accepts a held D-pad, and
            // the inner one requires it to have been up last frame. The inner test also gates key
            // and stick presses, so those only count when the D-pad was not held the frame before.
            if ((Parent.kb.IsKeyDown(Keys.Down) && Parent.lastkb.IsKeyUp(Keys.Down)) || (Parent.Pad1.ThumbSticks.Left.Y < -0.8f && Parent.LastPad1.ThumbSticks.Left.Y >= -0.8f) || (Parent.Pad1.DPad.Down == ButtonState.Pressed))
            {
                if (Parent.LastPad1.DPad.Down == ButtonState.Released)
                {

                    // The main cursor value also gates the sub-lists. Whatever mode is active, a
                    // Down press with optSelected at 3 wraps optSelected to 0 instead of moving a
                    // sub-list cursor.
                    if (optSelected < 3)
                    {
                        if (StartingNewGame == false)
                        {
                            optSelected++;
                        }
                        else
                        {
                            if (SelectingSlot == false)
                            {
                                SelectingNewGame++;
                                // Sub-list cursors wrap from 2 back to 0.
                                if (SelectingNewGame > 2)
                                {
                                    SelectingNewGame = 0;
                                }
                            }
                            else
                            {
                                SlotSelected++;
                                if (SlotSelected > 2)
                                {
                                    SlotSelected = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        optSelected = 0;
                    }
                }
            }
            // Enter or A acts on the current choice. The outer branch handles the main list, and
            // the else branch handles the new-game choices.
            if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter)) || (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released))
            {
                if (StartingNewGame == false)
                {

                    // The second Bolder's label is refreshed on every confirm so it matches the
                    // trial state: Purchase in the trial, Create otherwise.
                    if (Guide.IsTrialMode)
                    {
                        Bolders.Bolders[1].Text = "Purchase";
                    }
                    else
                    {
                        Bolders.Bolders[1].Text = "Create";

                    }

                    // Play does not leave the screen. It only opens the new-game choices, which
                    // the else branch handles on later presses.
                    if (optSelected == 0)
                    {
                        StartingNewGame = true;

                    }

                    if (optSelected == 1)
                    {

                        // Create starts the level editor from an empty load with the camera at the
                        // origin. In the trial, the same entry runs the purchase checks used by
                        // the buy prompt in Update.
                        if (Guide.IsTrialMode == false)
                        {
                            Parent.Player1Camera.pos = Vector2.Zero;
                            Parent.LevelSavingLoading.Load("", false, false);

                            Parent.LevelEditorMode = true;
                        }
                        else
                        {
                            if (Gamer.SignedInGamers[Parent.ProfileOne.Controler] != null)
                            {
                                if (Gamer.SignedInGamers[Parent.ProfileOne.Controler].IsSignedInToLive)
                                {
                                    if (Gamer.SignedInGamers[Parent.ProfileOne.Controler].Privileges.AllowPurchaseContent == true)
                                    {
                                        Guide.ShowMarketplace(Parent.ProfileOne.Controler);
                                    }
                                    else
                                    {
                                        Parent.MessageBoxHander.NewMsg("Purchase", "You do not have permission to buy ", "this game. Please sign in to an account", "that has permission to buy content.");
                                    }
                                }
                                else
                                {
                                    Parent.MessageBoxHander.NewMsg("Purchase", "Your account must be signed", "in to xbox live to buy this game.", "Please sign in to xbox live");
                                }
                            }
                            else
                            {
                                Parent.MessageBoxHander.NewMsg("Purchase", "You must be signed in to buy", "this game.", "Please sign in.");
                            }
                        }
                    }
                    // Options resets the cursor and switches screens; the four strings become the
                    // Bolder labels.
                    if (optSelected == 2)
                    {
                        optSelected = 0;
                        CurrentMenu = "Options";
                        Bolders.NextMenu(CurrentMenu, "Music", "Effects", "Controls", "Credits");
                        ChangeMenu();
                    }
                    // Exit asks for confirmation in the full game. In the trial it raises the buy
                    // prompt instead, where B leaves the game.
                    if (optSelected == 3)
                    {
                        if (Guide.IsTrialMode == false)
                        {
                            ExitConfirmation = true;
                            // Copying the current pad state into LastPad1 makes every pressed
                            // button look already held for the rest of this frame, so the pad B
                            // test below cannot fire on the same input.
                            Parent.LastPad1 = Parent.Pad1;
                        }
                        else
                        {

                            WaitOnPlayerBuyOrNot = true;
                        }

                    }



                }
                else // Slots
                {

                    if (SelectingSlot == false)
                    {
                        #region Contiune Last Save
                        // Continue loads the slot in Parent.ContiuneSlot. A value of -1 means
                        // there is no slot to continue, and the press then does nothing.
                        if (SelectingNewGame == 0)
                        {

                            if (Parent.ContiuneSlot != -1)
                            {
                                // ChangeMenu runs with "singleplayer" before the slot data is
                                // copied. CurrentMenu may be changed again to "dif" below without
                                // a second ChangeMenu call.
                                CurrentMenu = "singleplayer";
                                ChangeMenu();

                                // SlotSelected is pointed at the continued slot, so the later
                                // reads indexed by SlotSelected use the same save.
                                SlotSelected = (byte)Parent.ContiuneSlot;
                                Parent.Player1.Stats.GravityProject = Parent.SaveData[Parent.ContiuneSlot].SGravity;
                                Parent.Player1.Stats.GravitySelf = Parent.SaveData[Parent.ContiuneSlot].SGravitySelf;
                                Parent.Player1.Stats.Staminer = Parent.SaveData[Parent.ContiuneSlot].SStaminer;
                                Parent.Player1.MaxStaminer = Parent.SaveData[Parent.ContiuneSlot].MaxStaminer;
                                Parent.Menus.currentLevel = Parent.SaveData[Parent.ContiuneSlot].CurrentCampaignLevel;

                                // A save whose LockedLevelPuzzleMode is null gets new 15-entry
                                // arrays for both puzzle fields, so the copy loop below can index
                                // them.
                                if (Parent.SaveData[Parent.ContiuneSlot].LockedLevelPuzzleMode == null)
                                {
                                    Parent.SaveData[Parent.ContiuneSlot].LockedLevelPuzzleMode = new bool[15];
                                    Parent.SaveData[Parent.ContiuneSlot].CompleatedLevelPuzzelMode = new bool[15];
                                }

                                for (int I = 0; I < 15; I++)
                                {

                                    Parent.LockedLevelPuzzleMode[I] = Parent.SaveData[Parent.ContiuneSlot].LockedLevelPuzzleMode[I];
                                    Parent.CompleatedLevelPuzzelMode[I] = Parent.SaveData[Parent.ContiuneSlot].CompleatedLevelPuzzelMode[I];
                                }


                                // Puzzle level 0's LockedLevelPuzzleMode flag is always set true
                                // in the live array, whatever the save holds; the save itself is
                                // not changed here.
                                Parent.LockedLevelPuzzleMode[0] = true;


                                // Speed-run unlocks are copied from the save when present.
                                // Otherwise the save gets an all-false array and the live flags
                                // are cleared with it.
                                if (Parent.SaveData[Parent.ContiuneSlot].SpeedrunModeUnlockedLevels != null)
                                {
                                    // The copy runs over NumberOfPuzzleLevels entries, so the
                                    // saved array must be at least that long.
                                    for (int I = 0; I < Parent.NumberOfPuzzleLevels; I++)
                                    {
                                        Parent.SpeedRunsLevelsUnloced[I] = Parent.SaveData[Parent.ContiuneSlot].SpeedrunModeUnlockedLevels[I];
                                    }
                                }
                                else
                                {
                                    Parent.SaveData[Parent.ContiuneSlot].SpeedrunModeUnlockedLevels = new bool[Parent.NumberOfPuzzleLevels];

                                    for (int I = 0; I < Parent.NumberOfPuzzleLevels; I++)
                                    {
                                        Parent.SaveData[Parent.ContiuneSlot].SpeedrunModeUnlockedLevels[I] = false;
                                        Parent.SpeedRunsLevelsUnloced[I] = false;
                                    }
                                }


                                // A stored difficulty of 0 is taken as unset and becomes 2.
                                Parent.Difficulty = Parent.SaveData[SlotSelected].Diff;

                                if (Parent.Difficulty == 0)
                                {
                                    Parent.Difficulty = 2;
                                }

                                // A save with no SGravity gets a fresh PlayerStatsClass, which
                                // replaces the gravity and stamina values copied into Stats above.
                                if (Parent.SaveData[SlotSelected].SGravity == null)
                                {
                                    Parent.Player1.Stats = new PlayerStatsClass();
                                }


                                StartingNewGame = false;

                                // A save still at level 0 goes to the difficulty screen with the
                                // cursor at the top; any later level goes straight to the play
                                // list.
                                if (currentLevel == 0)
                                {
                                    CurrentMenu = "dif";
                                    optSelected = 0;
                                    Bolders.NextMenu("Difficulty", "Easy", "Normal", "Hard", "Expert");
                                }
                                else
                                {
                                    Bolders.NextMenu("Play", "Campaign", "Speed Runs", "Games", "Puzzle");
                                }


                            }
                        }
                        #endregion
                        
                        #region Wipe Old Slot
                        else
                        {
                            // Choices 1 and 2 both need a slot, so the next confirm picks one.
                            SelectingSlot = true;
                        }
                        #endregion
                    }
                    else  // you pressed a slot
                    {

                        // For both new and loaded games, the chosen slot becomes the one written
                        // on save.
                        Parent.CurrentSaveingNumber = SlotSelected;

                        // Wipe Old Slot
                        if (SelectingNewGame == 1)
                        {
                            // New game: the slot becomes the continue slot, the play screen is set
                            // up, and then the difficulty screen is shown on top of it.
                            Parent.ContiuneSlot = SlotSelected;

                            CurrentMenu = "singleplayer";
                            ChangeMenu();

                            CurrentMenu = "dif";
                            optSelected = 0;
                            Bolders.NextMenu("Difficulty", "Easy", "Normal", "Hard", "Expert");


                            // Campaign progress is reset to its start: the cinematic is reset, the
                            // level goes to 0, stats are fresh, health and stamina maxima are 100,
                            // and the campaign level is 0.
                            Reset_Cinamatic();
                            currentLevel = 0;
                            Parent.Player1.Stats = new PlayerStatsClass();
                            Parent.Player1.MaxHelth = 100;
                            Parent.Player1.MaxStaminer = 100;
                            Parent.ContiuneSlot = SlotSelected;
                            Parent.TheCurrentCampaignLevel = 0;






                            // Both flags are cleared so that a later return to the main menu
                            // starts from its top-level list.
                            SelectingSlot = false;
                            StartingNewGame = false;


                            currentcinimatic = 0;

                            // The slot's puzzle and speed-run arrays are replaced with new
                            // all-false arrays, and the live flags are mirrored from them, so the
                            // old save's flags are gone from both memory and SaveData.
                            Parent.SaveData[SlotSelected].LockedLevelPuzzleMode = new bool[15];
                            Parent.SaveData[SlotSelected].CompleatedLevelPuzzelMode = new bool[15];


                            for (int I = 0; I < 15; I++)
                            {


                                Parent.SaveData[SlotSelected].LockedLevelPuzzleMode[I] = false;
                                Parent.LockedLevelPuzzleMode[I] = Parent.SaveData[SlotSelected].LockedLevelPuzzleMode[I];
                                Parent.SaveData[SlotSelected].CompleatedLevelPuzzelMode[I] = false;

                                Parent.CompleatedLevelPuzzelMode[I] = Parent.SaveData[SlotSelected].CompleatedLevelPuzzelMode[I];
                            }

                            Parent.SaveData[SlotSelected].SpeedrunModeUnlockedLevels = new bool[Parent.NumberOfPuzzleLevels];

                            for (int I = 0; I < Parent.NumberOfPuzzleLevels; I++)
                            {
                                Parent.SaveData[SlotSelected].SpeedrunModeUnlockedLevels[I] = false;
                                Parent.SpeedRunsLevelsUnloced[I] = false;
                            }




                            Parent.ContiuneSlot = SlotSelected;

                            // Puzzle level 0's flag is set in both the save and the live array,
                            // whereas Continue sets only the live one.
                            Parent.SaveData[SlotSelected].LockedLevelPuzzleMode[0] = true;
                            Parent.LockedLevelPuzzleMode[0] = true;
                        }

                        // Load: the same copy steps as Continue, but from the chosen SlotSelected,
                        // which also becomes the continue slot.
                        if (SelectingNewGame == 2)
                        {


                            Parent.ContiuneSlot = SlotSelected;
                            CurrentMenu = "singleplayer";
                            ChangeMenu();

                            Parent.Player1.Stats.GravityProject = Parent.SaveData[SlotSelected].SGravity;
                            Parent.Player1.Stats.GravitySelf = Parent.SaveData[SlotSelected].SGravitySelf;
                            Parent.Player1.Stats.Staminer = Parent.SaveData[SlotSelected].SStaminer;
                            Parent.Player1.MaxStaminer = Parent.SaveData[SlotSelected].MaxStaminer;
                            Parent.Menus.currentLevel = Parent.SaveData[SlotSelected].CurrentCampaignLevel;




                            // Null puzzle arrays are replaced, as in Continue, before the 15-entry
                            // copy.
                            if (Parent.SaveData[SlotSelected].LockedLevelPuzzleMode == null)
                            {
                                Parent.SaveData[SlotSelected].LockedLevelPuzzleMode = new bool[15];
                                Parent.SaveData[SlotSelected].CompleatedLevelPuzzelMode = new bool[15];
                            }

                            for (int I = 0; I < 15; I++)
                            {

                                Parent.LockedLevelPuzzleMode[I] = Parent.SaveData[SlotSelected].LockedLevelPuzzleMode[I];
                                Parent.CompleatedLevelPuzzelMode[I] = Parent.SaveData[SlotSelected].CompleatedLevelPuzzelMode[I];
                            }


                            Parent.LockedLevelPuzzleMode[0] = true;






                            if (Parent.SaveData[SlotSelected].SpeedrunModeUnlockedLevels != null)
                            {
                                for (int I = 0; I < Parent.NumberOfPuzzleLevels; I++)
                                {
                                    Parent.SpeedRunsLevelsUnloced[I] = Parent.SaveData[SlotSelected].SpeedrunModeUnlockedLevels[I];
                                }
                            }
                            else
                            {
                                Parent.SaveData[SlotSelected].SpeedrunModeUnlockedLevels = new bool[Parent.NumberOfPuzzleLevels];

                                for (int I = 0; I < Parent.NumberOfPuzzleLevels; I++)
                                {
                                    Parent.SaveData[SlotSelected].SpeedrunModeUnlockedLevels[I] = false;
                                    Parent.SpeedRunsLevelsUnloced[I] = false;
                                }
                            }





                            Parent.Difficulty = Parent.SaveData[SlotSelected].Diff;

                            if (Parent.Difficulty == 0)
                            {
                                Parent.Difficulty = 2;
                            }

                            if (Parent.SaveData[SlotSelected].SGravity == null)
                            {
                                Parent.Player1.Stats = new PlayerStatsClass();
                            }





                            Parent.ContiuneSlot = SlotSelected;

                            SelectingSlot = false;
                            StartingNewGame = false;


                            // Same routing as Continue: level 0 asks for a difficulty, and any
                            // other level opens the play list.
                            if (currentLevel == 0)
                            {
                                CurrentMenu = "dif";
                                optSelected = 0;
                                Bolders.NextMenu("Difficulty", "Easy", "Normal", "Hard", "Expert");
                            }
                            else
                            {
                                Bolders.NextMenu("Play", "Campaign", "Speed Runs", "Games", "Puzzle");
                            }



                        }


                    }






                }
            }
            // Back or B steps out one level: from the main list to the splash screen, or from
            // either new-game list straight back to the main list.
            if ((Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back)) || Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released)
            {
                if (StartingNewGame == false)
                {


                    CurrentMenu = "splashscreen";
                    ChangeMenu();

                }
                else
                {

                    if (SelectingSlot == true)
                    {
                        SelectingSlot = false;
                    }
                    StartingNewGame = false;
                }

            }
        }
        /// <summary>
        /// Handles the play list: Campaign, Speed Runs, Games and Puzzle at optSelected 0 to 3. Up
        /// and Down stop at the ends instead of wrapping.
        /// </summary>
        private void UpdateSinglePlayer(ref GameTime time)
        {

            #region Back
            if ((Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back)) || (Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released))
            {
                // Back returns to the main menu with labels matching the trial state and the
                // cursor on Play.
                CurrentMenu = "mainmenu";
                ChangeMenu();
                if (Guide.IsTrialMode == false)
                {
                    Bolders.PreviousMenu("Gravity", "Play", "Create", "Options", "Exit");
                }
                else
                {
                    Bolders.PreviousMenu("Gravity", "Play", "Purchase", "Options", "Exit");
                }
                optSelected = 0;


            }
            #endregion
            #region Up
            if ((Parent.kb.IsKeyDown(Keys.Up) && Parent.lastkb.IsKeyUp(Keys.Up)) || (Parent.Pad1.ThumbSticks.Left.Y > 0.8f && Parent.LastPad1.ThumbSticks.Left.Y <= 0.8f) || (Parent.Pad1.DPad.Up == ButtonState.Pressed))
            {
                if (Parent.LastPad1.DPad.Up == ButtonState.Released)
                {
                    if (optSelected > 0)
                    {
                        optSelected--;
                    }
                }
            }
            #endregion
            #region Down
            if ((Parent.kb.IsKeyDown(Keys.Down) && Parent.lastkb.IsKeyUp(Keys.Down)) || (Parent.Pad1.ThumbSticks.Left.Y < -0.8f && Parent.LastPad1.ThumbSticks.Left.Y >= -0.8f) || (Parent.Pad1.DPad.Down == ButtonState.Pressed))
            {
                if (Parent.LastPad1.DPad.Down == ButtonState.Released)
                {
                    if (optSelected < 3)
                    {
                        optSelected++;
                    }

                }
            }
            #endregion
            #region A
            // A uses the same split edge test as Down, and Score_Offset is cleared on every press
            // before the choice is handled.
            if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter)) || (Parent.Pad1.Buttons.A == ButtonState.Pressed))
            {
                if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                {
                    Score_Offset = 0;
                    if (optSelected == 0)
                    {
                        // At level 0 the campaign starts with its opening cinematic: the screen
                        // fades to black, the timer restarts, and CimimaticLockOut stops the menu
                        // handlers in Update.
                        if (currentLevel == 0)
                        {
                            RsLib.FadeToColor(Color.Black);
                            timer = 0;
                            CimimaticLockOut = true;
                            CurrentMenu = "campaign";
                            currentLevel = 0;
                        }
                        else
                        {
                            if (Guide.IsTrialMode == false)
                            {
                                CurrentMenu = "campaign";
                                // Level files are numbered from one, so currentLevel 2 loads
                                // Level3.map.
                                Parent.LevelSavingLoading.Load("content\\Levels\\Campagn\\Level" + (currentLevel + 1).ToString() + ".map", false, false);
                            }
                            else
                            {
                                // The trial allows currentLevel up to 4 here, so Level5.map is the
                                // last level reachable through this path.
                                if (currentLevel < 5)
                                {
                                    CurrentMenu = "campaign";
                                    Parent.LevelSavingLoading.Load("content\\Levels\\Campagn\\Level" + (currentLevel + 1).ToString() + ".map", false, false);
                                }

                                else
                                {
                                    Parent.MessageBoxHander.NewMsg("Trial Mode", "This level is unavailable in", "trial mode");
                                }

                            }
                        }
                        
                    }


                    if (optSelected == 1)
                    {
                        // Speed runs: optSelected is reset to 0 before the filter, so the list
                        // built is the one for mode tag "0".
                        CurrentMenu = "speedruns";
                        LevelSetSelected = 0;
                        optSelected = 0;
                        numberoftimeruns = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);

                        int count = 0;
                        Parent.Top50 = new Highscores.Highscore[50];

                        for (int I = 0; I < numberoftimeruns; I++)
                        {

                            if (Parent.SpeedRunScores[I].Message == optSelected.ToString())
                            {
                                Parent.Top50[count] = Parent.SpeedRunScores[I];
                                count++;
                            }
                        }
                        // numberoftimeruns ends as the index of the last filtered entry, not a
                        // count: 3 matches give 2, and none gives -1.
                        numberoftimeruns = count-1 ;
                    }
                    if (optSelected == 2)
                    {


                        if (Guide.IsTrialMode == false)
                        {
                            CurrentMenu = "games";
                            ChangeMenu();

                            optSelected = 0;

                            Parent.Top50 = new Highscores.Highscore[50];
                            numberoftimeruns = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
                            int count = 0;

                            // get 50 top scores for this one mode
                            for (int I = 0; I < numberoftimeruns; I++)
                            {

                                // With optSelected just set to 0, the tag compared is "55".
                                if (Parent.SpeedRunScores[I].Message == (optSelected + 55).ToString())
                                {
                                    Parent.Top50[count] = Parent.SpeedRunScores[I];
                                    count++;
                                }
                            }
                            numberoftimeruns = count-1;
                        }
                        else
                        {
                            Parent.MessageBoxHander.NewMsg("The Gravity Games", "The games are not available in the demo.", "Don't forget you can purchase this game", "from the main menu.");
                        }
                    }


                    if (optSelected == 3)
                    {
                        if (Guide.IsTrialMode == false)
                        {
                            CurrentMenu = "puzzlemode";
                            ChangeMenu();


                            // Puzzle mode opens with the cursor on entry 1.
                            optSelected = 1;

                            // The explanation shows unless CompleatedLevelPuzzelMode[0] is set or
                            // the LockedLevelPuzzleMode flag of level 6 or 11 is set.
                            if (Parent.CompleatedLevelPuzzelMode[0] == true || Parent.LockedLevelPuzzleMode[6] == true || Parent.LockedLevelPuzzleMode[11] == true)
                            {
                                showingExplnation = false;
                            }
                            else
                            {
                                showingExplnation = true;
                            }
                        }
                        else
                        {
                            Parent.MessageBoxHander.NewMsg("Puzzle Mode", "This classic mode is not available in", "the demo. Don't forget you can purchase", "this game from the main menu.");
                        }

                    }



                }
            }
            #endregion
        }
        /// <summary>
        /// Records a finished speed run for mode optSelected and does nothing on other screens.
        /// Times are kept in ticks, and the table receives the negated tick count, so a faster run
        /// stores a larger score: a 90-second run is 900,000,000 ticks and is stored as
        /// -900,000,000.
        /// </summary>
        public void AddPlayerTimeRun()
        {
            if (CurrentMenu == "speedruns")
            {
                RsLib.ClearFade();
                // Gamertag is null when nobody is signed in at the profile's controller; the Top50
                // search below then matches only rows whose Gamer is null.
                Score_Last_Name = Gamer.SignedInGamers[Parent.ProfileOne.Controler]?.Gamertag;
                Score_Last_Score = Parent.CurrentTimeRun.Ticks * -1L;


                // A stored best of 0 means no time yet, so the first run always becomes the best;
                // after that, only a shorter time replaces it.
                if (Parent.CurrentTimeRun.Ticks < Parent.PersonalBestTimes[optSelected] || Parent.PersonalBestTimes[optSelected] == 0)
                {
                    Parent.PersonalBestTimes[optSelected] = Parent.CurrentTimeRun.Ticks;
                }

                // Negating again turns Score_Last_Score back into the positive tick count, which
                // is also stored as the last attempt. The score sent next is negated once more.
                Parent.LastAttempt[optSelected] = Score_Last_Score = Score_Last_Score * -1L;


                Parent.GloableScores.SetNewScore(Parent.ProfileOne.Controler, Score_Last_Score * -1L, optSelected.ToString());
                // After posting, the table is updated and re-read so that Top50 includes the new
                // run.
                Parent.GloableScores.Update(Parent.GloableTimeSpan);
                numberoftimeruns = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);

                int count = 0;
                Parent.Top50 = new Highscores.Highscore[50];

                for (int I = 0; I < numberoftimeruns; I++)
                {
                    if (Parent.SpeedRunScores[I].Message == optSelected.ToString())
                    {
                        Parent.Top50[count] = Parent.SpeedRunScores[I];
                        count++;
                    }
                }


                // Score_Offset becomes the Top50 row of this player's new run, matched on gamertag
                // and un-negated time. If no row matches, it keeps its previous value.
                for (int I = 0; I < 50; I++)
                {
                    if (Parent.Top50[I] != null)
                    {
                        if (Score_Last_Name == Parent.Top50[I].Gamer)
                        {

                            if (Score_Last_Score == Parent.Top50[I].Score * -1L)
                            {
                                Score_Offset = I;
                                break;
                            }
                        }
                    }
                }
                // Same last-index convention as in UpdateSinglePlayer: count - 1.
                numberoftimeruns = count - 1;

            }
        }
        /// <summary>
        /// Records a game result. Unlike speed runs, a higher amount is better and is stored as is.
        /// tag is what the score is filed under.
        /// </summary>
        public void AddPlayerTimeRun(int tag, float amount)
        {
            RsLib.ClearFade();
            // The float is cast to long, so any fraction is dropped: 12.9 is posted as 12.
            Parent.GloableScores.SetNewScore(Parent.ProfileOne.Controler, (long)amount, tag.ToString());
            Parent.GloableScores.Update(Parent.GloableTimeSpan);
            numberoftimeruns = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
            Score_Last_Name = Gamer.SignedInGamers[Parent.ProfileOne.Controler]?.Gamertag;
            Score_Last_Score = (long)amount;

            // Game results share PersonalBestTimes and LastAttempt with speed runs, offset by 37,
            // and keep the larger value as the best; with optSelected 0 the entry used is 37.
            if (Parent.PersonalBestTimes[optSelected + 37] < Score_Last_Score)
            {
                Parent.PersonalBestTimes[optSelected + 37] = Score_Last_Score;
            }
            Parent.LastAttempt[optSelected + 37] = Score_Last_Score;
            int count = 0;
            Parent.Top50 = new Highscores.Highscore[50];
            for (int I = 0; I < numberoftimeruns; I++)
            {
                // Filtering uses optSelected + 55, not tag. The two agree only when the
                // caller passes that same value.
                if (Parent.SpeedRunScores[I].Message == (optSelected + 55).ToString())
                {
                    Parent.Top50[count] = Parent.SpeedRunScores[I];
                    count++;
                }
            }
            // Rows match on gamertag and on the score as stored, since game scores are not
            // negated.
            for (int I = 0; I < 50; I++)
            {
                if (Parent.Top50[I] != null)
                {
                    if (Score_Last_Name == Parent.Top50[I].Gamer)
                    {
                        if (Score_Last_Score == Parent.Top50[I].Score)
                        {
                            Score_Offset = I;
                            break;
                        }
                    }
                }
            }
            numberoftimeruns = count - 1;
        }
        /// <summary>
        /// Makes the lowest-numbered pad holding Start the profile's controller. If no pad holds
        /// it, the controller stays as it was.
        /// </summary>
        public void GetPlayerOne()
        {
            for (PlayerIndex I = PlayerIndex.One; I <= PlayerIndex.Four; I++)
            {
                if (GamePad.GetState(I).Buttons.Start == ButtonState.Pressed)
                {
                    Parent.ProfileOne.Controler = I;
                    return;
                }
            }
        }
        /// <summary>
        /// Splash screen: each frame first lets any pad claim the profile by holding Start, and
        /// then a Start on Pad1 or an Enter press moves on to the main menu.
        /// </summary>
        public void UpdateSplashScree()
        {
            GetPlayerOne();

            // Pad1's Start is a held test, not an edge test, so the branch runs on the first frame
            // the button is down.
            if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter)) || Parent.Pad1.Buttons.Start == ButtonState.Pressed)
            {
                // Entering the main menu builds the storage device handler, sets loadreq, plays
                // the splash sound and signs the profile in.
                Parent.DeviceHander = new Level_Saving_And_Loading.GetDeviceClass(Parent.Content, null, Parent);
                CurrentMenu = "mainmenu";
                ChangeMenu();
                Parent.loadreq = true;
                Parent.Soundsystem.EffectSystem.SplashScreenStart.Play();


                Parent.ProfileOne.SignPlayerIn();
                // Only the trial label is set here; in the full game, Bolders keeps whatever label
                // it already holds.
                if (Guide.IsTrialMode == true)
                {
                    Bolders.Bolders[1].Text = "Purchase";
                }



                Parent.GloableScores.userWantsToLoad_ = false;

                // Speed-run unlocks are cleared until a save slot is chosen and its own flags are
                // copied in.
                for (int I = 0; I < Parent.NumberOfPuzzleLevels; I++)
                {
                    Parent.SpeedRunsLevelsUnloced[I] = false;
                }

            }

        }
    }
}
