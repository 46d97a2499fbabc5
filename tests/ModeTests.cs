/*
 * Tests the single-player modes and the level editor through GameHarness, using key taps, frame
 * steps and reflection reads of private fields. Puzzle mode, the Gravity Games and the editor are
 * gated in trial: each test first meets the gate's message, then turns Guide.SimulateTrialMode off
 * and restores it in finally. LevelTests helpers move to the hub, wait for a map and put the
 * player on an exit pad, while Dismiss closes whichever message box is up. The editor test writes
 * a map holding every entity kind, loads, saves, empties and reloads it, comparing Describe's
 * one-line-per-entity snapshots. Those snapshots keep settling bodies' positions apart so they can
 * be matched within 3 pixels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    public class ModeTests
    {
        /// <summary>
        /// Requires a box to be showing, answers it with Enter and steps three frames so the close
        /// has been processed before checking that it is gone.
        /// </summary>
        static void Dismiss(GameHarness h)
        {
            Assert.True(h.Game.MessageBoxHander.Is_Showing_Msg);
            h.Tap(Keys.Enter);
            h.Step(3);
            Assert.False(h.Game.MessageBoxHander.Is_Showing_Msg);
        }

        /// <summary>Job 17: Puzzle is closed in trial; behind the gate the grid opens on its explanation, a locked
        /// level will not start, level 1 plays and its exits complete it and unlock levels 2, 6 and 11.</summary>
        [Fact]
        public void PuzzleLevelsPlayCompleteAndUnlock()
        {
            // The name given to the harness is the player's gamertag, as the board checks in the
            // speed-run test show.
            using (var h = new GameHarness("Puzzler"))
            {
                LevelTests.ToHub(h);
                h.Tap(Keys.Down);
                h.Tap(Keys.Down);
                h.Tap(Keys.Down);
                // Three Downs from the hub's first entry land on Puzzle Mode. In trial, Enter only
                // shows its message and the menu stays on "singleplayer".
                h.Tap(Keys.Enter);
                Assert.Equal("Puzzle Mode", MenuTests.MessageTitle(h));
                Assert.Equal("singleplayer", h.Game.Menus.CurrentMenu);
                Dismiss(h);

                Guide.SimulateTrialMode = false;
                try
                {
                    // Past the gate the grid opens with its explanation showing, and Enter hides
                    // it.
                    h.Tap(Keys.Enter);
                    Assert.Equal("puzzlemode", h.Game.Menus.CurrentMenu);
                    Assert.True(GameHarness.Field<bool>(h.Game.Menus, "showingExplnation"));
                    h.Tap(Keys.Enter);
                    Assert.False(GameHarness.Field<bool>(h.Game.Menus, "showingExplnation"));
                    // The values go against the name: true marks a level that can be started.
                    // Level 1 at index 0 is open and level 2 at index 1 is shut, which is why
                    // Right then Enter meets "Level Locked".
                    Assert.True(h.Game.LockedLevelPuzzleMode[0]);
                    Assert.False(h.Game.LockedLevelPuzzleMode[1]);

                    h.Tap(Keys.Right);
                    h.Tap(Keys.Enter);
                    Assert.Equal("Level Locked", MenuTests.MessageTitle(h));
                    Dismiss(h);
                    // A refused start never enters GameMode.
                    Assert.False(h.Game.GameMode);

                    h.Tap(Keys.Left);
                    // Back on level 1 the grid reports option 1, so its options count from 1 here.
                    Assert.Equal(1, h.Game.Menus.optSelected);
                    h.Tap(Keys.Enter);
                    LevelTests.WaitForMap(h, "Level1p.map");
                    Assert.True(h.Game.GameMode);
                    // Placed on each exit's pad: walking to an exit is LevelTests' job 15 test.
                    LevelTests.UseTeleporter(h, 0);
                    // StepUntil returns true once the condition holds within 30 frames, here the
                    // level ending after the teleport.
                    Assert.True(h.StepUntil(() => !h.Game.GameMode, 30));
                    Assert.Equal("puzzlemode", h.Game.Menus.CurrentMenu);
                    // Exit 0 completes level 1 and opens level 2 at index 1 and speed run index
                    // 22. Level 6 at index 5 is still shut, so the main exit does not open the
                    // side levels.
                    Assert.True(h.Game.CompleatedLevelPuzzelMode[0]);
                    Assert.True(h.Game.LockedLevelPuzzleMode[1]);
                    Assert.True(h.Game.SpeedRunsLevelsUnloced[22]);
                    Assert.False(h.Game.LockedLevelPuzzleMode[5]);

                    // The side exits: -5 unlocks level 6, -4 level 11.
                    h.Tap(Keys.Enter);
                    LevelTests.WaitForMap(h, "Level1p.map");
                    LevelTests.UseTeleporter(h, 1);
                    Assert.True(h.StepUntil(() => !h.Game.GameMode, 30));
                    // Exit 1 opens index 5, level 6. Exit 2 then opens index 10, level 11.
                    Assert.True(h.Game.LockedLevelPuzzleMode[5]);
                    h.Tap(Keys.Enter);
                    LevelTests.WaitForMap(h, "Level1p.map");
                    LevelTests.UseTeleporter(h, 2);
                    Assert.True(h.StepUntil(() => !h.Game.GameMode, 30));
                    Assert.True(h.Game.LockedLevelPuzzleMode[10]);
                    // Level 2 has not been played, so using side exits of level 1 does not mark it
                    // complete.
                    Assert.False(h.Game.CompleatedLevelPuzzelMode[1]);

                    // Right now moves to level 2, which starts because the first exit opened it.
                    h.Tap(Keys.Right);
                    h.Tap(Keys.Enter);
                    LevelTests.WaitForMap(h, "Level2p.map");
                    Assert.True(h.Game.GameMode);
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
            }
        }

        /// <summary>Job 18: the speed-run board browses levels 0-36, a locked level will not start, an unlocked one
        /// does; its exit puts the time on the board with the player's row highlighted.</summary>
        [Fact]
        public void SpeedRunTimeGoesOnTheBoard()
        {
            using (var h = new GameHarness("Dasher"))
            {
                LevelTests.ToHub(h);
                // One Down from the hub reaches the speed-run board, which opens on option 0. That
                // level is shut for a new player, so Enter is refused.
                h.Tap(Keys.Down);
                h.Tap(Keys.Enter);
                Assert.Equal("speedruns", h.Game.Menus.CurrentMenu);
                Assert.Equal(0, h.Game.Menus.optSelected);
                h.Tap(Keys.Enter);
                Assert.Equal("Level Locked", MenuTests.MessageTitle(h));
                Dismiss(h);
                Assert.False(h.Game.GameMode);

                // 37 taps from option 0 end on 36, not on 0, so the cursor stops at the last level
                // rather than wrapping. Then 34 Ups bring it from 36 to 2.
                for (int i = 0; i < 37; i++)
                    h.Tap(Keys.Down);
                Assert.Equal(36, h.Game.Menus.optSelected);
                for (int i = 0; i < 34; i++)
                    h.Tap(Keys.Up);
                Assert.Equal(2, h.Game.Menus.optSelected);

                // As finishing campaign level 3 does (ExitTeleporterLoadsTheNextCampaignLevel).
                h.Game.SpeedRunsLevelsUnloced[2] = true;
                // Enter on an open level shows the "Speed Run Mode" box while Level3.map loads.
                // The box is dismissed only after the map is in.
                h.Tap(Keys.Enter);
                Assert.Equal("Speed Run Mode", MenuTests.MessageTitle(h));
                LevelTests.WaitForMap(h, "Level3.map");
                Dismiss(h);
                Assert.True(h.Game.GameMode);
                h.Step(60);
                // Placed on the exit's pad after a second of run: walking there is LevelTests' job 15 test.
                LevelTests.UseTeleporter(h, 0);
                Assert.True(h.StepUntil(() => !h.Game.GameMode, 30));
                Assert.Equal("speedruns", h.Game.Menus.CurrentMenu);
                // The run's time is filed under the level index. Being the first run, it is also
                // the personal best.
                long time = h.Game.LastAttempt[2];
                Assert.True(time > 0);
                Assert.Equal(time, h.Game.PersonalBestTimes[2]);
                // Score_Offset is the board row the menu shows as the player's. Its score is the
                // time negated, so a shorter run scores higher: 900 is stored as -900, above
                // -1200. Its Message is the level index.
                int offset = GameHarness.Field<int>(h.Game.Menus, "Score_Offset");
                Assert.Equal("Dasher", h.Game.Top50[offset].Gamer);
                Assert.Equal(-time, h.Game.Top50[offset].Score);
                Assert.Equal("2", h.Game.Top50[offset].Message);
                // The highlight flag is set a couple of frames after returning to the board.
                h.Step(2);
                Assert.True(GameHarness.Field<bool>(h.Game.Menus, "havehilighedscore"));
            }
        }

        /// <summary>Job 19: the games are closed in trial; behind the gate High Jump, Long Jump and Box Toss each
        /// load, end by their own rule and put the score on the ranked board.</summary>
        [Fact]
        public void GravityGamesAreScoredAndRanked()
        {
            using (var h = new GameHarness("Jumper"))
            {
                LevelTests.ToHub(h);
                // Two Downs from the hub reach The Gravity Games. In trial, Enter shows only the
                // gate's message.
                h.Tap(Keys.Down);
                h.Tap(Keys.Down);
                h.Tap(Keys.Enter);
                Assert.Equal("The Gravity Games", MenuTests.MessageTitle(h));
                Dismiss(h);

                Guide.SimulateTrialMode = false;
                try
                {
                    // With the gate open, Enter opens the "games" menu on option 0, High Jump.
                    h.Tap(Keys.Enter);
                    Assert.Equal("games", h.Game.Menus.CurrentMenu);

                    // High Jump: jump and push up; the 20 seconds are wound on to keep the test short.
                    h.Tap(Keys.Enter);
                    Assert.Equal("High Jump", MenuTests.MessageTitle(h));
                    LevelTests.WaitForMap(h, "heighjump.map");
                    Dismiss(h);
                    // W held through the jump and 20 frames afterwards gives a MaxHeight above 0.
                    h.Hold(Keys.W);
                    h.Tap(Keys.Space);
                    h.Step(20);
                    h.Release(Keys.W);
                    Assert.True(h.Game.MaxHeight > 0);
                    // Set on the game thread because the update loop reads and advances it. At
                    // 19.8 s the round's end comes within the 60 frames allowed.
                    GameHarness.OnGameThread(() => h.Game.CurrentTimeRun = TimeSpan.FromSeconds(19.8));
                    Assert.True(h.StepUntil(() => !h.Game.GameMode, 60));
                    AssertRanked(h, 0, h.Game.MaxHeight);

                    // Long Jump: from near the edge, run off it; landing past x 2460 ends it.
                    h.Tap(Keys.Down);
                    h.Tap(Keys.Enter);
                    Assert.Equal("Long Jump", MenuTests.MessageTitle(h));
                    LevelTests.WaitForMap(h, "longjump.map");
                    Dismiss(h);
                    // Placed near the edge: the run-up of 2200 pixels would take over half a minute.
                    LevelTests.StandAt(h, new Vector2(2380, h.Game.Player1.body.Position.Y));
                    // Right is held until the round ends, within 300 frames, then released.
                    h.Hold(Keys.Right);
                    h.Tap(Keys.Space);
                    Assert.True(h.StepUntil(() => !h.Game.GameMode, 300));
                    h.Release(Keys.Right);
                    Assert.True(h.Game.CurrentLength > 0);
                    AssertRanked(h, 1, h.Game.CurrentLength);

                    // Box Toss: project gravity onto the box above and throw it to the right.
                    h.Tap(Keys.Down);
                    h.Tap(Keys.Enter);
                    Assert.Equal("Box Toss", MenuTests.MessageTitle(h));
                    LevelTests.WaitForMap(h, "hamertoss.map");
                    Dismiss(h);
                    h.Step(20);
                    // LeftShift stays held through the whole toss. Up drives ForcePos.Y to -260 or
                    // below within 200 frames, then Left drives ForcePos.X to -80 or below.
                    h.Hold(Keys.LeftShift, Keys.Up);
                    Assert.True(h.StepUntil(() => h.Game.Player1.ForcePos.Y <= -260, 200));
                    h.Release(Keys.Up);
                    h.Hold(Keys.Left);
                    Assert.True(h.StepUntil(() => h.Game.Player1.ForcePos.X <= -80, 100));
                    h.Release(Keys.Left);
                    // W with D throws, and the round ends by itself within 300 frames. All held
                    // keys are released afterwards so none carry into the next test step.
                    h.Hold(Keys.W, Keys.D);
                    Assert.True(h.StepUntil(() => !h.Game.GameMode, 300));
                    h.Release(Keys.W, Keys.D, Keys.LeftShift);
                    Assert.True(h.Game.CurrentDistance > 0);
                    AssertRanked(h, 2, h.Game.CurrentDistance);
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
            }
        }

        /// <summary>The game's score is its last attempt, and its row, filed under 55 + game, is the player's at the
        /// offset the board shows, in a board ranked best first.</summary>
        static void AssertRanked(GameHarness h, int game, float amount)
        {
            // After a round the menu returns to "games" with the cursor on the game just played.
            Assert.Equal("games", h.Game.Menus.CurrentMenu);
            Assert.Equal(game, h.Game.Menus.optSelected);
            // Game results are filed after the 37 speed-run slots 0-36: High Jump at 37, Box Toss
            // at 39. The cast truncates, so a height of 123.7 is expected as 123.
            Assert.Equal((long)amount, h.Game.LastAttempt[37 + game]);
            // Only filled rows are checked. Empty slots are null.
            var board = h.Game.Top50.Where(s => s != null).ToList();
            // Every row is tagged 55 plus the game, e.g. "56" for Long Jump, so the board holds
            // only that game's scores.
            Assert.All(board, s => Assert.Equal((55 + game).ToString(), s.Message));
            // Comparing with a descending-sorted copy of itself checks the board is ranked best
            // first.
            Assert.Equal(board.OrderByDescending(s => s.Score).Select(s => s.Score), board.Select(s => s.Score));
            int offset = GameHarness.Field<int>(h.Game.Menus, "Score_Offset");
            Assert.Equal("Jumper", board[offset].Gamer);
            Assert.Equal((long)amount, board[offset].Score);
        }

        /// <summary>Every entity of the level and its saved properties, one line each.</summary>
        static List<string> Describe(GameHarness h)
        {
            // Same snapshot with the settling positions discarded, for comparisons that only need
            // the entity lines.
            Dictionary<string, Vector2> moving;
            return Describe(h, out moving);
        }

        /// <summary>As Describe; the centres of the bodies that may settle (dynamic objects, stones) are given apart.</summary>
        static List<string> Describe(GameHarness h, out Dictionary<string, Vector2> moving)
        {
            var bodies = new Dictionary<string, Vector2>();
            var g = h.Game;
            var lines = new List<string>();
            Func<float, string> f = v => v.ToString("F2", CultureInfo.InvariantCulture);
            // Every read happens on the game thread so the entity arrays and physics bodies are
            // not read mid-update.
            GameHarness.OnGameThread(() =>
            {
                lines.Add("start " + f(g.Player1StartLoc.X) + " " + f(g.Player1StartLoc.Y) + " " + g.HaveStartLocPlayer1 + " " + f(g.Player2StartLoc.X) + " " + f(g.Player2StartLoc.Y) + " " + g.HaveStartLocPlayer2);
                // A pinned object is found by matching its body against the fixed revolute joints.
                // Its anchor is printed, or "-" if it has no pin.
                var joints = g.physicsSimulator.JointList.OfType<FixedRevoluteJoint>().ToList();
                for (int i = 0; i < g.GameObjects.Length; i++)
                    if (g.GameObjects[i] != null)
                    {
                        var o = g.GameObjects[i];
                        var pin = joints.FirstOrDefault(j => j.Body == o.body);
                        // A static object's position goes in the lines and must match exactly. A
                        // dynamic one's goes into the moving dictionary instead, because it may
                        // shift as it settles.
                        if (o.body.IsStatic)
                            lines.Add("object " + i + " at " + f(o.body.Position.X) + " " + f(o.body.Position.Y));
                        else
                            bodies["object " + i] = o.body.Position;
                        // F2 with the invariant culture keeps the text independent of the
                        // machine's locale: a rotation of 0.5 prints as "0.50".
                        lines.Add("object " + i + " " + f(o.body.Rotation) + " " + o.body.IsStatic + " " + o.imgid + " " + o.type
                            + " " + f(o.Col.FrictionCoefficient) + " " + f(o.Col.RestitutionCoefficient) + " " + f(o.body.Mass) + " " + o.Col.Tag + " " + (pin == null ? "-" : f(pin.Anchor.X) + "," + f(pin.Anchor.Y)));
                    }
                // A stone's line carries only its slot, since its whole position is a settling
                // body's.
                for (int i = 0; i < g.GameRollingStones.Length; i++)
                    if (g.GameRollingStones[i] != null)
                    {
                        lines.Add("stone " + i);
                        bodies["stone " + i] = g.GameRollingStones[i].body.Position;
                    }
                for (int i = 0; i < g.GameSolders.Length; i++)
                    if (g.GameSolders[i] != null)
                        lines.Add("soldier " + i + " " + f(g.GameSolders[i].Pos.X) + " " + f(g.GameSolders[i].Pos.Y));
                for (int i = 0; i < g.GameBackDrops.Length; i++)
                    if (g.GameBackDrops[i] != null)
                    {
                        var d = g.GameBackDrops[i];
                        lines.Add("backdrop " + i + " " + f(d.Pos.X) + " " + f(d.Pos.Y) + " " + f(d.Layer) + " " + d.imgid + " " + f(d.Rotation) + " " + d.LockXAxis + " " + d.LockYAxis);
                    }
                for (int i = 0; i < g.GameGravityFields.Length; i++)
                    if (g.GameGravityFields[i] != null)
                    {
                        var d = g.GameGravityFields[i];
                        // Rectangles and vectors print through their own ToString, e.g. "{X:1300
                        // Y:0 Width:200 Height:150}", which the editor test matches verbatim.
                        lines.Add("field " + i + " " + d.rect + " " + d.gravity + " " + d.on + " " + f(d.Strength) + " " + d.RectField + " " + d.RotateCam);
                    }
                for (int i = 0; i < g.GameSwitchs.Length; i++)
                    if (g.GameSwitchs[i] != null)
                    {
                        var d = g.GameSwitchs[i];
                        lines.Add("switch " + i + " " + f(d.body.Position.X) + " " + f(d.body.Position.Y) + " " + f(d.body.Rotation) + " " + f(d.timer) + " " + d.StayOn + " " + d.Pan + " " + d.gravityfieldid);
                    }
                for (int i = 0; i < g.GameTeleporters.Length; i++)
                    if (g.GameTeleporters[i] != null)
                        lines.Add("teleporter " + i + " " + g.GameTeleporters[i].Rect + " " + g.GameTeleporters[i].LinkToTeliporter);
                for (int i = 0; i < g.GameTurrets.Length; i++)
                    if (g.GameTurrets[i] != null)
                        lines.Add("turret " + i + " " + f(g.GameTurrets[i].TurretGunBody.Position.X) + " " + f(g.GameTurrets[i].TurretGunBody.Position.Y) + " " + g.GameTurrets[i].TargetArea);
                for (int i = 0; i < g.GameRegions.Length; i++)
                    if (g.GameRegions[i] != null)
                        lines.Add("region " + i + " " + g.GameRegions[i].Rect + " " + g.GameRegions[i].Type + " " + g.GameRegions[i].idnumber);
            });
            moving = bodies;
            return lines;
        }

        /// <summary>Opens the editor menu (Escape) and picks an option: 1 new, 2 save, 3 load.</summary>
        static void EditorMenu(GameHarness h, int option)
        {
            // Escape opens the in-game menu. Five Ups put the cursor on the top entry, then one
            // Down per option. The check that InGameMenuOpt equals option shows the top entry is
            // 0, so option 2 means two Downs to Save.
            h.Tap(Keys.Escape);
            Assert.True(GameHarness.Field<bool>(h.Game, "InGameMenu"));
            for (int i = 0; i < 5; i++)
                h.Tap(Keys.Up);
            for (int i = 0; i < option; i++)
                h.Tap(Keys.Down);
            Assert.Equal(option, GameHarness.Field<int>(h.Game, "InGameMenuOpt"));
            h.Tap(Keys.Enter);
        }

        /// <summary>Opens the load list and moves the cursor onto the named file.</summary>
        static void SelectInLoadList(GameHarness h, string name)
        {
            // Two frames let the load list open and fill filenames before it is read.
            EditorMenu(h, 3);
            h.Step(2);
            Assert.True(GameHarness.Field<bool>(h.Game, "LoadFromFile"));
            var names = GameHarness.Field<string[]>(h.Game, "filenames");
            Assert.Contains(name, names);
            // As many Ups as there are files reach the first entry from anywhere. Then one Down
            // per position, e.g. two Downs for the third file.
            for (int i = 0; i < names.Length; i++)
                h.Tap(Keys.Up);
            for (int i = 0; i < Array.IndexOf(names, name); i++)
                h.Tap(Keys.Down);
            Assert.Equal(name, names[GameHarness.Field<int>(h.Game, "filenumberselected")]);
        }

        static void WaitForEditorLoad(GameHarness h)
        {
            // Done when loading reports 100 percent and both physics-thread load flags are clear,
            // within 600 frames. Three more frames let the loaded level settle into the game.
            Assert.True(h.StepUntil(() => h.Game.LevelSavingLoading.PercentCompleate >= 100 && !h.Game._Thread_Physics_LoadMapRequest && !h.Game._Thread_Phyiscs_Prossesing_Load, 600));
            h.Step(3);
        }

        /// <summary>Equal within 3 pixels: a dynamic body settles on its support or is nudged by the solver.</summary>
        class VectorNear : IEqualityComparer<Vector2>
        {
            public bool Equals(Vector2 a, Vector2 b) { return Vector2.Distance(a, b) <= 3; }
            /// <summary>
            /// Every vector hashes alike, so hash-based users fall back to Equals. Nearness is not
            /// transitive, so no per-vector hash could agree with it.
            /// </summary>
            public int GetHashCode(Vector2 v) { return 0; }
        }

        /// <summary>
        /// One level with every entity kind and its saved attributes. Slots skip numbers (objects
        /// 0, 2, 3, 4 and stone 1), so loading must keep slot indices. Describe gives 16 lines:
        /// start, two each for static objects 0 and 4, one each for objects 2 and 3, stone,
        /// soldier, backdrop, field, switch, two teleporters, turret and region.
        /// </summary>
        const string EveryKind =
            "<Map Player1X=\"150\" Player1Y=\"330\" HavePlayer1=\"true\" Player2X=\"250\" Player2Y=\"330\" HavePlayer2=\"true\">" +
            "<Objects><Object Slot=\"0\" X=\"512\" Y=\"400\" Static=\"true\" Image=\"0\" />" +
            "<Object Slot=\"2\" X=\"450\" Y=\"360\" Image=\"17\" Friction=\"0.7\" Restitution=\"0.2\" Mass=\"12\" Tag=\"woodbox\" />" +
            "<Object Slot=\"3\" X=\"700\" Y=\"100\" Rotation=\"0.5\" Image=\"17\" Pinned=\"true\" PinX=\"700\" PinY=\"100\" />" +
            "<Object Slot=\"4\" X=\"900\" Y=\"400\" Static=\"true\" Image=\"0\" /></Objects>" +
            "<RollingStones><Stone Slot=\"1\" X=\"900\" Y=\"352\" /></RollingStones>" +
            "<Soldiers><Soldier Slot=\"0\" X=\"1100\" Y=\"100\" /></Soldiers>" +
            "<Backdrops><Backdrop Slot=\"0\" X=\"50\" Y=\"-200\" Layer=\"0.5\" Image=\"3\" Rotation=\"0.25\" LockX=\"true\" /></Backdrops>" +
            "<GravityFields><Field Slot=\"0\" X=\"1300\" Y=\"0\" Width=\"200\" Height=\"150\" GravityX=\"0\" GravityY=\"-20\" On=\"true\" Strength=\"7.5\" RectField=\"false\" RotateCam=\"false\" /></GravityFields>" +
            "<Switches><Switch Slot=\"0\" X=\"1600\" Y=\"100\" Rotation=\"1\" Timer=\"3\" StayOn=\"true\" Pan=\"true\" Field=\"0\" /></Switches>" +
            "<Teleporters><Teleporter Slot=\"0\" X=\"1800\" Y=\"0\" Width=\"100\" Height=\"140\" Link=\"1\" /><Teleporter Slot=\"1\" X=\"2000\" Y=\"0\" Width=\"100\" Height=\"140\" Link=\"-2\" /></Teleporters>" +
            "<Turrets><Turret Slot=\"0\" X=\"2300\" Y=\"100\" TargetArea=\"250\" /></Turrets>" +
            "<Regions><Region Slot=\"0\" X=\"2500\" Y=\"0\" Width=\"120\" Height=\"80\" Type=\"3\" Id=\"5\" /></Regions></Map>";

        /// <summary>Job 24: in the editor (behind the gate) a level is loaded from the list, saved over its name after
        /// the overwrite question, emptied by New, and loads back with every entity and property equal; new levels
        /// save under the names typed, but not under three letters; deleting a file asks first, whatever an earlier
        /// box answered: B keeps it, A deletes it; clear empties the level.</summary>
        [Fact]
        public void EditorSavesLoadsAndDeletesLevels()
        {
            // The source map is rewritten each run, and the two save targets are removed so the
            // saves below start from absent files.
            string folder = LevelTests.LevelsFolder;
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "allkinds.map"), EveryKind);
            string first = Path.Combine(folder, "first level.map"), second = Path.Combine(folder, "second.map");
            File.Delete(first);
            File.Delete(second);
            using (var h = new GameHarness("Builder"))
            {
                MenuTests.ToMainMenu(h);
                Guide.SimulateTrialMode = false;
                try
                {
                    h.Tap(Keys.Down);
                    h.Tap(Keys.Enter);
                    // From the main menu, Down then Enter enters the editor, which is open only
                    // with the gate lifted.
                    Assert.True(h.Game.LevelEditorMode);
                    WaitForEditorLoad(h);

                    SelectInLoadList(h, "allkinds.map");
                    h.Tap(Keys.Enter);
                    WaitForEditorLoad(h);
                    Dictionary<string, Vector2> settled, settledAgain;
                    List<string> loaded = Describe(h, out settled);
                    Assert.Equal(16, loaded.Count);
                    // The dynamic box must still be within 3 pixels of where the file put it.
                    Assert.Equal(new Vector2(450, 360), settled["object 2"], new VectorNear());
                    Assert.Contains("field 0 {X:1300 Y:0 Width:200 Height:150} {X:0 Y:-20} True 7.50 False False", loaded);
                    Assert.Contains("region 0 {X:2500 Y:0 Width:120 Height:80} 3 5", loaded);

                    // Saved over its own name: the editor asks first.
                    EditorMenu(h, 2);
                    // Typing an existing name raises the overwrite question. Enter answers yes,
                    // and the save has finished once both save flags are clear.
                    h.Type("text allkinds");
                    Assert.Equal("File Already Exists!", MenuTests.MessageTitle(h));
                    h.Tap(Keys.Enter);
                    Assert.True(h.StepUntil(() => !h.Game._Thread_Physics_SaveMapRequest && !h.Game._Thread_Phyiscs_Prossesing_Save, 100));
                    // The file no longer matches the hand-written text, so the editor wrote it out
                    // in its own form.
                    Assert.NotEqual(EveryKind, File.ReadAllText(Path.Combine(folder, "allkinds.map")));

                    // New clears the level, so no field, teleporter or region line remains.
                    EditorMenu(h, 1);
                    WaitForEditorLoad(h);
                    Assert.DoesNotContain(Describe(h), l => l.StartsWith("field") || l.StartsWith("teleporter") || l.StartsWith("region"));

                    SelectInLoadList(h, "allkinds.map");
                    h.Tap(Keys.Enter);
                    WaitForEditorLoad(h);
                    // The reloaded level must give the same lines in the same order, and the same
                    // settling bodies each within 3 pixels.
                    Assert.Equal(loaded, Describe(h, out settledAgain));
                    Assert.Equal(settled.Keys, settledAgain.Keys);
                    foreach (string body in settled.Keys)
                        Assert.Equal(settled[body], settledAgain[body], new VectorNear());

                    // A new level saves under each name typed; three letters are too few.
                    EditorMenu(h, 1);
                    WaitForEditorLoad(h);
                    EditorMenu(h, 2);
                    // "abc" is refused with a message and Enter dismisses it. The check at the end
                    // confirms no abc.map was written.
                    h.Type("text abc");
                    Assert.Equal("You must enter a map name with more", GameHarness.Field<string>(h.Game.MessageBoxHander, "Description"));
                    h.Tap(Keys.Enter);
                    // Each name is typed into a fresh Save. The wait ends once the file exists and
                    // both save flags are clear, within 100 frames. A name with a space, "first
                    // level", is accepted.
                    foreach (string name in new[] { first, second })
                    {
                        EditorMenu(h, 2);
                        h.Type("text " + Path.GetFileNameWithoutExtension(name));
                        Assert.True(h.StepUntil(() => File.Exists(name) && !h.Game._Thread_Physics_SaveMapRequest && !h.Game._Thread_Phyiscs_Prossesing_Save, 100));
                    }
                    Assert.False(File.Exists(Path.Combine(folder, "abc.map")));

                    // Y asks before it deletes, though the last box was answered Yes; B keeps the file, Y then A deletes it.
                    SelectInLoadList(h, "first level.map");
                    // Y on the highlighted file asks "Delete File". B answers no and the file
                    // stays.
                    h.Tap(Keys.Y);
                    Assert.Equal("Delete File", MenuTests.MessageTitle(h));
                    Assert.True(h.Game.MessageBoxHander.Is_Showing_Msg);
                    h.Tap(Keys.B);
                    Assert.True(File.Exists(first));
                    h.Tap(Keys.Y);
                    Assert.True(h.Game.MessageBoxHander.Is_Showing_Msg);
                    // A on the box confirms, and three frames later only that file is gone.
                    EditorTests.Click(h, Buttons.A);
                    h.Step(3);
                    Assert.False(File.Exists(first));
                    Assert.True(File.Exists(second));
                    Assert.True(File.Exists(Path.Combine(folder, "allkinds.map")));
                    // Back closes the load list before the next step.
                    h.Tap(Keys.Back);

                    // No to an overwrite drops that save: the Yes to the next box, a delete, leaves the declined file as it was.
                    string secondText = File.ReadAllText(second);
                    SelectInLoadList(h, "allkinds.map");
                    h.Tap(Keys.Enter);
                    WaitForEditorLoad(h);
                    EditorMenu(h, 2);
                    h.Type("text second");
                    Assert.Equal("File Already Exists!", MenuTests.MessageTitle(h));
                    // B declines the overwrite of second.map. The later delete of allkinds.map is
                    // then confirmed with A.
                    h.Tap(Keys.B);
                    SelectInLoadList(h, "allkinds.map");
                    h.Tap(Keys.Y);
                    EditorTests.Click(h, Buttons.A);
                    h.Step(3);
                    Assert.False(File.Exists(Path.Combine(folder, "allkinds.map")));
                    Assert.True(h.StepUntil(() => !h.Game._Thread_Physics_SaveMapRequest && !h.Game._Thread_Phyiscs_Prossesing_Save, 100));
                    // Once the save flags are clear, second.map still has its earlier text: the
                    // declined save was not carried out by the later yes.
                    Assert.Equal(secondText, File.ReadAllText(second));

                    // Clear empties the level outright, start locations too.
                    GameHarness.OnGameThread(() => h.Game.Menus.ClearMenu());
                    WaitForEditorLoad(h);
                    Assert.Equal(new[] { "start 0.00 0.00 False 0.00 0.00 False" }, Describe(h));
                }
                finally
                {
                    // Restores trial mode whatever the outcome, as the other gated tests do.
                    Guide.SimulateTrialMode = true;
                }
            }
        }
    }
}
