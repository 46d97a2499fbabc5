using System;
using System.IO;
using System.Xml.Serialization;
using Level_Saving_And_Loading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Play in a level (jobs 11 to 14), in small maps the tests write into the storage "Levels"
    /// container and load as the game does. Each map has a floor of platforms from x 0 to 3072
    /// whose top is at y 484; the player (40x90) stands on it at y 439, a 48x48 box at y 460.
    /// </summary>
    public class PlayTests
    {
        const float Floor = 484f;
        const float PlayerOnFloor = Floor - 45f;
        const float BoxOnFloor = Floor - 24f;

        static MapData FloorMap(float startX, float startY)
        {
            var map = new MapData { Player1X = startX, Player1Y = startY, HavePlayer1 = true };
            for (int k = 0; k < 12; k++)
                map.Objects.Add(new MapObject { Slot = k, X = 128 + 256 * k, Y = Floor + 16, Static = true, Image = 0 });
            return map;
        }

        static MapObject Box(int slot, float x, float y)
        {
            return new MapObject { Slot = slot, X = x, Y = y, Image = 16, Tag = "mettlebox" };
        }

        /// <summary>From the main menu, writes the map into the "Levels" container, loads it and waits for play.</summary>
        static GameHarness Play(MapData map, string name)
        {
            // A profile of its own: no saved progress changes the difficulty these tests play at.
            var h = new GameHarness("Walker");
            MenuTests.ToMainMenu(h);
            string file = Path.Combine(GameHarness.DataHome, "TheGravityEffect2", "Levels", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var stream = File.Create(file))
                new XmlSerializer(typeof(MapData)).Serialize(stream, map);
            h.Game.LevelSavingLoading.Load(name, true, false);
            for (int i = 0; i < 600 && !(h.Game.GameMode && h.Game.LevelSavingLoading.PercentCompleate >= 100 && !h.Game._Thread_Phyiscs_Prossesing_Load); i++)
                h.Step(1);
            // Read and built: the test map leaves the container, where the editor lists the user's maps.
            File.Delete(file);
            Assert.True(h.Game.GameMode, "the level did not start");
            return h;
        }

        /// <summary>
        /// Holds the key until the game has taken it, then lets go. The game reads input only on
        /// frames its physics thread has caught up with, so on a busy machine a two-frame tap can
        /// fall between them.
        /// </summary>
        static void Press(GameHarness h, Keys key, Func<bool> taken)
        {
            h.Hold(key);
            h.StepUntil(taken, 100);
            h.Release(key);
            Assert.True(taken(), key + " was not taken");
            h.Step(2);
        }

        static bool InGameMenu(GameHarness h) { return GameHarness.Field<bool>(h.Game, "InGameMenu"); }
        static int InGameMenuOpt(GameHarness h) { return GameHarness.Field<int>(h.Game, "InGameMenuOpt"); }

        /// <summary>Job 11: the player lands on a platform, walks with the arrows, jumps with Space and lands again; H shows the stats, F senses, the pad's left stick looks up.</summary>
        [Fact]
        public void PlayerStandsWalksAndJumps()
        {
            using (var h = Play(FloorMap(300, 380), "walk.map"))
            {
                PlayerClass p = h.Game.Player1;
                h.StepUntil(() => p.Ground && p.body.LinearVelocity == Vector2.Zero, 300);
                Assert.True(p.Ground);
                Assert.Equal(PlayerOnFloor, p.body.Position.Y, 0);
                Assert.Equal(300, p.body.Position.X, 0);
                Assert.Equal(100, p.Helth);

                h.Hold(Keys.Right);
                h.StepUntil(() => p.body.Position.X > 380, 300);
                h.Release(Keys.Right);
                Assert.True(p.body.Position.X > 380, "walked to " + p.body.Position.X);
                Assert.Equal(PlayerOnFloor, p.body.Position.Y, 0);
                h.Step(20);
                float x = p.body.Position.X;
                h.Hold(Keys.Left);
                h.StepUntil(() => p.body.Position.X < x - 40, 300);
                h.Release(Keys.Left);
                Assert.True(p.body.Position.X < x - 40, "walked back to " + p.body.Position.X);

                h.StepUntil(() => p.body.LinearVelocity == Vector2.Zero, 100);
                Press(h, Keys.Space, () => p.body.LinearVelocity.Y < 0);
                float top = p.body.Position.Y;
                h.StepUntil(() => (top = Math.Min(top, p.body.Position.Y)) < PlayerOnFloor - 60, 200);
                Assert.True(top < PlayerOnFloor - 60, "jumped to " + top);
                h.StepUntil(() => p.Ground && p.body.Position.Y > PlayerOnFloor - 1, 300);
                Assert.Equal(PlayerOnFloor, p.body.Position.Y, 0);

                h.Hold(Keys.H, Keys.F);
                h.StepUntil(() => h.Game.drawStats && p.IsSenceing && p.Staminer < p.MaxStaminer, 100);
                Assert.True(h.Game.drawStats);
                Assert.True(p.IsSenceing);
                Assert.True(p.Staminer < p.MaxStaminer);
                h.Release(Keys.H, Keys.F);
                h.StepUntil(() => !h.Game.drawStats && !p.IsSenceing, 100);
                Assert.False(h.Game.drawStats);
                Assert.False(p.IsSenceing);

                GameHarness.OnGameThread(() => Stubs.VirtualGamePad.SetLeftStick(0, 1));
                h.StepUntil(() => h.Game.viewoffset < -20, 300);
                GameHarness.OnGameThread(() => Stubs.VirtualGamePad.SetLeftStick(0, 0));
                Assert.True(h.Game.viewoffset < -20, "looked up by " + h.Game.viewoffset);
            }
        }

        /// <summary>Job 11: walking slowly (the pad's stick at 0.5) from where his right edge meets the joint of two
        /// floor platforms whose tops are flush, the player gets over it; a wall stops him.</summary>
        [Fact]
        public void PlayerWalksOverAJointAndAWallStopsHim()
        {
            var map = FloorMap(492, 380);
            map.Objects.Add(new MapObject { Slot = 20, X = 800, Y = Floor - 128, Rotation = MathHelper.PiOver2, Static = true, Image = 0 });
            using (var h = Play(map, "joint.map"))
            {
                PlayerClass p = h.Game.Player1;
                h.StepUntil(() => p.Ground && p.body.LinearVelocity == Vector2.Zero, 300);
                GameHarness.OnGameThread(() => Stubs.VirtualGamePad.SetLeftStick(0.5f, 0));
                h.StepUntil(() => p.body.Position.X > 600, 600);
                Assert.True(p.body.Position.X > 600, "stopped at " + p.body.Position.X);
                h.StepUntil(() => p.body.Position.X > 784, 300);
                GameHarness.OnGameThread(() => Stubs.VirtualGamePad.SetLeftStick(0, 0));
                Assert.InRange(p.body.Position.X, 700, 765);
            }
        }

        /// <summary>Job 11: D bends the player's own gravity sideways in the air at a cost of stamina; the hard landing hurts (job 12); LeftShift projects gravity onto a box, which slides while the player stays.</summary>
        [Fact]
        public void SelfGravityAndProjection()
        {
            var map = FloorMap(300, 50);
            map.Objects.Add(Box(20, 400, 400));
            using (var h = Play(map, "bend.map"))
            {
                PlayerClass p = h.Game.Player1;
                FarseerGames.FarseerPhysics.Dynamics.Body box = h.Game.GameObjects[20].body;
                h.Hold(Keys.D);
                h.StepUntil(() => p.body.Position.X > 306 || p.Ground, 300);
                h.Release(Keys.D);
                Assert.True(p.body.Position.X > 306, "drifted to " + p.body.Position.X);
                Assert.True(p.Staminer < p.MaxStaminer, "stamina " + p.Staminer + " of " + p.MaxStaminer);
                h.StepUntil(() => p.Ground && box.LinearVelocity.Length() < 0.5f, 300);
                float px = p.body.Position.X, bx = box.Position.X;
                Assert.Equal(BoxOnFloor, box.Position.Y, 0);
                Assert.InRange(p.Helth, 1, 99);

                h.Hold(Keys.LeftShift, Keys.Up);
                h.StepUntil(() => p.ForcePos.Y <= -10, 100);
                h.Release(Keys.Up);
                h.Hold(Keys.D);
                h.StepUntil(() => box.Position.X > bx + 15, 300);
                h.Release(Keys.D, Keys.LeftShift);
                Assert.True(box.Position.X > bx + 15, "box pushed from " + bx + " to " + box.Position.X);
                Assert.Equal(px, p.body.Position.X, 0);
            }
        }

        /// <summary>Job 12: boxes fall and rest on the floor; a box on a switch turns its gravity field on, which lifts the box in it; a round field pulls a box to its centre; a rolling stone rolls; the player pushes a box.</summary>
        [Fact]
        public void TheWorldActs()
        {
            var map = FloorMap(300, 380);
            map.Objects.Add(Box(20, 420, 420));
            map.Objects.Add(Box(21, 1000, 420));
            map.Objects.Add(Box(22, 1400, 100));
            map.GravityFields.Add(new MapField { Slot = 0, X = 950, Y = 200, Width = 100, Height = 300, GravityY = -30, On = false });
            map.Switches.Add(new MapSwitch { Slot = 0, X = 1400, Y = Floor - 10, Field = 0 });
            map.Objects.Add(Box(23, 2000, 420));
            map.GravityFields.Add(new MapField { Slot = 1, X = 2000, Y = 250, Width = 400, Height = 400, Strength = 20, On = true, RectField = false });
            map.RollingStones.Add(new MapStone { Slot = 0, X = 2900, Y = 400 });
            using (var h = Play(map, "world.map"))
            {
                Game1 g = h.Game;
                var pushed = g.GameObjects[20].body;
                var lifted = g.GameObjects[21].body;
                var stone = g.GameRollingStones[0].body;
                h.StepUntil(() => pushed.LinearVelocity.Length() < 0.5f && lifted.LinearVelocity.Length() < 0.5f && pushed.Position.Y > 440, 300);
                Assert.Equal(BoxOnFloor, pushed.Position.Y, 0);
                Assert.Equal(BoxOnFloor, lifted.Position.Y, 0);
                Assert.False(g.GameGravityFields[0].on);

                h.StepUntil(() => g.GameSwitchs[0].Activated, 300);
                Assert.True(g.GameSwitchs[0].Activated);
                Assert.True(g.GameGravityFields[0].on);
                Assert.Equal(1400, g.GameObjects[22].body.Position.X, 0);
                h.StepUntil(() => lifted.Position.Y < BoxOnFloor - 100 && g.GameObjects[23].body.Position.Y < BoxOnFloor - 100 && stone.Position.X < 2800, 300);
                Assert.True(lifted.Position.Y < BoxOnFloor - 100, "lifted to " + lifted.Position.Y);
                Assert.True(g.GameObjects[23].body.Position.Y < BoxOnFloor - 100, "round field pulled to " + g.GameObjects[23].body.Position.Y);
                Assert.True(stone.Position.X < 2800, "stone at " + stone.Position.X);
                Assert.Equal(Floor - 32, stone.Position.Y, 0);

                h.Hold(Keys.Right);
                h.StepUntil(() => pushed.Position.X > 460, 300);
                h.Release(Keys.Right);
                Assert.True(pushed.Position.X > 460, "box pushed to " + pushed.Position.X);
                Assert.True(g.Player1.body.Position.X < pushed.Position.X - 40);
            }
        }

        /// <summary>Job 12: a turret in range aims and fires; its bullet hits the player and takes health.</summary>
        [Fact]
        public void TurretBulletHurtsThePlayer()
        {
            var map = FloorMap(300, 380);
            map.Turrets.Add(new MapTurret { Slot = 0, X = 500, Y = PlayerOnFloor, TargetArea = 300 });
            using (var h = Play(map, "turret.map"))
            {
                Game1 g = h.Game;
                bool fired = false;
                h.StepUntil(() => { fired |= g.GameTurrets[0].Bullets[0] != null; return g.Player1.Helth < 100; }, 600);
                Assert.True(fired);
                Assert.Equal(100 - 10 * g.Difficulty, g.Player1.Helth);
                Assert.Equal(500, g.GameTurrets[0].TurretGunBody.Position.X, 0);
            }
        }

        /// <summary>Job 12 and 13: spikes hurt until health reaches 0; the player dies, the pause menu opens on Re-Start Level, and Enter restarts at once, though an Exit Game was answered No before.</summary>
        [Fact]
        public void SpikesKillAndRestartRevives()
        {
            var map = FloorMap(300, 380);
            map.Objects[1] = new MapObject { Slot = 1, X = 384, Y = Floor + 16, Static = true, Image = 13, Tag = "spicks", Friction = 1 };
            using (var h = Play(map, "spikes.map"))
            {
                Game1 g = h.Game;
                Press(h, Keys.Escape, () => InGameMenu(h));
                Press(h, Keys.Down, () => InGameMenuOpt(h) == 1);
                Press(h, Keys.Down, () => InGameMenuOpt(h) == 3);
                Press(h, Keys.Enter, () => g.MessageBoxHander.Is_Showing_Msg);
                Press(h, Keys.B, () => !g.MessageBoxHander.Is_Showing_Msg);
                Press(h, Keys.Up, () => InGameMenuOpt(h) == 1);
                Press(h, Keys.Up, () => InGameMenuOpt(h) == 0);
                Press(h, Keys.Enter, () => !InGameMenu(h));
                Assert.True(g.GameMode);

                h.StepUntil(() => g.Player1.Helth < 100, 200);
                float hurt = g.Player1.Helth;
                Assert.True(hurt > 0 && hurt < 100, "health " + hurt);
                h.StepUntil(() => InGameMenu(h), 600);
                Assert.Equal(0, g.Player1.Helth);
                Assert.True(InGameMenu(h));
                Assert.Equal(1, InGameMenuOpt(h));

                Press(h, Keys.Enter, () => !InGameMenu(h));
                Assert.False(g.MessageBoxHander.Is_Showing_Msg);
                Assert.Equal(100, g.Player1.Helth);
                Assert.True(g.Player1.body.Position.Y < PlayerOnFloor - 20, "restarted at " + g.Player1.body.Position);
            }
        }

        /// <summary>Job 13: Escape pauses the world and Resume goes on; Re-Start Level asks, then puts the player, a box and a stone back at the start; Exit Game asks, then leaves for the menus.</summary>
        [Fact]
        public void PauseMenuResumesRestartsAndExits()
        {
            var map = FloorMap(300, 380);
            map.Objects.Add(Box(20, 700, 300));
            map.RollingStones.Add(new MapStone { Slot = 0, X = 1500, Y = 400 });
            using (var h = Play(map, "pause.map"))
            {
                Game1 g = h.Game;
                var box = g.GameObjects[20].body;
                var stone = g.GameRollingStones[0].body;
                h.Step(20);
                Press(h, Keys.Escape, () => InGameMenu(h));
                Vector2 held = box.Position;
                h.Step(10);
                Assert.Equal(held, box.Position);
                Press(h, Keys.Enter, () => !InGameMenu(h));
                h.StepUntil(() => box.Position.Y > 440 && box.LinearVelocity.Length() < 0.5f, 300);
                Assert.Equal(BoxOnFloor, box.Position.Y, 0);
                h.Hold(Keys.Right);
                h.StepUntil(() => g.Player1.body.Position.X > 340, 300);
                h.Release(Keys.Right);
                Assert.True(g.Player1.body.Position.X > 340);

                Press(h, Keys.Escape, () => InGameMenu(h));
                Press(h, Keys.Down, () => InGameMenuOpt(h) == 1);
                Press(h, Keys.Enter, () => g.MessageBoxHander.Is_Showing_Msg);
                h.Step(5);
                Assert.Equal(BoxOnFloor, box.Position.Y, 0);
                Press(h, Keys.Enter, () => !InGameMenu(h));
                Assert.Equal(300, g.Player1.body.Position.X, 0);
                Assert.True(box.Position.Y < 320, "box back at " + box.Position);
                Assert.Equal(700, box.Position.X, 0);
                Assert.Equal(1500, stone.Position.X, 0);

                Press(h, Keys.Escape, () => InGameMenu(h));
                Press(h, Keys.Down, () => InGameMenuOpt(h) == 1);
                Press(h, Keys.Down, () => InGameMenuOpt(h) == 3);
                Press(h, Keys.Enter, () => g.MessageBoxHander.Is_Showing_Msg);
                Press(h, Keys.Enter, () => !g.GameMode);
                Assert.Equal("singleplayer", g.Menus.CurrentMenu);
            }
        }

        /// <summary>Job 14: walking into a checkpoint region captures the state; Re-Start CheckPoint puts the player and a box pushed since back where they were then; after a death on spikes the menu opens on it and restores without asking.</summary>
        [Fact]
        public void CheckpointRestoresTheCapturedState()
        {
            var map = FloorMap(300, 380);
            map.Objects.Add(Box(20, 560, 420));
            map.Regions.Add(new MapRegion { Slot = 0, X = 400, Y = 300, Width = 40, Height = 184, Type = 0 });
            map.Objects[3] = new MapObject { Slot = 3, X = 896, Y = Floor + 16, Static = true, Image = 13, Tag = "spicks", Friction = 1 };
            using (var h = Play(map, "checkpoint.map"))
            {
                Game1 g = h.Game;
                var box = g.GameObjects[20].body;
                h.StepUntil(() => g.Player1.Ground && box.LinearVelocity.Length() < 0.5f, 300);
                h.Hold(Keys.Right);
                h.StepUntil(() => g.GotCheckPoint, 300);
                Assert.True(g.GotCheckPoint);
                h.Step(2);
                Vector2 player = GameHarness.Field<Vector2>(g, "CheckPointPlayer1StartLoc");
                Assert.InRange(player.X, 400, 440);
                Assert.Equal(560, box.Position.X, 0);
                h.StepUntil(() => box.Position.X > 600, 300);
                h.Release(Keys.Right);
                Assert.True(box.Position.X > 600, "box pushed to " + box.Position.X);

                Press(h, Keys.Escape, () => InGameMenu(h));
                Press(h, Keys.Down, () => InGameMenuOpt(h) == 1);
                Press(h, Keys.Down, () => InGameMenuOpt(h) == 2);
                Press(h, Keys.Enter, () => g.MessageBoxHander.Is_Showing_Msg);
                Press(h, Keys.Enter, () => !InGameMenu(h));
                Assert.Equal(player.X, g.Player1.body.Position.X, 0);
                Assert.Equal(560, box.Position.X, 0);
                Assert.True(g.GotCheckPoint);

                h.Hold(Keys.Right);
                h.StepUntil(() => InGameMenu(h), 1000);
                h.Release(Keys.Right);
                Assert.Equal(0, g.Player1.Helth);
                Assert.Equal(2, InGameMenuOpt(h));
                Press(h, Keys.Enter, () => !InGameMenu(h));
                Assert.Equal(player.X, g.Player1.body.Position.X, 0);
                Assert.Equal(100, g.Player1.Helth);
            }
        }

        /// <summary>Job 12: T in a linked teleporter carries the player, and a box inside it, to the other one.</summary>
        [Fact]
        public void TeleporterCarriesThePlayerAndABox()
        {
            var map = FloorMap(300, 380);
            map.Objects.Add(Box(20, 350, 420));
            map.Teleporters.Add(new MapTeleporter { Slot = 0, X = 240, Y = 344, Width = 140, Height = 140, Link = 1 });
            map.Teleporters.Add(new MapTeleporter { Slot = 1, X = 1240, Y = 344, Width = 140, Height = 140, Link = 0 });
            using (var h = Play(map, "teleport.map"))
            {
                Game1 g = h.Game;
                h.StepUntil(() => g.Player1.Ground, 300);
                Press(h, Keys.T, () => g.BeginTeleporting);
                Assert.Equal(1350, g.GameObjects[20].body.Position.X, 0);
                h.StepUntil(() => !g.BeginTeleporting, 600);
                Assert.Equal(1300, g.Player1.body.Position.X, 0);
                Assert.Equal(PlayerOnFloor, g.Player1.body.Position.Y, 0);
                Assert.True(g.Player1.body.Enabled);
            }
        }

        /// <summary>Job 12: an infected soldier in range fires a laser that hurts the player; projecting gravity onto him cures him.</summary>
        [Fact]
        public void SoldierFiresAndProjectionCuresHim()
        {
            var map = FloorMap(300, 380);
            map.Soldiers.Add(new MapSoldier { Slot = 0, X = 440, Y = 434 });
            using (var h = Play(map, "soldier.map"))
            {
                Game1 g = h.Game;
                EnimyPlayerClass soldier = g.GameSolders[0];
                h.StepUntil(() => g.Player1.Helth < 100, 600);
                Assert.Equal(100 - 30 * g.Difficulty, g.Player1.Helth);
                Assert.True(soldier.IsInfected);

                h.Hold(Keys.LeftShift, Keys.D);
                h.StepUntil(() => !soldier.IsInfected, 600);
                h.Release(Keys.LeftShift, Keys.D);
                Assert.False(soldier.IsInfected);
            }
        }
    }
}
