/*
 * Handles what happens when the player uses a teleporter, as chosen by LinkToTeliporter. A value
 * of zero or more names another entry in Game1's GameTeleporters, and negative values stand for
 * special exits. A linked teleport moves by the offset between the two rectangles' corners, so the
 * player keeps the same position relative to the rectangle. The overload that takes a position
 * applies that offset directly and also handles -2 and -3. The parameterless overload starts an
 * animated teleport of the player's body, and for exits it grants experience, unlocks levels,
 * changes the music, loads the next campaign level, and saves player data when a storage device is
 * ready.
 */
using Microsoft.Xna.Framework;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class TeliporterClass
    {

        /// <summary>
        /// The corner of this rectangle is the reference point for the offset to a linked
        /// teleporter.
        /// </summary>
        public Rectangle Rect;
        public bool Selected=false;
        Game1 parent;
        /// <summary>
        /// -1 does nothing; -2 finishes the level, -3 loads the current file path with "a"
        /// appended, -4 and -5 finish a puzzle level with unlocks; any other negative value, or an
        /// index at or beyond TeleporterPointer, is ignored.
        /// </summary>
        public int LinkToTeliporter=-1;
        public TeliporterClass(Rectangle inrectangle,Game1 theparent)
        {
            parent = theparent;
            Rect = inrectangle;
        }
        public void SetLinkTo(int id)
        {
            LinkToTeliporter = id;
        }
        public void Teleport(ref Vector2 pos)
        {
            if (LinkToTeliporter == -3)
            {
                
                parent.LevelSavingLoading.Load(parent._currentfilepath + "a",false,false);
            }
            else if (LinkToTeliporter == -2)
            {

                
                // The run time is recorded after leaving game mode and before the campaign
                // advances.
                parent.GameMode = false;
                parent.LoadLevelStart();
                parent.Menus.AddPlayerTimeRun();

                // Example: finishing with currentLevel 2 raises it to 3, stores 3 in the save
                // slot, and loads level4.map.
                if (parent.Menus.CurrentMenu == "campaign")
                {
                    parent.Menus.currentLevel++;
                    parent.SaveData[parent.CurrentSaveingNumber].CurrentCampaignLevel = parent.Menus.currentLevel;
                    parent.LevelSavingLoading.Load("content\\Levels\\Campagn\\level" + (parent.Menus.currentLevel + 1).ToString() + ".map", false,false);
                }
                

            }
            else if (LinkToTeliporter >= 0 && LinkToTeliporter < parent.TeleporterPointer)
            {
                if (parent.GameTeleporters[LinkToTeliporter] != null)
                {
                    // Example: going from a rectangle at (100,200) to one at (400,150) gives
                    // offset (300,-50).
                    Vector2 offset=Vector2.Zero;
                    offset.X = parent.GameTeleporters[LinkToTeliporter].Rect.X - Rect.X;
                    offset.Y = parent.GameTeleporters[LinkToTeliporter].Rect.Y - Rect.Y;
                    pos += offset;
                }
            }
        }
        public void Teleport()
        {
            // Grants 60 experience to each of the three stats, then unlocks puzzle entry
            // optSelected + 4 when optSelected is below 10; for example, optSelected 3 unlocks
            // entry 7.
            if (LinkToTeliporter == -5)
            {
                parent.Player1.Stats.GravityProject.GainExp(60);
                parent.Player1.Stats.GravitySelf.GainExp(60);
                parent.Player1.Stats.Staminer.GainExp(60);

                if (parent.Menus.optSelected < 10)
                {
                    parent.LockedLevelPuzzleMode[parent.Menus.optSelected + 4] = true;
                }

                

                // The damage state and the tint are cleared before the level is left.
                parent.Player1.IsRecivingDamage = false;
                parent.Player1.GreenTint = false;
                
                parent.GameMode = false;
                parent.LoadLevelStart();
                parent.Menus.AddPlayerTimeRun();
                parent.Soundsystem.SkipTrack();
                parent.Soundsystem.Update();
                parent.Soundsystem.setmode(parent.MusicGameModes[parent.Soundsystem.EffectSystem.randomNumber.Next(1)]);
                // Player data is saved only when a storage device was chosen (state 2).
                if (parent.DeviceHander.GotDevice == 2)
                {
                    parent.Menus.SavePlayerDataToFile();
                }
            }
            else if (LinkToTeliporter == -4)
            {
                parent.Player1.Stats.GravityProject.GainExp(60);
                parent.Player1.Stats.GravitySelf.GainExp(60);
                parent.Player1.Stats.Staminer.GainExp(60);

                // Like -5, but it unlocks entry optSelected + 9 when optSelected is at most 5; for
                // example, optSelected 2 unlocks entry 11.
                if (parent.Menus.optSelected <= 5)
                {
                    parent.LockedLevelPuzzleMode[parent.Menus.optSelected + 9] = true;
                }


                parent.Player1.IsRecivingDamage = false;
                parent.Player1.GreenTint = false;
                
                parent.GameMode = false;
                parent.LoadLevelStart();
                parent.Menus.AddPlayerTimeRun();
                parent.Soundsystem.SkipTrack();
                parent.Soundsystem.Update();
                parent.Soundsystem.setmode(parent.MusicGameModes[parent.Soundsystem.EffectSystem.randomNumber.Next(1)]);
                if (parent.DeviceHander.GotDevice == 2)
                {
                    parent.Menus.SavePlayerDataToFile();
                }
            }
            else if (LinkToTeliporter == -3)
            {
                parent.LevelSavingLoading.Load(parent._currentfilepath + "a",false,false);
            }
            else if (LinkToTeliporter == -2)
            {
                parent.Player1.IsRecivingDamage = false;
                parent.Player1.GreenTint = false;
                
                parent.GameMode = false;
                parent.LoadLevelStart();
                parent.Menus.AddPlayerTimeRun();
                parent.Soundsystem.SkipTrack();
                parent.Soundsystem.Update();
                parent.Soundsystem.setmode(parent.MusicGameModes[parent.Soundsystem.EffectSystem.randomNumber.Next(1)]);
                if (parent.Menus.CurrentMenu == "campaign")
                {
                    parent.Menus.currentLevel++;
                    // Outside trial mode every level advances; the speed run unlocked is at
                    // currentLevel - 1, which is the value before the increment.
                    if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode == false)
                    {
                        parent.SaveData[parent.CurrentSaveingNumber].CurrentCampaignLevel = parent.Menus.currentLevel;
                        parent.LevelSavingLoading.Load("content\\Levels\\Campagn\\level" + (parent.Menus.currentLevel + 1).ToString() + ".map", false, false);
                        parent.SpeedRunsLevelsUnloced[parent.Menus.currentLevel - 1] = true;
                    }
                    else
                    {
                        // Example in trial mode: finishing with currentLevel 3 raises it to 4 and
                        // loads level5.map, but once it reaches 5 the message is shown and play
                        // returns to the single player menu.
                        if (parent.Menus.currentLevel < 5)
                        {
                            parent.SaveData[parent.CurrentSaveingNumber].CurrentCampaignLevel = parent.Menus.currentLevel;
                            parent.LevelSavingLoading.Load("content\\Levels\\Campagn\\level" + (parent.Menus.currentLevel + 1).ToString() + ".map", false, false);
                            parent.SpeedRunsLevelsUnloced[parent.Menus.currentLevel - 1] = true;
                        }
                        else
                        {
                            parent.MessageBoxHander.NewMsg("Trail Mode", "The rest of the campaign is", "Unavailable in trail mode");
                            parent.GameMode = false;
                            parent.Menus.CurrentMenu = "singleplayer";

                        }
                    }
                }
                if (parent.Menus.CurrentMenu == "puzzlemode")
                {
                    // This is taken before the current level is marked complete, so the completion
                    // bonus below is awarded only on the finish that completes the last of the 15
                    // levels, not on later replays.
                    bool allWereDone=true;
                    for (int i=0;i<15;i++)
                    {
                        if (parent.CompleatedLevelPuzzelMode[i] == false)
                        {
                            allWereDone = false;
                        }

                    }
                    // optSelected counts from 1: its own level is marked complete at optSelected -
                    // 1, and the entry at optSelected is unlocked.
                    if (parent.Menus.optSelected < 5)
                    {
                        parent.LockedLevelPuzzleMode[parent.Menus.optSelected] = true;
                    }
                    parent.CompleatedLevelPuzzelMode[parent.Menus.optSelected - 1] = true;
                    // Example: optSelected 1 unlocks speed run entry 22.
                    parent.SpeedRunsLevelsUnloced[parent.Menus.optSelected + 21] = true;


                    if (!allWereDone)
                    {
                        bool iscompleated = true;
                        for (int i = 0; i < 15; i++)
                        {
                            if (parent.CompleatedLevelPuzzelMode[i] == false)
                            {
                                iscompleated = false;
                            }

                        }
                        if (iscompleated)
                        {

                            parent.MessageBoxHander.NewMsg("Congratulations", "You have completed 'Puzzle Mode'."
                                , "Experience gained " + (parent.Difficulty * 2000));
                            // Each stat gains Difficulty × 2000; for example, difficulty 2 gives
                            // 4000 to each.
                            parent.Player1.Stats.Staminer.GainExp(parent.Difficulty * 2000);
                            parent.Player1.Stats.GravitySelf.GainExp(parent.Difficulty * 2000);
                            parent.Player1.Stats.GravityProject.GainExp(parent.Difficulty * 2000);

                        }
                    }
                }
                if (parent.DeviceHander.GotDevice == 2)
                {
                    parent.Menus.SavePlayerDataToFile();
                }
                
                

            }
            else if (LinkToTeliporter >= 0 && LinkToTeliporter < parent.TeleporterPointer)
            {
                // The destination is stored and BeginTeleporting is set with the timer at 0,
                // instead of moving the body directly; the player's movement and body are disabled
                // in the meantime.
                if (parent.GameTeleporters[LinkToTeliporter] != null)
                {
                    Vector2 offset = Vector2.Zero;
                    offset.X = parent.GameTeleporters[LinkToTeliporter].Rect.X - Rect.X;
                    offset.Y = parent.GameTeleporters[LinkToTeliporter].Rect.Y - Rect.Y;
                    parent.NewTeleportingPos = parent.Player1.body.Position + offset;
                    parent.BeginTeleporting = true;
                    parent.TeleportingTimer = 0;
                    parent.Player1.CanMove = false;
                    parent.Player1.body.Enabled = false;
                    // The volume is EffectVolume / 10 scaled by 0.7; for example, an EffectVolume
                    // of 10 plays the sound at 0.7.
                    parent.Soundsystem.EffectSystem.Teleport.Play(parent.Soundsystem.EffectSystem.EffectVolume / 10f * 0.7f, 0, 0);
                    
                    parent.Player1.IsRecivingDamage = false;
                    parent.Player1.GreenTint = false;
                    
                }
            }
        }
    }
}
