using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using ProjectMercury;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    public class ParticleTests
    {
        // A floor; the player starts inside teleporter 0, linked to teleporter 1, which stands on an
        // unreached checkpoint; a square and a round gravity field, both on, above the floor.
        const string Map =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<Map Player1X=\"150\" Player1Y=\"330\" HavePlayer1=\"true\">\n" +
            "  <Objects>\n" +
            "    <Object Slot=\"0\" X=\"128\" Y=\"400\" Static=\"true\" Image=\"0\" />\n" +
            "    <Object Slot=\"1\" X=\"384\" Y=\"400\" Static=\"true\" Image=\"0\" />\n" +
            "    <Object Slot=\"2\" X=\"640\" Y=\"400\" Static=\"true\" Image=\"0\" />\n" +
            "    <Object Slot=\"3\" X=\"896\" Y=\"400\" Static=\"true\" Image=\"0\" />\n" +
            "  </Objects>\n" +
            "  <GravityFields>\n" +
            "    <Field Slot=\"0\" X=\"300\" Y=\"50\" Width=\"200\" Height=\"150\" GravityX=\"0\" GravityY=\"-9.81\" On=\"true\" />\n" +
            "    <Field Slot=\"1\" X=\"600\" Y=\"50\" Width=\"150\" Height=\"150\" GravityX=\"0\" GravityY=\"-9.81\" On=\"true\" RectField=\"false\" />\n" +
            "  </GravityFields>\n" +
            "  <Teleporters>\n" +
            "    <Teleporter Slot=\"0\" X=\"100\" Y=\"250\" Width=\"100\" Height=\"140\" Link=\"1\" />\n" +
            "    <Teleporter Slot=\"1\" X=\"800\" Y=\"250\" Width=\"100\" Height=\"140\" Link=\"0\" />\n" +
            "  </Teleporters>\n" +
            "  <Regions>\n" +
            "    <Region Slot=\"0\" X=\"800\" Y=\"289\" Width=\"100\" Height=\"100\" Type=\"0\" Id=\"0\" />\n" +
            "  </Regions>\n" +
            "</Map>\n";

        /// <summary>From the main menu, loads the test map from the storage device's Levels container and waits until it is in play.</summary>
        static void IntoLevel(GameHarness h)
        {
            MenuTests.ToMainMenu(h);
            string levels = Path.Combine(GameHarness.DataHome, "TheGravityEffect2", "Levels");
            Directory.CreateDirectory(levels);
            File.WriteAllText(Path.Combine(levels, "particles.map"), Map);
            GameHarness.OnGameThread(() => h.Game.LevelSavingLoading.Load("particles.map", true, false));
            for (int i = 0; i < 600 && (h.Game.LevelSavingLoading.PercentCompleate < 100 || !h.Game.GameMode); i++)
                h.Step(1);
            Assert.True(h.Game.GameMode, "menu " + h.Game.Menus.CurrentMenu + " loaded " + h.Game.LevelSavingLoading.PercentCompleate + " msg " + MenuTests.MessageTitle(h));
            h.Step(40);
        }

        /// <summary>Steps frames until the emitter has no live particles; false if some remain after the frames.</summary>
        static bool DiesOut(GameHarness h, Emitter emitter, int frames)
        {
            for (int i = 0; i < frames && emitter.ActiveParticlesCount > 0; i++)
                h.Step(1);
            return emitter.ActiveParticlesCount == 0;
        }

        /// <summary>
        /// Job 11: holding LeftShift shows the projection area's particles, which die out once it is let go;
        /// the gravity fields always give off particles, five times as many while F senses gravitons.
        /// </summary>
        [Fact]
        public void ProjectionAndSensingReleaseParticlesThatDie()
        {
            using (var h = new GameHarness())
            {
                IntoLevel(h);
                Emitter force = GameHarness.Field<Emitter>(h.Game, "ForceEmitter");
                Assert.Equal(0, force.ActiveParticlesCount);
                h.Hold(Keys.LeftShift);
                h.Step(20);
                Assert.True(force.ActiveParticlesCount > 4, force.ActiveParticlesCount + " projection particles");
                h.Release(Keys.LeftShift);
                Assert.True(DiesOut(h, force, 120), "projection particles outlived their term");

                Emitter field = BuildEmiters.GravityFieldEmiters[0];
                Assert.True(BuildEmiters.CircleGravityFieldEmitters[0].ActiveParticlesCount > 0);
                int calm = field.ActiveParticlesCount;
                Assert.True(calm > 0 && calm <= 1.5 * 60 + 20, calm + " field particles at rest");
                h.Hold(Keys.F);
                h.Step(40);
                Assert.Equal(5, field.ReleaseQuantity);
                Assert.True(field.ActiveParticlesCount > 2 * calm, field.ActiveParticlesCount + " field particles while sensing");
                h.Release(Keys.F);
                h.Step(150);
                Assert.Equal(1, field.ReleaseQuantity);
                Assert.True(field.ActiveParticlesCount <= 1.5 * 60 + 20, field.ActiveParticlesCount + " field particles after sensing");
            }
        }

        /// <summary>
        /// Jobs 12 and 14: an unreached checkpoint gives off particles; T in a linked teleporter showers the
        /// player while it moves him; both die out once he lands on the checkpoint and it is reached.
        /// The level plays the game music (issue 8).
        /// </summary>
        [Fact]
        public void TeleporterAndCheckpointParticlesDieOutOnceUsed()
        {
            using (var h = new GameHarness())
            {
                IntoLevel(h);
                ContentTests.AssertMusicPlays(h, 2, 3);
                Emitter checkpoint = h.Game.CheckPointEmitter;
                Emitter teleporter = h.Game.TeleporterEmitter;
                Assert.True(checkpoint.ActiveParticlesCount > 3, checkpoint.ActiveParticlesCount + " checkpoint particles");
                Assert.Equal(0, teleporter.ActiveParticlesCount);

                h.Tap(Keys.T);
                Assert.True(h.Game.BeginTeleporting);
                h.Step(10);
                Assert.True(teleporter.ActiveParticlesCount > 6, teleporter.ActiveParticlesCount + " teleport particles");
                for (int i = 0; i < 400 && h.Game.BeginTeleporting; i++)
                    h.Step(1);
                Assert.False(h.Game.BeginTeleporting);
                h.Step(2);
                Assert.True(h.Game.GameRegions[0].Activated);
                Assert.True(DiesOut(h, teleporter, 120), "teleport particles outlived their term");
                Assert.True(DiesOut(h, checkpoint, 120), "checkpoint particles outlived their term");
            }
        }

        static Particle[] Particles(Emitter emitter)
        {
            Particle[] live = null;
            GameHarness.OnGameThread(() =>
            {
                var all = (Particle[])typeof(Emitter).GetField("particles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(emitter);
                live = new Particle[emitter.ActiveParticlesCount];
                Array.Copy(all, live, live.Length);
            });
            return live;
        }

        /// <summary>
        /// Job 21: in the editor a selected turret shows its range as a ring of particles that drift off the
        /// ring and die, so their number stays near what half a second of release makes, and none once it is let go.
        /// The editor plays its music (issue 8).
        /// </summary>
        [Fact]
        public void SelectedTurretShowsARingOfDriftingParticles()
        {
            Guide.SimulateTrialMode = false;
            try
            {
                using (var h = new GameHarness())
                {
                    MenuTests.ToMainMenu(h);
                    h.Tap(Keys.Down);
                    h.Tap(Keys.Enter);
                    Assert.True(h.Game.LevelEditorMode);
                    string levels = Path.Combine(GameHarness.DataHome, "TheGravityEffect2", "Levels");
                    Directory.CreateDirectory(levels);
                    File.WriteAllText(Path.Combine(levels, "ring.map"), Map.Replace("  <Regions>", "  <Turrets>\n    <Turret Slot=\"0\" X=\"500\" Y=\"300\" TargetArea=\"150\" />\n  </Turrets>\n  <Regions>"));
                    GameHarness.OnGameThread(() => h.Game.LevelSavingLoading.Load("ring.map", true, false));
                    for (int i = 0; i < 600 && (h.Game.LevelSavingLoading.PercentCompleate < 100 || h.Game.GameTurrets[0] == null); i++)
                        h.Step(1);
                    Assert.False(h.Game.GameMode);
                    ContentTests.AssertMusicPlays(h, 0, 1, 2, 3, 4, 5, 6);

                    Emitter ring = GameHarness.Field<Emitter>(h.Game, "TurretParticalRing");
                    Assert.Equal(0, ring.ActiveParticlesCount);
                    h.Game.GameTurrets[0].Selected = true;
                    h.Step(60);
                    Assert.True(ring.ActiveParticlesCount > 8 && ring.ActiveParticlesCount <= 8 * 40, ring.ActiveParticlesCount + " ring particles");
                    // A particle is known again by its random rotation; over ten frames the ones still alive drift.
                    var before = Particles(ring);
                    h.Step(10);
                    float drift = 0f;
                    foreach (Particle p in Particles(ring))
                        foreach (Particle q in before)
                            if (p.Rotation == q.Rotation)
                                drift = Math.Max(drift, Vector2.Distance(p.Position, q.Position));
                    Assert.True(drift > 0.5f, "the ring's particles did not move");
                    h.Game.GameTurrets[0].Selected = false;
                    Assert.True(DiesOut(h, ring, 120), "ring particles outlived their term");
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
