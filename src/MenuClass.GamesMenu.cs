/*
 * Runs the games menu, which offers three mini-games (high jump, long jump and box toss) and a
 * leaderboard for the selected one. UpdateGamesMenu reads keyboard and pad input each frame. It
 * moves optSelected within 0 to 2 and scrolls the leaderboard through Score_Offset. When the
 * selection changes, it rebuilds Parent.Top50 from the speed-run scores whose Message holds that
 * game's code. On confirm it loads the chosen game's map. DrawGamesMenu then draws the cards, the
 * selected game's stats and up to ten leaderboard rows, using optSelected, Score_Offset,
 * numberoftimeruns and lastpos as they were left.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        public void UpdateGamesMenu()
        {
            GamePadThumbSticks currentThumbSticks = Parent.Pad1.ThumbSticks;
            // A right-stick deflection beyond 0.2 adds this frame's elapsed milliseconds to the
            // timer, and any smaller deflection resets it to zero.
            if (Math.Abs(currentThumbSticks.Right.Y) > 0.2f)
            {
                ThumbStickTimer += Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                ThumbStickTimer = 0;
            }
            // After the stick has been held for more than 500 ms, the offset steps by one every
            // frame. Pulling down (negative Y) scrolls further into the list and pushing up
            // scrolls back, kept within 0 to 48.
            if (ThumbStickTimer >500)
            {
                currentThumbSticks = Parent.Pad1.ThumbSticks;
                if (currentThumbSticks.Right.Y < -0.2f && Score_Offset < 48)
                {
                    Score_Offset++;
                }
                currentThumbSticks = Parent.Pad1.ThumbSticks;
                if (currentThumbSticks.Right.Y > 0.2f && Score_Offset > 0)
                {
                    Score_Offset--;
                }
            }
            // T and G scroll one row per frame while held, because there is no last-frame check;
            // they use the same 0 to 48 range.
            if (Parent.kb.IsKeyDown(Keys.T) && Score_Offset < 48)
            {
                Score_Offset++;
            }
            if (Parent.kb.IsKeyDown(Keys.G) && Score_Offset > 0)
            {
                Score_Offset--;
            }


            // Because & binds tighter than |, the B test reads as "pressed now and released last
            // frame". Either Escape or B returns to the singleplayer menu with its option 2
            // preselected.
            if ((Parent.kb.IsKeyDown(Keys.Escape) & Parent.lastkb.IsKeyUp(Keys.Escape)) | Parent.Pad1.Buttons.B == ButtonState.Pressed & Parent.LastPad1.Buttons.B == ButtonState.Released)
            {
                optSelected = 2;
                CurrentMenu = "singleplayer";
                ChangeMenu();

            }
            // This fires on an Up key edge, on the left stick crossing 0.8 this frame, or while
            // the DPad is held. The inner last-frame DPad test turns a held DPad into one step,
            // and key and stick triggers pass it whenever the DPad was up last frame.
            if ( (Parent.kb.IsKeyDown(Keys.Up) & Parent.lastkb.IsKeyUp(Keys.Up))  | (Parent.Pad1.ThumbSticks.Left.Y > 0.8f & Parent.LastPad1.ThumbSticks.Left.Y <= 0.8f) | Parent.Pad1.DPad.Up == ButtonState.Pressed)
            {
                if (Parent.LastPad1.DPad.Up == ButtonState.Released)
                {
                    if (optSelected > 0)
                    {
                        Score_Offset = 0;
                        optSelected--;
                        // The return value is used as the number of filled entries in
                        // SpeedRunScores.
                        numberoftimeruns =  Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
                        int j = 0;
                        // A fresh 50-slot array is filled in score order with only the entries for
                        // the newly selected game.
                        Parent.Top50 = new Highscores.Highscore[50];
                        for (int i = 0; i < numberoftimeruns; i++)
                        {
                            // The game code is optSelected plus 55 compared as text. For example,
                            // option 1 keeps entries whose Message is "56".
                            if (Parent.SpeedRunScores[i].Message  == "" + ((optSelected + 55)))
                            {
                                Parent.Top50[j] = Parent.SpeedRunScores[i];
                                j++;
                            }
                        }
                        // This stores the index of the last copied entry, not the count. With no
                        // matches it becomes -1, so the draw loop shows no rows.
                        numberoftimeruns = j - 1;
                    }
                }
            }
            // This mirrors the Up handling: a Down key edge, the left stick crossing -0.8, or a
            // held DPad Down limited to one step by the last-frame test.
            if ((Parent.kb.IsKeyDown(Keys.Down) & Parent.lastkb.IsKeyUp(Keys.Down)) | (Parent.Pad1.ThumbSticks.Left.Y < -0.8f & Parent.LastPad1.ThumbSticks.Left.Y >= -0.8f) | Parent.Pad1.DPad.Down == ButtonState.Pressed)
            {
                if (Parent.LastPad1.DPad.Down == ButtonState.Released)
                {
                    // The options run from 0 to 2, one per game card.
                    if (optSelected < 2)
                    {
                        optSelected++;
                        Score_Offset = 0;
                        numberoftimeruns = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
                        int j = 0;
                        Parent.Top50 = new Highscores.Highscore[50];
                        for (int i = 0; i < numberoftimeruns; i++)
                        {
                            if (Parent.SpeedRunScores[i].Message == "" + ((optSelected + 55)))
                            {
                                Parent.Top50[j] = Parent.SpeedRunScores[i];
                                j++;
                            }
                        }
                        numberoftimeruns = j-1;
                    }

                }
            }
            currentThumbSticks = Parent.Pad1.ThumbSticks;
            // A flick of the right stick past 0.8 steps the offset by exactly one. Here the upper
            // limit is 38, not 48.
            if (currentThumbSticks.Right.Y < -0.8f & Parent.LastPad1.ThumbSticks.Right.Y >= -0.8f && Score_Offset < 38)
            {
                Score_Offset++;
            }
            currentThumbSticks = Parent.Pad1.ThumbSticks;
            if (currentThumbSticks.Right.Y > 0.8f & Parent.LastPad1.ThumbSticks.Right.Y <= 0.8f && Score_Offset > 0)
            {
                Score_Offset--;
            }
            // Enter needs a key edge. A needs to have been released last frame, so holding it
            // starts a game only once.
            if ((Parent.kb.IsKeyDown(Keys.Enter) & Parent.lastkb.IsKeyUp(Keys.Enter)) | Parent.Pad1.Buttons.A == ButtonState.Pressed)
            {
                if (Parent.LastPad1.Buttons.A == ButtonState.Released)
                {
                    // Each option sets GameMode and its own mode flag, zeroes CurrentTimeRun,
                    // loads its map, refills Staminer to MaxStaminer and resets that game's
                    // measured value before showing the instructions.
                    if (optSelected == 0)
                    {
                        Parent.GameMode = true;
                        Parent.HeighjumpMode = true;
                        Parent.CurrentTimeRun = new TimeSpan(0);
                        Parent.LevelSavingLoading.Load("content\\Levels\\Games\\heighjump.map", false,false);
                        Parent.Player1.Staminer = Parent.Player1.MaxStaminer;
                        Parent.MaxHeight = 0;
                        Parent.MessageBoxHander.NewMsg("High Jump", "You have 20 seconds to", "try and get as high", "as you can.");
                    }
                    if (optSelected == 1)
                    {
                        Parent.GameMode = true;
                        Parent.LongJumpMode = true;
                        Parent.CurrentTimeRun = new TimeSpan(0);
                        Parent.LevelSavingLoading.Load("content\\Levels\\Games\\longjump.map", false,false);
                        Parent.Player1.Staminer = Parent.Player1.MaxStaminer;
                        Parent.CurrentLength = 0;
                        Parent.MessageBoxHander.NewMsg("Long Jump", "Run to the right whilst jumping and","using gravity, jump at the spikes.","Tip: Use the 'hop skip and jump' method.");
                    }
                    if (optSelected == 2)
                    {
                        Parent.GameMode = true;
                        Parent.HammerThrough = true;
                        Parent.CurrentTimeRun = new TimeSpan(0);
                        Parent.LevelSavingLoading.Load("content\\Levels\\Games\\hamertoss.map", false,false);
                        Parent.Player1.Staminer = Parent.Player1.MaxStaminer;
                        Parent.CurrentDistance = 0; 
                        Parent.MessageBoxHander.NewMsg("Box Toss","There is a box located above your head.","Use your abilities to throw the box","as far as you possibly can.");
                    }
                }
            }
        }
        public void DrawGamesMenu()
        {

            // Three black TaskBar strips form the header, content and footer panels.
            menuBatch.Draw(Parent.ButtonHandler.TaskBar, new Rectangle(0, 0, 1280, 110), Color.Black);
            menuBatch.Draw(Parent.ButtonHandler.TaskBar, new Rectangle(0, 150, 1280, 450), Color.Black);
            menuBatch.Draw(Parent.ButtonHandler.TaskBar, new Rectangle(0, 650, 1280, 150), Color.Black);
            backgroundBatch.End();
            backgroundBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix); 
            
            menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Games", new Vector2(150, 50), Color.White);
            int i = 0;
            // The selected card starts at y 200 minus 110 per option index, minus MenuViewPort.Y,
            // and the loop then places the others 110 apart. For example, optSelected 2 puts the
            // first card at -20 minus MenuViewPort.Y and the selected card at 200 minus
            // MenuViewPort.Y.
            Rectangle menuCard = new Rectangle(200, 200 - (optSelected * 110) - MenuViewPort.Y, 200, 100);
            // A FrontToBack batch draws its sprites at End. The batch is therefore ended before
            // switching to MenuViewPort, so earlier sprites keep the full viewport and the cards
            // are confined to the menu viewport.
            menuBatch.End();
            Parent.GraphicsDevice.Viewport = MenuViewPort;
            menuBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix);
            for (int j = 0; j < 3; j++)
            {
                
                // The games' card textures sit at LevelTextures 37 to 39, and a missing texture is
                // skipped.
                if (Parent.TexturePack.LevelTextures[i+37] != null)
                {
                    menuBatch.Draw(Parent.TexturePack.LevelTextures[i+37], menuCard, Color.White); ;
                }
                    
                // Each card other than the selected one is drawn over with TaskBar in black.
                if (i != optSelected)
                    menuBatch.Draw(Parent.ButtonHandler.TaskBar, menuCard, Color.Black);
                

                menuCard.Y += 110;


                i++;
            }
            menuBatch.End();
            // The render viewport is restored, and a new batch is begun, for the stats and
            // leaderboard text.
            Parent.GraphicsDevice.Viewport = Parent.RenderViewport;
            menuBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix);  
            menuBatch.Draw(Parent.ButtonHandler.TaskBar, new Rectangle(400, 240, 200, 5), Color.White);
            if (optSelected == 0)
                menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "High Jump", new Vector2(600, 145), Color.White);
            else if (optSelected == 1)
                menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Long Jump", new Vector2(600, 145), Color.White);
            else if (optSelected == 2)
                menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Box Throw", new Vector2(600, 145), Color.White);
            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Last Attempt:", new Vector2(600, 200), Color.White);
            // LastAttempt and PersonalBestTimes use the same +37 offset as the card textures.
            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "" + Parent.LastAttempt[optSelected + 37], new Vector2(810,201), Color.White);
            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Personal Best:", new Vector2(600, 240), Color.White);
            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "" + Parent.PersonalBestTimes[optSelected+ 37], new Vector2(810, 241), Color.White);
            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "#", new Vector2(600, 270), Color.White);
            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Name", new Vector2(650, 270), Color.White);
            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Score", new Vector2(950, 270), Color.White);
            int rowsDrawn = 0;
            // The bar is shown once the last index reaches 9 or more, meaning at least ten
            // entries.
            if (numberoftimeruns >= 10)
            {
                menuBatch.Draw(BarTexture, new Vector2(1070, 350), Color.White);
            }
            if (Score_Offset < 0)
                Score_Offset = 0;
            // This is reset every frame, so only the first entry matching the signed-in gamertag
            // in the visible window is drawn in yellow.
            havehilighedscore = false;
            // The loop runs up to and including the last filled index. A row is drawn at y 270 +
            // (row + 1) * 30, so row 0 lands at 300.
            for (int row = 0; row <= numberoftimeruns; row++)
            {

                // The check keeps the index inside the 50 slots and skips empty ones.
                if (row < 50 && (row + Score_Offset) < 50 && Parent.Top50[row + Score_Offset] != null)
                {
                    // Names and scores are drawn only when a gamer is signed in on ProfileOne's
                    // controller, while the rank column below is drawn either way.
                    if (Gamer.SignedInGamers[Parent.ProfileOne.Controler] != null)
                    {
                        // Only the first row that matches the signed-in gamertag is yellow.
                        if (Parent.Top50[row + Score_Offset].Gamer == Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag && !havehilighedscore)
                        {
                            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, Parent.Top50[row + Score_Offset].Gamer, new Vector2(650, 270 + (row + 1) * 30), Color.Yellow);
                            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, Parent.Top50[row + Score_Offset].Score.ToString(), new Vector2(950, 270 + (row + 1) * 30), Color.Yellow);
                            havehilighedscore = true;
                        }
                        else
                        {
                            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, Parent.Top50[row + Score_Offset].Gamer, new Vector2(650, 270 + (row + 1) * 30), Color.White);
                            menuBatch.DrawString(Parent.FontPack.DebugFontLarge, Parent.Top50[row + Score_Offset].Score.ToString(), new Vector2(950, 270 + (row + 1) * 30), Color.White);
                        }
                    }
                    // A score equal to the previous entry's reuses the earlier rank. For example,
                    // with offset 0 and equal scores at rows 0 and 1, row 0 prints 1 and stores
                    // lastpos 0, and row 1 also prints 1.
                    if ((row + Score_Offset - 1 >= 0) && Parent.Top50[row + Score_Offset] != null && Parent.Top50[row + Score_Offset].Score == Parent.Top50[row + Score_Offset - 1].Score)
                    {
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "" + ((lastpos + Score_Offset + 1)), new Vector2(600, 270 + (row + 1) * 30), Color.White);
                    }
                    else
                    {
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "" + ((row + Score_Offset + 1)), new Vector2(600, 270 + (row + 1) * 30), Color.White);
                        lastpos = (byte)row;
                    }
                    rowsDrawn++;
                    // Drawing stops after ten rows, so the visible window covers
                    // Top50[Score_Offset] through Top50[Score_Offset + 9].
                    if (rowsDrawn == 10)
                        break;
                }
            }
            
        }


    }
}
