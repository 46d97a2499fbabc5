/*
 * Draws and updates the menu screens: the speed-run level list with its top-50 board, the main
 * menu's swinging label, the splash screen, the options volume labels, the difficulty picker, the
 * puzzle-mode grid and the background pieces. The update methods compare current and previous
 * keyboard and pad states from Parent, so most input acts only on a new press. They then change
 * CurrentMenu, optSelected and the Bolders labels. The draw methods read that same optSelected to
 * decide which entry is lit, where lists scroll and which location the animated pieces ease
 * toward. Drawing goes through menuBatch, with some overlays through Parent.guiBatch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ProjectMercury;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        /// <summary>
        /// Draws nothing unless a level set is chosen, meaning LevelSetSelected is not -1.
        /// havehilighedscore is reset first, so on each call at most one board row is drawn in
        /// yellow: the first whose name matches the signed-in gamertag.
        /// </summary>
        public void DrawSpeedRuns()
        {
            havehilighedscore = false;
            if (LevelSetSelected != -1)
            {
                menuBatch.Draw(Parent.ButtonHandler.TaskBar, new Rectangle(0, 0, 1280, 110), Color.Black);
                menuBatch.Draw(Parent.ButtonHandler.TaskBar, new Rectangle(0, 150, 1280, 450), Color.Black);
                menuBatch.Draw(Parent.ButtonHandler.TaskBar, new Rectangle(0, 650, 1280, 150), Color.Black);
                backgroundBatch.End();
                backgroundBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix);
                menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, SpeedRunNames[LevelSetSelected], new Vector2(150, 50), Color.White);

                int levelIndex = 0;
                // The list scrolls so the selected level always sits at Y = 200 - MenuViewPort.Y.
                // For optSelected 2, the first tile starts at -20 - MenuViewPort.Y and the third
                // lands on 200, since each tile steps down 110.
                Rectangle LevelRect = new Rectangle(200, 200 - optSelected * 110 - MenuViewPort.Y, 200, 100);
                // menuBatch is ended before the viewport switches to MenuViewPort and begun again
                // after it, so the level tiles are drawn inside that viewport. The same end,
                // switch and begin order returns to RenderViewport after the loop.
                menuBatch.End();
                Parent.GraphicsDevice.Viewport = MenuViewPort;
                menuBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix);
                for (int Level = 0; Level < Parent.NumberOfPuzzleLevels; Level++)
                {
                    // levelIndex and Level start at 0 and step together, so this is the
                    // same index as Level.
                    if (Parent.TexturePack.LevelTextures[levelIndex] != null)
                        menuBatch.Draw(Parent.TexturePack.LevelTextures[levelIndex], LevelRect, Color.White);
                    // Every tile but the selected one gets a black TaskBar layer drawn over its
                    // picture.
                    if (levelIndex != optSelected)
                        menuBatch.Draw(Parent.ButtonHandler.TaskBar, LevelRect, Color.Black);
                    // Padlocks go through Parent.guiBatch, not menuBatch. They are drawn only for
                    // levels not marked in SpeedRunsLevelsUnloced whose tile top is below Y 50,
                    // placed 60 right of and 122 down from the tile's corner.
                    if (!Parent.SpeedRunsLevelsUnloced[Level] && LevelRect.Y > 50)
                        Parent.guiBatch.Draw(Parent.PadLockIcon, new Vector2(LevelRect.X + 60, LevelRect.Y + 122), Color.Red);
                    LevelRect.Y += 110;
                    levelIndex++;
                }
                menuBatch.End();
                Parent.GraphicsDevice.Viewport = Parent.RenderViewport;
                menuBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix);
                menuBatch.Draw(Parent.ButtonHandler.TaskBar, new Rectangle(400, 240, 200, 5), Color.White);
                // Indices above 21 are puzzle levels and the rest are campaign levels, both
                // numbered from 1: optSelected 22 reads Puzzle Level 1 and optSelected 0 reads
                // Campaign Level 1. This matches DrawPuzzleMode, which draws puzzle level n with
                // LevelTextures[n + 21].
                if (optSelected > 21)
                    menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Puzzle Level " + (optSelected - 21).ToString(), new Vector2(600, 145), Color.White);
                else
                    menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Campaign Level " + (optSelected + 1).ToString(), new Vector2(600, 145), Color.White);
                menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Last Attempt:", new Vector2(600, 200), Color.White);
                // LastAttempt and PersonalBestTimes hold tick counts per level index, which are
                // turned into a TimeSpan for display.
                menuBatch.DrawString(Parent.FontPack.DebugFontLarge, RsLib.Timespan_To_String(new TimeSpan(Parent.LastAttempt[optSelected])), new Vector2(810, 201), Color.White);
                menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Personal Best:", new Vector2(600, 240), Color.White);
                menuBatch.DrawString(Parent.FontPack.DebugFontLarge, RsLib.Timespan_To_String(new TimeSpan(Parent.PersonalBestTimes[optSelected])), new Vector2(810, 241), Color.White);

                menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "#", new Vector2(600, 270), Color.White);
                menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Name", new Vector2(650, 270), Color.White);
                menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Time", new Vector2(950, 270), Color.White);

                // numberofitems counts board rows that passed the null check, whether or not a
                // signed-in gamer let them be drawn, and caps the board at 20 rows.
                int numberofitems = 0;
                
                // The scroll bar texture appears only once there are at least 10 runs.
                if (numberoftimeruns >= 10)
                    menuBatch.Draw(BarTexture, new Vector2(1070, 350), Color.White);
                // Score_Offset is the first board entry shown. A negative value is raised to 0
                // here, so the first index read is never below 0.
                if (Score_Offset < 0)
                    Score_Offset = 0;
                // The loop runs numberoftimeruns + 1 times and reads Top50 at i + Score_Offset,
                // skipping any index of 50 or more. The screen row comes from i alone, so raising
                // Score_Offset by 1 moves every entry up one row.
                for (int i = 0; i <= numberoftimeruns; i++)
                {
                    if ((i + Score_Offset) < 50)
                    {
                        if (Parent.Top50[i + Score_Offset] != null && numberofitems < 20)
                        {
                            // Names and times are drawn only while a gamer is signed in on
                            // ProfileOne's controller. Otherwise the row still counts toward the
                            // 20, and only its rank is drawn.
                            if (Gamer.SignedInGamers[Parent.ProfileOne.Controler] != null)
                            {
                                // Only the first row whose name equals the signed-in gamertag is
                                // lit in yellow; havehilighedscore stops any later match from
                                // being lit on the same call.
                                if ((Parent.Top50[i + Score_Offset].Gamer == Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag) && !havehilighedscore)
                                {
                                    menuBatch.DrawString(Parent.FontPack.DebugFontLarge, Parent.Top50[i + Score_Offset].Gamer, new Vector2(650, 270 + (i + 1) * 30), Color.Yellow);
                                    // Scores are stored negated and turned back into ticks with *
                                    // -1, so a Score of -300000000 shows as 30 seconds. This
                                    // highlighted row always shows the formatted time, even in
                                    // AdminMode.
                                    menuBatch.DrawString(Parent.FontPack.DebugFontLarge, RsLib.Timespan_To_String(new TimeSpan(Parent.Top50[i + Score_Offset].Score * -1)), new Vector2(950, 270 + (i + 1) * 30), Color.Yellow);
                                    havehilighedscore = true;
                                }
                                else
                                {
                                    menuBatch.DrawString(Parent.FontPack.DebugFontLarge, Parent.Top50[i + Score_Offset].Gamer, new Vector2(650, 270 + (i + 1) * 30), Color.White);
                                    // In AdminMode the other rows show the raw tick count in light
                                    // blue instead of a formatted time.
                                    if (!Parent.AdminMode)
                                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, RsLib.Timespan_To_String(new TimeSpan(Parent.Top50[i + Score_Offset].Score * -1)), new Vector2(950, 270 + (i + 1) * 30), Color.White);
                                    else
                                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, (Parent.Top50[i + Score_Offset].Score * -1).ToString(), new Vector2(950, 270 + (i + 1) * 30), Color.LightBlue);
                                }
                            }
                            numberofitems++;
                        }
                        // A score equal to the entry above it repeats the rank of the last row
                        // that was not tied. lastpos holds the loop index, so Score_Offset is
                        // added back. For example, if rows 3 and 4 tie, both show 4. Empty rows
                        // get no rank.
                        if (((i + Score_Offset - 1) >= 0) && (Parent.Top50[i + Score_Offset] != null && Parent.Top50[i + Score_Offset].Score == Parent.Top50[i + Score_Offset - 1].Score))
                            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, (lastpos + Score_Offset + 1).ToString(), new Vector2(600, 270 + (i + 1) * 30), Color.White);
                        else if (Parent.Top50[i + Score_Offset] != null)
                        {
                            // Rows are spaced 30 apart, starting one step
                            // below the header at 270.
                            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, (i + Score_Offset + 1).ToString(), new Vector2(600, 270 + (i + 1) * 30), Color.White);
                            lastpos = (byte)i;
                        }
                        // The twentieth row is the last, after its rank is drawn.
                        if (numberofitems >= 20)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Animates and draws the main menu's selector piece and its label, and eases the
        /// options-screen pieces toward their hide locations while this menu shows.
        /// </summary>
        void DrawMainMenu()
        {

            // Rotation swings back and forth. Once it passes plus or minus a quarter pi (45
            // degrees), the speed flips sign, so the next step turns it back.
            if (DrawNewGameBolder.Rotation > MathHelper.PiOver4 || DrawNewGameBolder.Rotation < -MathHelper.PiOver4)
                DrawNewGameBolder.RotationSpeed *= -1;
            DrawNewGameBolder.Rotation += DrawNewGameBolder.RotationSpeed;
            // flashlenght counts elapsed milliseconds. Above 600 the piece's own sprite is drawn,
            // at or below 600 ArrowBolder is drawn, and past 1200 the count resets, so the two
            // alternate about every 600 ms.
            flashlenght += (int)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            // Each call the piece moves a tenth of the remaining way to its target: newgamepos
            // while a new game is being started, oldgamepos otherwise. From 100 pixels away it
            // moves 10, then 9, then 8.1, slowing as it nears.
            if (!StartingNewGame)
                DrawNewGameBolder.Pos += (oldgamepos - DrawNewGameBolder.Pos) / 10;
            else
                DrawNewGameBolder.Pos += (newgamepos - DrawNewGameBolder.Pos) / 10;

            if (flashlenght > 600)
                menuBatch.Draw(DrawNewGameBolder.Sprite, DrawNewGameBolder.Pos, null,
                    Color.White, DrawNewGameBolder.Rotation, DrawNewGameBolder.center, 1.0f,
                    SpriteEffects.None, 0.0f);
            else
                menuBatch.Draw(ArrowBolder, DrawNewGameBolder.Pos, null,
                    Color.White, DrawNewGameBolder.Rotation, DrawNewGameBolder.center, 1.0f,
                    SpriteEffects.None, 0.0f);

            if (flashlenght > 1200)
                flashlenght = 0;

            // The origin x is the text length times 20, halved, or times 15 for slot text, using
            // integer division. This centers the label on the piece as it rotates; "Play" gives
            // 40.
            if (!SelectingSlot)
                menuBatch.DrawString(Parent.FontPack.DebugFontLarge, NewGameOptions[SelectingNewGame], DrawNewGameBolder.Pos, Color.White, DrawNewGameBolder.Rotation, new Vector2(NewGameOptions[SelectingNewGame].Length * 20 / 2, 10), 1.0f, SpriteEffects.None, 0f);
            else
                menuBatch.DrawString(Parent.FontPack.DebugFontLarge, slotText[SlotSelected], DrawNewGameBolder.Pos, Color.White, DrawNewGameBolder.Rotation, new Vector2(slotText[SlotSelected].Length * 15 / 2, 10), 1.0f, SpriteEffects.None, 0f);

            // The options pieces ease toward their hide locations by a tenth of the remaining
            // distance per call, the same way DrawOptions moves them.
            MusicBolder.Pos += (MusicBolderHideLoc - MusicBolder.Pos) / 10;
            EffectBolder.Pos += (EffectBolderHideLoc - EffectBolder.Pos) / 10;
        }

        public void DrawUnlockArea()
        {

        }

        public void DrawSplashScreen()
        {
            menuBatch.Draw(TitleScreen, Vector2.Zero, Color.White);

            // Frame counter. "Press Start" shows while it is above 30 and
            // it resets after 60.
            flashtimer++;

            if (flashtimer > 30)
            {
                // The black copy one pixel down and right of the white one gives the prompt a
                // shadow.
                menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Press Start", new Vector2(541f, 351f), Color.Black);
                menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Press Start", new Vector2(540f, 350f), Color.White);
            }
            if (flashtimer > 60)
                flashtimer = 0;
        }

        /// <summary>
        /// Copies Player1's gravity, self-gravity and stamina stats and its maximum stamina into
        /// the SaveData entry at CurrentSaveingNumber. That index must already point at the slot
        /// being saved when this is called.
        /// </summary>
        public void StorePlayerData()
        {
            Parent.SaveData[Parent.CurrentSaveingNumber].SGravity = Parent.Player1.Stats.GravityProject;
            Parent.SaveData[Parent.CurrentSaveingNumber].SGravitySelf = Parent.Player1.Stats.GravitySelf;
            Parent.SaveData[Parent.CurrentSaveingNumber].SStaminer = Parent.Player1.Stats.Staminer;
            Parent.SaveData[Parent.CurrentSaveingNumber].MaxStaminer = Parent.Player1.MaxStaminer;
        }

        /// <summary>
        /// Eases the music and effect volume pieces and draws them with their values, then draws
        /// any controls or license overlay.
        /// </summary>
        public void DrawOptions()
        {
            // While Bolders.Nextmenu is set, the pieces keep their rotation and position; they are
            // still drawn below.
            if (!Bolders.Nextmenu)
            {
                if (MusicBolder.Rotation > MathHelper.PiOver4 || MusicBolder.Rotation < -MathHelper.PiOver4)
                    MusicBolder.RotationSpeed *= -1;
                MusicBolder.Rotation += MusicBolder.RotationSpeed;
                if (EffectBolder.Rotation > MathHelper.PiOver4 || EffectBolder.Rotation < -MathHelper.PiOver4)
                    EffectBolder.RotationSpeed *= -1;
                EffectBolder.Rotation += EffectBolder.RotationSpeed;

                // optSelected 0 brings the music piece to its start location and 1 brings the
                // effects piece. Any other value sends both toward their hide locations, each
                // moving a tenth of the remaining distance per call.
                if (optSelected == 0)
                    MusicBolder.Pos += (MusicBolderStartLoc - MusicBolder.Pos) / 10;
                else
                    MusicBolder.Pos += (MusicBolderHideLoc - MusicBolder.Pos) / 10;
                if (optSelected == 1)
                    EffectBolder.Pos += (EffectBolderStartLoc - EffectBolder.Pos) / 10;
                else
                    EffectBolder.Pos += (EffectBolderHideLoc - EffectBolder.Pos) / 10;
            }

            menuBatch.Draw(MusicBolder.Sprite, MusicBolder.Pos, null,
                    Color.White, MusicBolder.Rotation, MusicBolder.center, 1.0f,
                    SpriteEffects.None, 0.0f);
            // The label is the volume times ten with a percent sign, so a stored 7 reads 70%. The
            // origin uses the length of the number without the sign, times 20, halved.
            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, (Parent.Soundsystem.MusicVolume * 10).ToString() + "%", MusicBolder.Pos, Color.White, MusicBolder.Rotation, new Vector2((Parent.Soundsystem.MusicVolume * 10).ToString().Length * 20 / 2, 10), 1.0f, SpriteEffects.None, 0f);
            menuBatch.Draw(EffectBolder.Sprite, EffectBolder.Pos, null,
                Color.White, EffectBolder.Rotation, EffectBolder.center, 1.0f,
                SpriteEffects.None, 0.0f);
            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, (Parent.Soundsystem.EffectSystem.EffectVolume * 10).ToString() + "%", EffectBolder.Pos, Color.White, EffectBolder.Rotation, new Vector2((Parent.Soundsystem.EffectSystem.EffectVolume * 10).ToString().Length * 20 / 2, 10), 1.0f, SpriteEffects.None, 0f);
            
            if (ShowControls)
                Parent.guiBatch.Draw(Parent.ControlerTexture, Vector2.Zero, Color.White);
            // The license image is drawn licenseoffset pixels higher, so raising licenseoffset
            // scrolls it up.
            if(ShowLicense)
                Parent.guiBatch.Draw(Parent.TexturePack.Licensetexture, new Vector2(0, - licenseoffset), Color.White);
    }

        public void ClearMenu()
        {
            Parent.LevelSavingLoading.Load("", false, true);
        }

        public void ChangeMenu()
        {
        }

        /// <summary>
        /// Handles the difficulty list. Back or B returns to the main menu, up and down move among
        /// four entries, and Enter or A sets the difficulty and opens the single-player menu.
        /// </summary>
        public void UpdateDiff()
        {
            // Back or B acts only on the frame it is first pressed. In trial mode the second
            // main-menu entry reads Purchase instead of Create.
            if ((Parent.kb.IsKeyDown(Keys.Back) & Parent.lastkb.IsKeyUp(Keys.Back)) || (Parent.Pad1.Buttons.B == ButtonState.Pressed & Parent.LastPad1.Buttons.B == ButtonState.Released))
            {
                CurrentMenu = "mainmenu";
                ChangeMenu();
                if (!Guide.IsTrialMode)
                    Bolders.PreviousMenu("Gravity", "Play", "Create", "Options", "Exit");
                else
                    Bolders.PreviousMenu("Gravity", "Play", "Purchase", "Options", "Exit");
                optSelected = 0;
            }
            // A move needs a fresh key press or the stick crossing 0.8 on this frame, and
            // optSelected stays within 0 to 3.
            if ((Parent.kb.IsKeyDown(Keys.Up) & Parent.lastkb.IsKeyUp(Keys.Up) | ((Parent.Pad1.ThumbSticks.Left.Y > 0.8f) & (Parent.LastPad1.ThumbSticks.Left.Y <= 0.8f))) && optSelected > 0)
                optSelected--;
            if ((Parent.kb.IsKeyDown(Keys.Down) & Parent.lastkb.IsKeyUp(Keys.Down) | ((Parent.Pad1.ThumbSticks.Left.Y < -0.8f) & (Parent.LastPad1.ThumbSticks.Left.Y >= -0.8f))) && optSelected < 3)
                optSelected++;
            if ((Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter)) || Parent.Pad1.Buttons.A == ButtonState.Pressed)
            {
                // The A-released check covers Enter too, so Enter does nothing on a frame where A
                // was already held.
                if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                {
                    // Difficulty ranges from 1 to 4, one above the list index.
                    Parent.Difficulty = optSelected + 1;
                    CurrentMenu = "singleplayer";
                    Bolders.NextMenu("Play", "Campaign", "Speed Runs", "Games", "Puzzle");
                    optSelected = 0;
                }
            }
        }

        /// <summary>
        /// Updates the first numberofbackgroundbolders entries of bgbolders. DrawBackGroundBolders
        /// walks the same range, passing menuBatch by reference.
        /// </summary>
        public void UpdateBackGroundBolders()
        {
            for (int i = 0; i < numberofbackgroundbolders; i++)
            {
                bgbolders[i].Update();
            }
        }

        public void DrawBackGroundBolders()
        {
            for (int i = 0; i < numberofbackgroundbolders; i++)
            {
                bgbolders[i].Draw(ref menuBatch);
            }
        }

        /// <summary>
        /// Handles the puzzle grid, whose selection is 1-based, from 1 to 15, in rows of five.
        /// While the explanation shows, only Enter or a new A press does anything, and it hides the
        /// explanation.
        /// </summary>
        public void UpdatePuzzelMode()
        {
            if (!showingExplnation)
            {
                if ((Parent.kb.IsKeyDown(Keys.Back) & Parent.lastkb.IsKeyUp(Keys.Back)) || (Parent.Pad1.Buttons.B == ButtonState.Pressed & Parent.LastPad1.Buttons.B == ButtonState.Released))
                {
                    CurrentMenu = "singleplayer";
                    ChangeMenu();
                    optSelected = 3;
                }
                // A selection of 0 or less becomes 1 here, before any move is applied.
                if (optSelected <= 0)
                    optSelected = 1;
                // Up and down move a whole row of five. Up works only from 6 or higher and down
                // only from 10 or lower, so the result stays within 1 to 15: 7 up gives 2, and 7
                // down gives 12. Each direction, even from the keyboard or stick, acts only if the
                // matching DPad button was released on the last frame.
                if (Parent.kb.IsKeyDown(Keys.Up) & Parent.lastkb.IsKeyUp(Keys.Up) || (((Parent.Pad1.ThumbSticks.Left.Y > 0.8f) & (Parent.LastPad1.ThumbSticks.Left.Y <= 0.8f)) || (Parent.Pad1.DPad.Up == ButtonState.Pressed)))
                {
                    if (Parent.LastPad1.DPad.Up == ButtonState.Released)
                        if (optSelected > 5)
                            optSelected -= 5;
                }
                if (Parent.kb.IsKeyDown(Keys.Down) & Parent.lastkb.IsKeyUp(Keys.Down) || (((Parent.Pad1.ThumbSticks.Left.Y < -0.8f) & (Parent.LastPad1.ThumbSticks.Left.Y >= -0.8f)) || (Parent.Pad1.DPad.Down == ButtonState.Pressed)))
                    if (Parent.LastPad1.DPad.Down == ButtonState.Released)
                        if (optSelected < 11)
                            optSelected += 5;
                // Left and right step by one within 1 to 15 and run across row ends, so 6 left
                // gives 5.
                if (Parent.kb.IsKeyDown(Keys.Left) & Parent.lastkb.IsKeyUp(Keys.Left) || (((Parent.Pad1.ThumbSticks.Left.X < -0.8f) & (Parent.LastPad1.ThumbSticks.Left.X >= -0.8f)) || (Parent.Pad1.DPad.Left == ButtonState.Pressed)))
                {
                    if (Parent.LastPad1.DPad.Left == ButtonState.Released)
                        if (optSelected > 1)
                            optSelected--;
                }
                if (Parent.kb.IsKeyDown(Keys.Right) & Parent.lastkb.IsKeyUp(Keys.Right) || (((Parent.Pad1.ThumbSticks.Left.X > 0.8f) & (Parent.LastPad1.ThumbSticks.Left.X <= 0.8f)) || (Parent.Pad1.DPad.Right == ButtonState.Pressed)))
                    if (Parent.LastPad1.DPad.Right == ButtonState.Released)
                        if (optSelected < 15)
                            optSelected++;
                if ((Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter)) || (Parent.Pad1.Buttons.A == ButtonState.Pressed))
                    if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                    {
                        // A true entry in LockedLevelPuzzleMode lets the level load, and false
                        // shows the locked message. Selection 7 loads
                        // content\Levels\PuzzleMode\Level7p.map.
                        if (Parent.LockedLevelPuzzleMode[optSelected-1])
                        {
                            Parent.LevelSavingLoading.Load("content\\Levels\\PuzzleMode\\Level" + optSelected.ToString() + "p.map", false, false);
                            Parent.GameMode = true;
                            // After the load, the player is placed at Player1StartLoc with full
                            // health and no rotation, and the run timer is cleared.
                            Parent.Player1.body.Enabled = true;
                            Parent.Player1.body.Position = Parent.Player1StartLoc;

                            Parent.Player1.Helth = 100;
                            Parent.Player1.body.Rotation = 0;
                            Parent.CreateLevelStart();
                            Parent.CurrentTimeRun = TimeSpan.Zero;
                            StartLevel = 30;
                        }
                        else
                        {
                            Parent.MessageBoxHander.NewMsg("Level Locked", "This level is locked you must", "unlock it to be able to play it!");
                        }
                    }
            }
            else
            {
                if (Parent.Pad1.Buttons.A == ButtonState.Pressed & Parent.LastPad1.Buttons.A == ButtonState.Released || (Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter)))
                    showingExplnation = false;
            }
        }
        /// <summary>
        /// Draws the 15 puzzle tiles as a five-by-three grid over a black-tinted title image, then
        /// draws the explanation image on top when it is showing.
        /// </summary>
        public void DrawPuzzleMode()
        {
            menuBatch.Draw(TitleScreen, Vector2.Zero, Color.Black);

            menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Puzzle Mode", new Vector2(100, 90), Color.White);

            // level counts from 1 to 15 across each row and then down. Tile n sits at (130 + 210x,
            // 150 + 160y) and uses LevelTextures[n + 21]; level 7, with x 1 and y 1, is at (340,
            // 310).
            byte level = 0;
            for (byte y = 0; y < 3; y++)
                for (byte x = 0; x < 5; x++)
                {
                    level++;
                    // Where the LockedLevelPuzzleMode entry is false, the tile gets a padlock and
                    // a half-transparent label, and it is faded to alpha 100 unless selected. The
                    // selected tile is tinted blue in either branch.
                    if (!Parent.LockedLevelPuzzleMode[level - 1])
                    {
                        if (optSelected == level)
                        {
                            menuBatch.Draw(Parent.TexturePack.LevelTextures[level + 21], new Rectangle(130 + 210 * x, 150 + 160 * y, 200, 150), Color.Blue);
                        }
                        else
                        {
                            menuBatch.Draw(Parent.TexturePack.LevelTextures[level + 21], new Rectangle(130 + 210 * x, 150 + 160 * y, 200, 150), new Color(255, 255, 255, 100));
                        }
                        menuBatch.Draw(Parent.PadLockIcon, new Rectangle(190 + 210 * x, 190 + 160 * y, 80, 90), Color.White);
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Level " + level.ToString(), new Vector2(132 + 210 * x, 152 + 160 * y), Color.Black);
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Level " + level.ToString(), new Vector2(130 + 210 * x, 150 + 160 * y), new Color(255, 255, 255, 128));
                    }
                    else
                    {
                        if (optSelected == level)
                        {
                            menuBatch.Draw(Parent.TexturePack.LevelTextures[level + 21], new Rectangle(130 + 210 * x, 150 + 160 * y, 200, 150), Color.Blue);
                        }
                        else
                        {
                            menuBatch.Draw(Parent.TexturePack.LevelTextures[level + 21], new Rectangle(130 + 210 * x, 150 + 160 * y, 200, 150), Color.White);
                        }
                        // Tiles with a true LockedLevelPuzzleMode entry get a tick when
                        // CompleatedLevelPuzzelMode marks them done.
                        if (Parent.CompleatedLevelPuzzelMode[level - 1])
                        {
                            menuBatch.Draw(Parent.TickIcon, new Rectangle(170 + 210 * x, 190 + 160 * y, 120, 90), Color.White);
                        }
                        // Each label is drawn twice, with the black copy two pixels down and right
                        // first, to give it a shadow.
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Level " + level.ToString(), new Vector2(132 + 210 * x, 152 + 160 * y), Color.Black);
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Level " + level.ToString(), new Vector2(130 + 210 * x, 150 + 160 * y), Color.White);
                    }
                }

            // The explanation image is drawn last so it covers the grid.
            if (showingExplnation)
            {
                menuBatch.Draw(PuzzleDiscription, Vector2.Zero, Color.White);
            }
        }
    }
}
