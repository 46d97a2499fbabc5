using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    public class ProfileTests
    {
        static string Description(GameHarness h, string line)
        {
            return GameHarness.Field<string>(h.Game.MessageBoxHander, line);
        }

        /// <summary>Steps frames until the level asked for has been read and built.</summary>
        static void WaitForLevel(GameHarness h)
        {
            for (int i = 0; i < 600; i++)
            {
                h.Step(1);
                if (h.Game.LevelSavingLoading.PercentCompleate >= 100 && !h.Game._Thread_Physics_LoadMapRequest && !h.Game._Thread_Phyiscs_Prossesing_Load)
                    break;
            }
            Assert.Equal(100, h.Game.LevelSavingLoading.PercentCompleate);
            h.Step(5);
        }

        /// <summary>From the main menu: Play, New Game, the slot (Down presses), Hard, then Puzzle and its level 1 (full game).</summary>
        static void PlayFirstPuzzle(GameHarness h, int slotDowns)
        {
            h.Tap(Keys.Enter);
            h.Tap(Keys.Enter);
            for (int i = 0; i < slotDowns; i++)
                h.Tap(Keys.Down);
            h.Tap(Keys.Enter);
            h.Tap(Keys.Down);
            h.Tap(Keys.Down);
            h.Tap(Keys.Enter);
            Assert.Equal("singleplayer", h.Game.Menus.CurrentMenu);
            h.Tap(Keys.Down);
            h.Tap(Keys.Down);
            h.Tap(Keys.Down);
            h.Tap(Keys.Enter);
            Assert.Equal("puzzlemode", h.Game.Menus.CurrentMenu);
            h.Tap(Keys.Enter); // the explanation
            h.Tap(Keys.Enter); // level 1
            WaitForLevel(h);
            Assert.True(h.Game.GameMode);
        }

        static bool ExitRequested(GameHarness h)
        {
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(h.Game);
            return (int)platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(platform) > 0;
        }

        static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
        }

        /// <summary>
        /// Job 3: finishing a puzzle through its exit writes &lt;gamertag&gt;.sav; the next start with
        /// that gamertag loads it, Continue is preselected and restores the slot, difficulty, stats,
        /// unlocks and best times.
        /// </summary>
        [Fact]
        public void ProgressIsSavedAndRestoredOnTheNextStart()
        {
            string save = Path.Combine(GameHarness.DataHome, "TheGravityEffect2", "Levels", "Saver.sav");
            File.Delete(save);
            using (var h = new GameHarness("Saver"))
            {
                MenuTests.ToMainMenu(h);
                Guide.SimulateTrialMode = false;
                try
                {
                    PlayFirstPuzzle(h, 1);
                    // Earlier progress the save carries: a speed-run best time and an unlocked speed run.
                    h.Game.PersonalBestTimes[4] = 123456789;
                    h.Game.SpeedRunsLevelsUnloced[0] = true;
                    TeliporterClass exit = Array.Find(h.Game.GameTeleporters, t => t != null && t.LinkToTeliporter == -5);
                    GameHarness.OnGameThread(() => h.Game.Player1.body.Position = new Vector2(exit.Rect.Center.X, exit.Rect.Center.Y));
                    h.Tap(Keys.T);
                    Assert.False(h.Game.GameMode);
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
                Assert.True(File.Exists(save));
            }

            using (var h = new GameHarness("Saver"))
            {
                MenuTests.ToMainMenu(h);
                Assert.Equal(1, h.Game.ContiuneSlot);
                Assert.False(h.Game.SpeedRunsLevelsUnloced[0]);
                h.Tap(Keys.Enter);
                Assert.Equal(0, h.Game.Menus.SelectingNewGame);
                h.Tap(Keys.Enter);
                Assert.Equal("dif", h.Game.Menus.CurrentMenu); // the campaign has not begun
                Assert.Equal(1, h.Game.Menus.SlotSelected);
                Assert.Equal(3, h.Game.Difficulty);
                Assert.Equal(60, h.Game.Player1.Stats.GravitySelf.TotalExp);
                Assert.Equal(60, h.Game.Player1.Stats.GravityProject.TotalExp);
                Assert.Equal(2, h.Game.Player1.Stats.Staminer.Level);
                Assert.True(h.Game.LockedLevelPuzzleMode[5]);
                Assert.True(h.Game.SpeedRunsLevelsUnloced[0]);
                Assert.Equal(123456789, h.Game.PersonalBestTimes[4]);
            }
        }

        /// <summary>Job 9: in trial Create reads Purchase and says why nothing can be bought; the full game opens the editor on a blank level.</summary>
        [Fact]
        public void CreateIsPurchaseInTrialAndOpensTheEditorInTheFullGame()
        {
            using (var h = new GameHarness())
            {
                MenuTests.ToMainMenu(h);
                h.Tap(Keys.Down);
                Assert.Equal("Purchase", GameHarness.Field<BolderClassHandler>(h.Game.Menus, "Bolders").Bolders[1].Text);
                h.Tap(Keys.Enter);
                Assert.True(h.Game.MessageBoxHander.Is_Showing_Msg);
                Assert.Equal("Purchase", MenuTests.MessageTitle(h));
                Assert.Equal("in to xbox live to buy this game.", Description(h, "Description1"));
                Assert.False(h.Game.LevelEditorMode);
                h.Tap(Keys.Enter);
                h.Step(3);
                Assert.False(h.Game.MessageBoxHander.Is_Showing_Msg);

                Guide.SimulateTrialMode = false;
                try
                {
                    h.Tap(Keys.Enter);
                    Assert.Equal("Create", GameHarness.Field<BolderClassHandler>(h.Game.Menus, "Bolders").Bolders[1].Text);
                    Assert.True(h.Game.LevelEditorMode);
                    WaitForLevel(h);
                    Assert.True(h.Game.LevelEditorMode);
                    Assert.False(h.Game.GameMode);
                    Assert.EndsWith("blank.map", h.Game._currentfilepath);
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
            }
        }

        /// <summary>Job 26: a developer gamertag toggles debug mode with A+N+P; in play L, K and J give experience; Q quits.</summary>
        [Fact]
        public void DeveloperTogglesDebugModeGainsExperienceAndQuits()
        {
            using (var h = new GameHarness("DevPlayerOne"))
            {
                MenuTests.ToMainMenu(h);
                h.Tap(Keys.A, Keys.N, Keys.P);
                Assert.True(h.Game.DebugMode);
                h.Tap(Keys.A, Keys.N, Keys.P);
                Assert.False(h.Game.DebugMode);
                h.Tap(Keys.A, Keys.N, Keys.P);
                Assert.True(h.Game.DebugMode);

                Guide.SimulateTrialMode = false;
                try
                {
                    PlayFirstPuzzle(h, 0);
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
                float self = h.Game.Player1.Stats.GravitySelf.TotalExp;
                float stamina = h.Game.Player1.Stats.Staminer.TotalExp;
                float project = h.Game.Player1.Stats.GravityProject.TotalExp;
                h.Tap(Keys.L);
                h.Tap(Keys.K);
                h.Tap(Keys.J);
                // 100 a frame while held (a slow frame may run Update more than once).
                Assert.True(h.Game.Player1.Stats.GravitySelf.TotalExp >= self + 200);
                Assert.True(h.Game.Player1.Stats.Staminer.TotalExp >= stamina + 200);
                Assert.True(h.Game.Player1.Stats.GravityProject.TotalExp >= project + 200);

                Assert.False(ExitRequested(h));
                h.Tap(Keys.Q);
                Assert.True(ExitRequested(h));
            }
        }

        /// <summary>Job 26: with a player's gamertag A+N+P and R+M+B do nothing, and Q does not quit.</summary>
        [Fact]
        public void PlayerCannotEnterDebugMode()
        {
            using (var h = new GameHarness("Tester"))
            {
                MenuTests.ToMainMenu(h);
                h.Tap(Keys.A, Keys.N, Keys.P);
                Assert.False(h.Game.DebugMode);
                h.Tap(Keys.R, Keys.M, Keys.B);
                Assert.False(h.Game.AdminMode);
                h.Tap(Keys.Q);
                Assert.False(ExitRequested(h));
            }
        }

        /// <summary>A developer's game in admin mode (debug mode, then R+M+B), its welcome closed.</summary>
        static GameHarness AdminMode()
        {
            var h = new GameHarness("DevPlayerOne");
            try
            {
                MenuTests.ToMainMenu(h);
                h.Tap(Keys.A, Keys.N, Keys.P);
                h.Tap(Keys.R, Keys.M, Keys.B);
                Assert.True(h.Game.AdminMode);
                Assert.Equal("Admin Mode", MenuTests.MessageTitle(h));
                h.Tap(Keys.Enter);
                h.Step(3);
                Assert.False(h.Game.MessageBoxHander.Is_Showing_Msg);
                return h;
            }
            catch
            {
                h.Dispose();
                throw;
            }
        }

        /// <summary>Fills the three boxes as the admin typed them.</summary>
        static void Enter(GameHarness h, string tag, long score, string level)
        {
            SetField(h.Game, "GamerTagToRemove", tag);
            SetField(h.Game, "ScoreToRemover", score);
            SetField(h.Game, "LevelToRemove", level);
        }

        /// <summary>
        /// Job 27: in debug mode R+M+B opens admin mode; Enter on each box opens the keyboard for
        /// it; D finds the typed gamertag, score and level in the high scores (a speed-run time is
        /// stored negative) and clears the boxes; Back leaves admin and debug mode.
        /// </summary>
        [Fact]
        public void AdminLooksUpAScore()
        {
            // An earlier game by "Dash;er" records a level-36 speed-run time. The sign-in drops
            // the ';' (the high score file's separator), so the score, Dasher's, reads back.
            using (var runner = new GameHarness("Dash;er"))
            {
                MenuTests.ToMainMenu(runner);
                GameHarness.OnGameThread(() => runner.Game.GloableScores.SetNewScore(PlayerIndex.One, -1500, "36"));
            }

            using (var h = AdminMode())
            {
                Guide.SimulateTrialMode = false;
                try
                {
                    foreach (string typed in new[] { "Dasher", "1500", "36" })
                    {
                        h.Tap(Keys.Enter);
                        h.Type("text " + typed);
                        h.Tap(Keys.Right);
                    }
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
                h.Tap(Keys.D);
                Assert.False(h.Game.MessageBoxHander.Is_Showing_Msg, Description(h, "Description"));
                Assert.Equal("", GameHarness.Field<string>(h.Game, "GamerTagToRemove"));
                Assert.Equal(0L, GameHarness.Field<long>(h.Game, "ScoreToRemover"));
                Assert.Equal("", GameHarness.Field<string>(h.Game, "LevelToRemove"));

                h.Tap(Keys.Back);
                Assert.False(h.Game.AdminMode);
                Assert.False(h.Game.DebugMode);
            }
        }

        /// <summary>
        /// Job 27: failed lookups say why (blank box, unknown player, no such score, no such level);
        /// the keyboard, cancelled, empties each box.
        /// </summary>
        [Fact]
        public void AdminLookupErrorsAndTheKeyboard()
        {
            using (var h = AdminMode())
            {
                GameHarness.OnGameThread(() => h.Game.GloableScores.SetNewScore(PlayerIndex.One, -1500, "36"));
                Action<string, long, string, string> lookup = (tag, score, level, says) =>
                {
                    Enter(h, tag, score, level);
                    h.Tap(Keys.D);
                    Assert.True(h.Game.MessageBoxHander.Is_Showing_Msg);
                    Assert.Equal(says, Description(h, "Description"));
                    h.Tap(Keys.Enter);
                    h.Step(3);
                };
                lookup("DevPlayerOne", 0, "36", "Some fields are blank.");
                lookup("Nobody", 1500, "36", "Player does not exist");
                lookup("DevPlayerOne", 1501, "36", "Score does not exist for the player");
                lookup("DevPlayerOne", 1500, "35", "Level does not exist for the player");

                Enter(h, "DevPlayerOne", 1500, "36");
                Guide.SimulateTrialMode = false;
                try
                {
                    h.Tap(Keys.Enter);
                    h.Type("cancel");
                    h.Tap(Keys.Right);
                    h.Tap(Keys.Enter);
                    h.Type("cancel");
                    h.Tap(Keys.Right);
                    h.Tap(Keys.Enter);
                    h.Type("cancel");
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
                Assert.Equal("", GameHarness.Field<string>(h.Game, "GamerTagToRemove"));
                Assert.Equal(0L, GameHarness.Field<long>(h.Game, "ScoreToRemover"));
                Assert.Equal("", GameHarness.Field<string>(h.Game, "LevelToRemove"));
            }
        }
    }
}
