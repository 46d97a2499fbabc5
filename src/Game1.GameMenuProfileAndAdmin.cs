/*
 * Keeps the save-data structs, draws the in-game pause menu, resets per-profile state when a gamer
 * signs out or in, and runs an admin screen for checking high-score entries. The admin screen is
 * driven by UpdateAdminMode: Left and Right pick one of three fields, Enter opens the Guide
 * keyboard, and its callbacks write the typed text into GamerTagToRemove, ScoreToRemover or
 * LevelToRemove. D then looks up that gamertag's scores through GloableScores and reports through
 * MessageBoxHander when the score or level is not found; DrawAdminMode shows the three fields and
 * highlights the one chosen by adminmodecounter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;
using System.IO.Compression;
using System.Xml.Serialization;
using Highscores;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Renderers;


namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// Serializable speed-run records: times are split over int arrays of minutes, seconds and ms,
    /// beside an array of names.
    /// </summary>
    [Serializable]
    public struct SpeedRunData
    {
        public Int32[] ms;
        public Int32[] seconds;
        public Int32[] mins;
        public string[] name;
    }

    
     /// <summary>
     /// Serializable save record; OnSignOut creates three of these as SaveData.
     /// </summary>
     [Serializable]
    public struct SaveStru
    {
         
        public float MaxHelth;
        public float MaxStaminer;
        public StatClass SStaminer;
        public StatClass SGravitySelf;
        public StatClass SGravity;
        public float Diff;

        public int CurrentCampaignLevel;

        /// <summary>
        /// Per-level flags for puzzle mode; the array length is set wherever the struct is filled.
        /// </summary>
        public bool[] LockedLevelPuzzleMode;

        public bool[] CompleatedLevelPuzzelMode;

       

        public bool[] SpeedrunModeUnlockedLevels;

        
        
    }
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
    
         /// <summary>
         /// Draws the pause menu. The entry whose index equals InGameMenuOpt is drawn white and the
         /// rest yellow, so white marks the selection.
         /// </summary>
         public void DrawGameMenu()
        {
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 0, 1280, 100), Color.Black);

            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 150, 1280, 720-150), Color.Black);

            guiBatch.DrawString(FontPack.DebugFontLarge, "Game Menu", new Vector2(400, 200), Color.White);

            if (InGameMenuOpt == 0)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(400, 300), Color.White);
                // Only the Resume entry fires the selection particle effect when selected; the
                // offset puts it near the text.
                SelectionEmitter.Trigger(new Vector2(400 + 55, 300 + 25));
            }
            else
                guiBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(400, 300), Color.Yellow);


            if (InGameMenuOpt == 1)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Re-Start Level", new Vector2(400, 350), Color.White);
             
                
            }

            else
                guiBatch.DrawString(FontPack.DebugFontLarge, "Re-Start Level", new Vector2(400, 350), Color.Yellow);


            // With no checkpoint, an unselected checkpoint entry is drawn gray instead of yellow.
            if (InGameMenuOpt == 2)
                guiBatch.DrawString(FontPack.DebugFontLarge, "Re-Start CheckPoint", new Vector2(400, 400), Color.White);

            else if (GotCheckPoint)
                guiBatch.DrawString(FontPack.DebugFontLarge, "Re-Start CheckPoint", new Vector2(400, 400), Color.Yellow);
            else
                guiBatch.DrawString(FontPack.DebugFontLarge, "Re-Start CheckPoint", new Vector2(400, 400),Color.Gray);

            // Option 3 is the same slot in both modes; only its label changes with
            // LevelEditorMode.
            if (LevelEditorMode)
            {
                if (InGameMenuOpt == 3)
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Return To Level Editor", new Vector2(400, 450), Color.White);
                else
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Return To Level Editor", new Vector2(400, 450), Color.Yellow);
            }
            else
            {
                if (InGameMenuOpt == 3)
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Exit Game", new Vector2(400, 450), Color.White);
                else
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Exit Game", new Vector2(400, 450), Color.Yellow);

            }

        }
    /// <summary>
    /// Resets every per-profile value to defaults so nothing from the previous gamer carries over.
    /// </summary>
    public void OnSignOut()
    {
        GameMode = false;
        Player1.Stats = new PlayerStatsClass();
        // Three empty save slots; ContiuneSlot of -1 points at none of them.
        SaveData = new SaveStru[3];
        ContiuneSlot = -1;
        ProflieSaving = new ProfileData(this);


        // Best and last times are reset to 0 for all 40 entries.
        PersonalBestTimes = new long[40];
        LastAttempt = new long[40];
        for (int i = 0; i < 40; i++)
        {
            PersonalBestTimes[i] = 0;
            LastAttempt[i] = 0;
        }
      
        
        InizializeSpeedRunData();
        
        // A new MenuClass is built, which drops whatever menu was open.
        Menus = new MenuClass(this);
        LevelEditorMode = false;
        // Every pending _Thread_ request flag is cleared, the same set that OnSignIn clears.
        _Thread_CreateCheckPoint = false;
        _Thread_CreateLevelStart = false;
        _Thread_LoadCheckPoint = false;
        _Thread_LoadLevelStart = false;
        _Thread_Phyiscs_Prossesing_Load = false;
        _Thread_Phyiscs_Prossesing_Save = false;
        _Thread_Physics_LoadMapRequest = false;
        _Thread_Physics_SaveMapRequest = false;
        RsLib.ClearFade();
        RsLib.ClearFlash();
    }

    /// <summary>
    /// Leaves game and editor mode and clears the thread request flags, but keeps profile data,
    /// unlike OnSignOut.
    /// </summary>
    public void OnSignIn()
    {
        GameMode = false;
        LevelEditorMode = false;
        _Thread_CreateCheckPoint = false;
        _Thread_CreateLevelStart = false;
        _Thread_LoadCheckPoint = false;
        _Thread_LoadLevelStart = false;
        _Thread_Phyiscs_Prossesing_Load = false;
        _Thread_Phyiscs_Prossesing_Save = false;
        _Thread_Physics_LoadMapRequest = false;
        _Thread_Physics_SaveMapRequest = false;
    }
    
    public void DrawAdminMode()
    {
        // Box of the selected field (adminmodecounter 0, 1 or 2) is drawn green, the others white.
        guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(200, 100, 1280 - 2 * 200, 720 - 2 * 100), Color.Black);

        guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(200, 100, 1280 - 2 * 200, 720 - 2 * 100), Color.Black);

        // Indexes the signed-in gamers by the controller ProfileOne tracks, so a gamer must be
        // signed in there.
        guiBatch.DrawString(FontPack.DebugFontLarge, "Hello " + Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag, new Vector2(250, 150), Color.White);

        if (adminmodecounter == 0)
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(250, 300, 200, 40), Color.Green);
        else
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(250, 300, 200, 40), Color.White);

        if (adminmodecounter == 1)
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(500, 300, 200, 40), Color.Green);
        else
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(500, 300, 200, 40), Color.White);

        if (adminmodecounter == 2)
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(750, 300, 200, 40), Color.Green);
        else
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(750, 300, 200, 40), Color.White);


        // The three field values are drawn inside the boxes, in the same left-to-right order as
        // adminmodecounter.
        guiBatch.DrawString(FontPack.DebugFont, GamerTagToRemove, new Vector2(255, 305), Color.Black);
        guiBatch.DrawString(FontPack.DebugFont, ScoreToRemover.ToString(), new Vector2(505, 305), Color.Black);
        guiBatch.DrawString(FontPack.DebugFont, LevelToRemove, new Vector2(755, 305), Color.Black);
    }

    /// <summary>
    /// Keyboard-input callbacks. Each stores the text the player entered into its field; a
    /// cancelled keyboard (null) leaves the field empty.
    /// </summary>
    public void GetGamerTag(IAsyncResult result)
    {
        GamerTagToRemove = Guide.EndShowKeyboardInput(result) ?? "";
    }
    public void GetScore(IAsyncResult result)
    {
        // Text that is not a number (the keyboard left empty) gives 0, "no score".
        double score;
        double.TryParse(Guide.EndShowKeyboardInput(result), out score);
        // The cast drops any fraction, so "12.7" becomes 12.
        ScoreToRemover = (long)score;
    }
    public void GetLevelid(IAsyncResult result)
    {
        LevelToRemove = Guide.EndShowKeyboardInput(result) ?? "";
    }

    /// <summary>
    /// Runs one frame of the admin screen; the Left, Right, Enter and D keys act only on the frame
    /// the key goes down, found by comparing kb with lastkb.
    /// </summary>
    public void UpdateAdminMode()
    {
        // Back is tested without lastkb, so it acts on every frame it is held; it leaves both
        // admin and debug mode and clears all three fields.
        if (kb.IsKeyDown(Keys.Back))
        {
            AdminMode = false;
            DebugMode = false;
            lastkb = kb;
            GamerTagToRemove = "";
            ScoreToRemover = 0;
            LevelToRemove = "";
        }

        // adminmodecounter is clamped to 0..2 to match the three fields.
        if (kb.IsKeyDown(Keys.Left) && lastkb.IsKeyUp(Keys.Left))
            if (adminmodecounter > 0)
                adminmodecounter--;
                                
        if (kb.IsKeyDown(Keys.Right) && lastkb.IsKeyUp(Keys.Right))
            if (adminmodecounter < 2)
                    adminmodecounter++;

        if (kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter))
        {
            // The keyboard is not offered in trial mode. The callback runs later, so the field
            // keeps its old value until the player closes the keyboard.
            if (!Guide.IsTrialMode)
            {
                if (adminmodecounter == 0)
                    Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Enter Gamertag", "Please enter the gamertag that you wish to remove", null, new AsyncCallback(GetGamerTag), GamerTagToRemove);
                if (adminmodecounter == 1)
                    Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Enter Score", "Please enter the score that you wish to remove", null, new AsyncCallback(GetScore), ScoreToRemover);
                if (adminmodecounter == 2)
                    Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Enter Level", "Please enter the level that contains the data you wish to remove", null, new AsyncCallback(GetLevelid), LevelToRemove);
            }
        }

        // D requires all three fields to be filled; a score of 0 counts as blank.
        if (kb.IsKeyDown(Keys.D) && lastkb.IsKeyUp(Keys.D))
        {
            // These flags stay true unless some entry for the tag matches the score or the level.
            bool noscore=true;
            bool nolevel=true;
            if (GamerTagToRemove != "" && ScoreToRemover != 0 && LevelToRemove != "" )
            {
                // Up to 50 entries for the tag are fetched; length says how many were found.
                Highscore[] scores = new Highscore[50];
                int length = GloableScores.GetHighscores(scores, GamerTagToRemove);


                if (length > 0)
                {

                    // The whole array is walked and null slots are skipped, so unused slots do no
                    // harm.
                    foreach (Highscore score in scores)
                    {
                        if (score != null)
                        {
                            // The stored score matches if either it or its absolute value equals
                            // ScoreToRemover, so a stored -500 matches 500.
                            if (Math.Abs(score.Score) == ScoreToRemover && score.Message == LevelToRemove || score.Score == ScoreToRemover && score.Message == LevelToRemove)
                            {
                                
                                // On a full match the fields are cleared and both flags set false,
                                // so no error is shown.
                                GamerTagToRemove = "";
                                ScoreToRemover = 0;
                                LevelToRemove = "";
                                noscore = nolevel = false;
                            }
                            else 
                            {
                                
                                // With no full match, a score or level that matches on its own
                                // still clears its own flag, so the error names the part that was
                                // not found.
                                if (score.Score == ScoreToRemover || Math.Abs(score.Score) == ScoreToRemover )
                                    noscore = false;

                                if (score.Message == LevelToRemove)
                                    nolevel = false;
                            }
                        }
                    }

                    
                }
                else
                {
                    // "Player does not exist" is raised only when no box is already up.
                    if(!MessageBoxHander.Is_Showing_Msg)
                        MessageBoxHander.NewMsg("Error","Player does not exist");
                }
                
            }
            else
            {
                MessageBoxHander.NewMsg("Error", "Some fields are blank.", "Please fill in all blank fields.");
            }



            // The second Is_Showing_Msg check comes after the score error, so the level error is
            // raised only if no box is showing at that point.
            if (!MessageBoxHander.Is_Showing_Msg)
            {
                if (noscore)
                    MessageBoxHander.NewMsg("Error", "Score does not exist for the player");

                if (!MessageBoxHander.Is_Showing_Msg)
                {
                    if (nolevel)
                        MessageBoxHander.NewMsg("Error", "Level does not exist for the player");
                }

            }
        }
    }

    }
}
