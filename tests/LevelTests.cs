using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        /// <summary>Main menu, Play, New Game, slot 1, Easy: the Play hub with the cursor on Campaign.</summary>
        internal static void ToHub(GameHarness h)
        {
            MenuTests.ToMainMenu(h);
            h.Tap(Keys.Enter);
            h.Tap(Keys.Down);
            h.Tap(Keys.Enter);
            h.Tap(Keys.Enter);
            h.Tap(Keys.Enter);
            Assert.Equal("singleplayer", h.Game.Menus.CurrentMenu);
        }

        /// <summary>Steps frames until the map whose file name ends with map is loaded and built.</summary>
        internal static void WaitForMap(GameHarness h, string map)
        {
            for (int i = 0; i < 600 && !(h.Game.LevelSavingLoading.PercentCompleate >= 100 && !h.Game._Thread_Physics_LoadMapRequest
                && !h.Game._Thread_Phyiscs_Prossesing_Load && !h.Game._Thread_LoadLevelStart && !h.Game._Thread_CreateLevelStart
                && h.Game._currentfilepath != null && h.Game._currentfilepath.EndsWith(map)); i++)
                h.Step(1);
            Assert.EndsWith(map, h.Game._currentfilepath);
            h.Step(3);
        }

        /// <summary>Holds Right until the player's centre passes x; where the player sticks (at a seam of the floor's
        /// boxes) a tap of Space hops on, as a player does.</summary>
        internal static void WalkRightTo(GameHarness h, float x)
        {
            h.Hold(Keys.Right);
            float last = h.Game.Player1.body.Position.X;
            for (int i = 0; i < 800 && h.Game.Player1.body.Position.X < x; i++)
            {
                h.Step(1);
                if (i % 15 == 14)
                {
                    if (h.Game.Player1.body.Position.X - last < 5)
                        h.Tap(Keys.Space);
                    last = h.Game.Player1.body.Position.X;
                }
            }
            h.Release(Keys.Right);
        }

        /// <summary>Puts the player's body at pos, at rest (used where walking there is not what is tested).</summary>
        internal static void StandAt(GameHarness h, Vector2 pos)
        {
            GameHarness.OnGameThread(() =>
            {
                h.Game.Player1.body.Position = pos;
                h.Game.Player1.body.LinearVelocity = Vector2.Zero;
            });
            h.Step(5);
        }

        /// <summary>Puts the player in teleporter slot's pad and presses T, as a player standing there does.</summary>
        internal static void UseTeleporter(GameHarness h, int slot)
        {
            Rectangle pad = h.Game.GameTeleporters[slot].Rect;
            StandAt(h, new Vector2(pad.Center.X, pad.Bottom - 46));
            Assert.True(pad.Contains((int)h.Game.Player1.body.Position.X, (int)h.Game.Player1.body.Position.Y));
            h.Tap(Keys.T);
        }

        /// <summary>The lines in the on-screen message log, shown and waiting.</summary>
        internal static List<string> Messages(GameHarness h)
        {
            var lines = new List<string>();
            GameHarness.OnGameThread(() =>
            {
                foreach (string queue in new[] { "Msgs", "Msgs_To_Write" })
                    foreach (object msg in GameHarness.Field<IEnumerable>(h.Game.OutputHandler, queue))
                        lines.Add((string)msg.GetType().GetField("Msg").GetValue(msg));
            });
            return lines;
        }

        internal static string LevelsFolder
        {
            get { return Path.Combine(GameHarness.DataHome, "TheGravityEffect2", "Levels"); }
        }

        /// <summary>Job 15: walking into campaign level 3's exit and pressing T loads level 4 and records the progress.</summary>
        [Fact]
        public void ExitTeleporterLoadsTheNextCampaignLevel()
        {
            using (var h = new GameHarness("Wayfarer"))
            {
                ToHub(h);
                // The progress a save that has finished level 2 restores.
                GameHarness.OnGameThread(() => h.Game.Menus.currentLevel = 2);
                h.Tap(Keys.Enter);
                WaitForMap(h, "Level3.map");
                Assert.True(h.Game.GameMode);
                Assert.Equal(h.Game.Player1StartLoc.X, h.Game.Player1.body.Position.X, 1);

                Rectangle exit = h.Game.GameTeleporters[0].Rect;
                WalkRightTo(h, exit.Left + 30);
                h.Step(10);
                Assert.True(exit.Contains((int)h.Game.Player1.body.Position.X, (int)h.Game.Player1.body.Position.Y), "at " + h.Game.Player1.body.Position);
                h.Tap(Keys.T);
                WaitForMap(h, "Level4.map");

                Assert.True(h.Game.GameMode);
                Assert.Equal(3, h.Game.Menus.currentLevel);
                Assert.Equal(3, h.Game.SaveData[h.Game.CurrentSaveingNumber].CurrentCampaignLevel);
                Assert.True(h.Game.SpeedRunsLevelsUnloced[2]);
                Assert.Equal(h.Game.Player1StartLoc.X, h.Game.Player1.body.Position.X, 1);
            }
        }

        /// <summary>Job 15 in trial: the exit of level 5 stops the campaign with a message, the menu will not load level 6;
        /// behind the gate level 6 loads and its exit loads level 7.</summary>
        [Fact]
        public void TrialStopsTheCampaignAfterLevelFive()
        {
            using (var h = new GameHarness("Triallist"))
            {
                ToHub(h);
                GameHarness.OnGameThread(() => h.Game.Menus.currentLevel = 4);
                h.Tap(Keys.Enter);
                WaitForMap(h, "Level5.map");
                // Placed on the exit's pad: walking there is the test above.
                UseTeleporter(h, 0);
                h.Step(5);
                Assert.Equal("Trail Mode", MenuTests.MessageTitle(h));
                Assert.False(h.Game.GameMode);
                Assert.Equal("singleplayer", h.Game.Menus.CurrentMenu);
                Assert.Equal(5, h.Game.Menus.currentLevel);
                Assert.EndsWith("Level5.map", h.Game._currentfilepath);
                h.Tap(Keys.Enter);
                h.Step(3);

                h.Tap(Keys.Enter);
                h.Step(5);
                Assert.Equal("Trial Mode", MenuTests.MessageTitle(h));
                Assert.False(h.Game.GameMode);
                h.Tap(Keys.Enter);
                h.Step(3);

                Guide.SimulateTrialMode = false;
                try
                {
                    h.Tap(Keys.Enter);
                    WaitForMap(h, "Level6.map");
                    Assert.Equal("campaign", h.Game.Menus.CurrentMenu);
                    UseTeleporter(h, 0);
                    WaitForMap(h, "Level7.map");
                    Assert.Equal(6, h.Game.Menus.currentLevel);
                    Assert.True(h.Game.SpeedRunsLevelsUnloced[5]);
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
            }
        }

        /// <summary>Job 15: a "-3" teleporter loads the map's next part, the same path with "a" after it.</summary>
        [Fact]
        public void PartTeleporterLoadsTheNextPartOfTheMap()
        {
            Directory.CreateDirectory(LevelsFolder);
            File.WriteAllText(Path.Combine(LevelsFolder, "twoparts.map"),
                "<Map Player1X=\"150\" Player1Y=\"330\" HavePlayer1=\"true\"><Objects>" +
                "<Object Slot=\"0\" X=\"128\" Y=\"400\" Static=\"true\" Image=\"0\" /><Object Slot=\"1\" X=\"384\" Y=\"400\" Static=\"true\" Image=\"0\" /></Objects>" +
                "<Teleporters><Teleporter Slot=\"0\" X=\"100\" Y=\"260\" Width=\"100\" Height=\"140\" Link=\"-3\" /></Teleporters></Map>");
            File.WriteAllText(Path.Combine(LevelsFolder, "twoparts.mapa"),
                "<Map Player1X=\"600\" Player1Y=\"330\" HavePlayer1=\"true\"><Objects>" +
                "<Object Slot=\"0\" X=\"640\" Y=\"400\" Static=\"true\" Image=\"0\" /></Objects></Map>");
            using (var h = new GameHarness("Climber"))
            {
                MenuTests.ToMainMenu(h);
                // Loaded as the editor's load list loads a user map.
                GameHarness.OnGameThread(() => h.Game.LevelSavingLoading.Load("twoparts.map", true, false));
                WaitForMap(h, "twoparts.map");
                Assert.True(h.Game.GameMode);
                h.Step(20);
                // The player starts on the pad.
                Assert.True(h.Game.GameTeleporters[0].Rect.Contains((int)h.Game.Player1.body.Position.X, (int)h.Game.Player1.body.Position.Y));
                h.Tap(Keys.T);
                WaitForMap(h, "twoparts.mapa");
                Assert.True(h.Game.GameMode);
                Assert.Null(h.Game.GameTeleporters[0]);
                Assert.Null(h.Game.GameObjects[1]);
                Assert.Equal(640, h.Game.GameObjects[0].body.Position.X, 1);
                Assert.Equal(600, h.Game.Player1.body.Position.X, 1);
            }
        }

        /// <summary>Job 16: in campaign level 4 a hint region shows its tutorial lines once, and the hidden area gives
        /// experience and says so.</summary>
        [Fact]
        public void RegionsShowHintsAndRewardHiddenAreas()
        {
            using (var h = new GameHarness("Explorer"))
            {
                ToHub(h);
                GameHarness.OnGameThread(() => h.Game.Menus.currentLevel = 3);
                h.Tap(Keys.Enter);
                WaitForMap(h, "Level4.map");
                var hint = h.Game.GameRegions.First(r => r != null && r.Type == 1);
                var hidden = h.Game.GameRegions.First(r => r != null && r.Type == 2);
                float exp = h.Game.Player1.Stats.GravityProject.Exp;

                WalkRightTo(h, hint.Rect.Center.X);
                h.Step(3);
                Assert.True(hint.Activated, "at " + h.Game.Player1.body.Position + " " + hint.Rect);
                Assert.Contains("Due to quarantine protocols, Teleporters", Messages(h));
                Assert.DoesNotContain("Found Hidden Area", Messages(h));

                WalkRightTo(h, hidden.Rect.Center.X);
                h.Step(3);
                Assert.True(hidden.Activated);
                Assert.Contains("Found Hidden Area", Messages(h));
                Assert.Equal(exp + 40, h.Game.Player1.Stats.GravityProject.Exp, 1);

                // Standing in it longer gives nothing more.
                h.Step(30);
                Assert.Equal(exp + 40, h.Game.Player1.Stats.GravityProject.Exp, 1);
            }

            // The log: a line that runs out goes, and a lasting line written before it stays.
            var log = new OutputMSGClass(null, Vector2.Zero);
            var start = new GameTime(TimeSpan.Zero, TimeSpan.Zero);
            var later = new GameTime(TimeSpan.FromSeconds(16), TimeSpan.Zero);
            log.WriteMsg("Stays", ref start, Color.White, float.PositiveInfinity, new Vector2(400, 250), true);
            log.WriteMsg("Goes", ref start, Color.White, true);
            log.Update(ref start);
            log.Update(ref start);
            log.Update(ref later);
            var left = new List<string>();
            foreach (object msg in GameHarness.Field<IEnumerable>(log, "Msgs"))
                left.Add((string)msg.GetType().GetField("Msg").GetValue(msg));
            Assert.Equal(new[] { "Stays" }, left);
        }

        /// <summary>Waits until the story takes a press (its line has been up for the full delay), then presses Enter.</summary>
        static void NextLine(GameHarness h)
        {
            for (int i = 0; i < 300 && h.Game.Menus.timer <= 1000; i++)
                h.Step(1);
            h.Tap(Keys.Enter);
        }

        /// <summary>Job 10: Campaign from level 0 runs the story (Enter advances, P pauses, C resumes) into Level 1,
        /// whose scripted tutorial waits for the player to move both ways.</summary>
        [Fact]
        public void CinematicRunsIntoLevelOneAndItsTutorial()
        {
            using (var h = new GameHarness("Subject"))
            {
                ToHub(h);
                // The story's text speed, raised to keep the test short.
                GameHarness.OnGameThread(() => h.Game.Menus.TextSpeed = 4);
                h.Tap(Keys.Enter);
                Assert.Equal("campaign", h.Game.Menus.CurrentMenu);
                Assert.True(h.Game.Menus.CimimaticLockOut);
                for (int i = 0; i < 300 && !Messages(h).Contains("In 2008 Laurence Matthew Rove composed a theory"); i++)
                    h.Step(1);

                // Paused, the story holds: its clock stops and a press is not taken.
                h.Tap(Keys.P);
                double held = h.Game.Menus.timer;
                h.Step(40);
                h.Tap(Keys.Enter);
                Assert.Equal(held, h.Game.Menus.timer);
                Assert.Equal(0, GameHarness.Field<int>(h.Game.Menus, "currentcinimatic"));
                h.Tap(Keys.C);

                var seen = new HashSet<string>();
                for (int i = 0; i < 12 && !h.Game.GameMode; i++)
                {
                    NextLine(h);
                    seen.UnionWith(Messages(h));
                }
                Assert.Contains("Subject, you have been selected to be our first human test subject.", seen);
                Assert.Contains("Let us begin.", seen);
                Assert.True(h.Game.GameMode);
                WaitForMap(h, "Level1.map");
                for (int i = 0; i < 300 && !Messages(h).Contains("[Dr Rove] All Biometric readings normal."); i++)
                    h.Step(1);

                for (int i = 0; i < 10 && !Messages(h).Contains("Use the left thumbstick to move."); i++)
                    NextLine(h);
                Assert.Contains("Use the left thumbstick to move.", Messages(h));
                // The next press takes the text background away, and the player may move.
                NextLine(h);
                h.Hold(Keys.Right);
                h.Step(20);
                h.Release(Keys.Right);
                h.Hold(Keys.Left);
                h.Step(20);
                h.Release(Keys.Left);
                h.Step(3);
                Assert.Contains("[Dr Rove] That's fine, all readings normal.", Messages(h));

                // The first gravity field's side script, then the ending (started as its region
                // does), whose last step still returns to the menus.
                GameHarness.OnGameThread(() => { h.Game.Menus.GravityFlip = true; h.Game.Menus.CimimaticLockOut = true; });
                h.Step(2);
                Assert.Contains("[Subject] What on earth was that?", Messages(h));
                GameHarness.OnGameThread(() =>
                {
                    MenuClass m = h.Game.Menus;
                    m.DrRoveNeedHelp = m.FoundDrRove = m.HitResetSwitch = m.CompleatedGame = true;
                });
                for (int i = 0; i < 15 && h.Game.GameMode; i++)
                    NextLine(h);
                Assert.False(h.Game.GameMode);
                Assert.Equal("singleplayer", h.Game.Menus.CurrentMenu);
            }
        }
    }
}
