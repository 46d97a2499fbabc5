using System;
using System.IO;
using System.Linq;
using Highscores;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    public class HighscoreTests
    {
        /// <summary>Main menu, Play, New Game, slot, Normal, then Speed Runs: the board of level 1.</summary>
        static void ToSpeedRuns(GameHarness h)
        {
            MenuTests.ToMainMenu(h);
            h.Tap(Keys.Enter);
            h.Tap(Keys.Down);
            h.Tap(Keys.Enter);
            h.Tap(Keys.Down);
            h.Tap(Keys.Enter);
            // The second run finds the slot in use and asks first.
            for (int i = 0; i < 3 && h.Game.MessageBoxHander.Is_Showing_Msg; i++)
                h.Tap(Keys.Enter);
            Assert.Equal("dif", h.Game.Menus.CurrentMenu);
            h.Tap(Keys.Down);
            h.Tap(Keys.Enter);
            Assert.Equal("singleplayer", h.Game.Menus.CurrentMenu);
            h.Tap(Keys.Down);
            h.Tap(Keys.Enter);
            Assert.Equal("speedruns", h.Game.Menus.CurrentMenu);
        }

        static Highscore[] Board(GameHarness h, string gamer)
        {
            return h.Game.Top50.Where(s => s != null && s.Gamer == gamer).ToArray();
        }

        /// <summary>Job 20: three speed runs end as the game ends them; the board lists them best first with the last one marked, and a new run of the program with the same gamertag reads them back from the storage device.</summary>
        [Fact]
        public void SpeedRunTimesPersistAcrossRuns()
        {
            using (var h = new GameHarness("Sprinter"))
            {
                ToSpeedRuns(h);
                Assert.Empty(Board(h, "Sprinter"));
                GameHarness.OnGameThread(() =>
                {
                    foreach (int seconds in new[] { 20, 12, 30 })
                    {
                        h.Game.CurrentTimeRun = TimeSpan.FromSeconds(seconds);
                        h.Game.Menus.AddPlayerTimeRun();
                    }
                });
                Highscore[] mine = Board(h, "Sprinter");
                Assert.Equal(new[] { 12, 20, 30 }, mine.Select(s => (int)TimeSpan.FromTicks(-s.Score).TotalSeconds));
                // The board scrolls to the run just made.
                Assert.Same(mine[2], h.Game.Top50[GameHarness.Field<int>(h.Game.Menus, "Score_Offset")]);
                h.Step(2);
            }
            Assert.True(File.Exists(Path.Combine(GameHarness.DataHome, "TheGravityEffect2", "Highscores", "Gravity.scores")));

            using (var h = new GameHarness("Sprinter"))
            {
                ToSpeedRuns(h);
                Highscore[] mine = Board(h, "Sprinter");
                Assert.Equal(new[] { 12, 20, 30 }, mine.Select(s => (int)TimeSpan.FromTicks(-s.Score).TotalSeconds));
                Assert.All(mine, s => Assert.Equal("0", s.Message));
            }
        }

        /// <summary>Job 20 rule: each level (here the third) keeps its best 50 times, so the 50-row board the menu fills never overflows; the slowest run falls off.</summary>
        [Fact]
        public void EachLevelKeepsItsBestFifty()
        {
            using (var h = new GameHarness("Runner"))
            {
                ToSpeedRuns(h);
                h.Tap(Keys.Down);
                h.Tap(Keys.Down);
                Assert.Equal(2, h.Game.Menus.optSelected);
                GameHarness.OnGameThread(() =>
                {
                    for (int seconds = 60; seconds >= 10; seconds--)
                    {
                        h.Game.CurrentTimeRun = TimeSpan.FromSeconds(seconds);
                        h.Game.Menus.AddPlayerTimeRun();
                    }
                });
                Assert.Equal(50, h.Game.Top50.Count(s => s != null));
                Assert.Equal(10, (int)TimeSpan.FromTicks(-Board(h, "Runner")[0].Score).TotalSeconds);
                Highscore[] all = new Highscore[1000];
                int count = h.Game.GloableScores.GetHighscores(all);
                Assert.Equal(50, all.Take(count).Count(s => s.Message == "2"));
                Assert.DoesNotContain(all.Take(count), s => s.Gamer == "Runner" && s.Score == -TimeSpan.FromSeconds(60).Ticks);
            }
        }
    }

    public class AnimationTests
    {
        /// <summary>Job 11: in play, the player's walk frames advance while Right is held and go back to the first when let go; the turret's gun and the rolling stone's eye animate.</summary>
        [Fact]
        public void WalkTurretGunAndStoneEyeAnimate()
        {
            Guide.SimulateTrialMode = false;
            try
            {
                using (var h = new GameHarness())
                {
                    EditorTests.ToEditor(h);
                    Game1 g = h.Game;
                    EditorTests.Put(h, 10, 450, 250);
                    EditorTests.Put(h, 2, 420, 340);
                    EditorTests.Click(h, Microsoft.Xna.Framework.Input.Buttons.Back);
                    Assert.True(g.GameMode);
                    h.Step(10);

                    var walk = new System.Collections.Generic.HashSet<int>();
                    var gun = new System.Collections.Generic.HashSet<int>();
                    var eye = new System.Collections.Generic.HashSet<int>();
                    h.Hold(Keys.Right);
                    for (int i = 0; i < 40; i++)
                    {
                        h.Step(1);
                        walk.Add(g.PlayerOneSprite.getframe);
                        gun.Add(g.TexturePack.TurretGun.getframe);
                        eye.Add(g.TexturePack.RsEyeAnimated.getframe);
                    }
                    h.Release(Keys.Right);
                    h.Step(3);
                    Assert.True(walk.Count >= 2, "walk frames: " + string.Join(",", walk));
                    Assert.Equal(0, g.PlayerOneSprite.getframe);
                    Assert.Equal(2, gun.Count);
                    Assert.Equal(2, eye.Count);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
