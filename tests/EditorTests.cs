using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Stubs;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        /// <summary>Main menu, Create (the test is behind the trial gate): the editor opens on an empty level.</summary>
        internal static void ToEditor(GameHarness h)
        {
            MenuTests.ToMainMenu(h);
            h.Tap(Keys.Down);
            h.Tap(Keys.Enter);
            for (int i = 0; i < 300 && h.Game.LevelSavingLoading.PercentCompleate < 100; i++)
                h.Step(1);
            h.Step(5);
        }

        /// <summary>Moves the editor cursor with the left stick, as a player does, to within a few pixels of the point (screen space).</summary>
        internal static void MoveCursor(GameHarness h, float x, float y)
        {
            for (int i = 0; i < 400; i++)
            {
                Vector2 d = new Vector2(x, y) - h.Game.gameMouse.pos;
                if (Math.Abs(d.X) < 3 && Math.Abs(d.Y) < 3)
                    break;
                float sx = Math.Abs(d.X) < 3 ? 0 : Math.Sign(d.X) * MathHelper.Clamp(Math.Abs(d.X) / 10f, 0.35f, 1f);
                float sy = Math.Abs(d.Y) < 3 ? 0 : Math.Sign(d.Y) * MathHelper.Clamp(Math.Abs(d.Y) / 10f, 0.35f, 1f);
                Pad(() => VirtualGamePad.SetLeftStick(sx, -sy));
                h.Step(1);
            }
            Pad(() => VirtualGamePad.SetLeftStick(0, 0));
        }

        static void Pad(Action a) { GameHarness.OnGameThread(a); }

        /// <summary>Presses a pad button for a frame and lets it go for a frame.</summary>
        internal static void Click(GameHarness h, Buttons b = Buttons.A)
        {
            Pad(() => VirtualGamePad.Press(b));
            h.Step(1);
            Pad(() => VirtualGamePad.Release(b));
            h.Step(1);
        }

        static void FlickRightStick(GameHarness h, float y)
        {
            Pad(() => VirtualGamePad.SetRightStick(0, y));
            h.Step(1);
            Pad(() => VirtualGamePad.SetRightStick(0, 0));
            h.Step(1);
        }

        /// <summary>Picks a tool of the toolbar strip with the cursor and A.</summary>
        internal static void PickTool(GameHarness h, int tool)
        {
            MoveCursor(h, 60 + 105 * tool, 138);
            Click(h);
        }

        /// <summary>Places the tool in hand at a point below the strip; returns the point in the world.</summary>
        internal static Vector2 PlaceAt(GameHarness h, float x, float y)
        {
            MoveCursor(h, x, y);
            Vector2 world = h.Game.gameMouse.RealGamePos;
            Click(h);
            return world;
        }

        /// <summary>
        /// Test data: puts one item of a tool's kind at a point of the screen through the toolbar's
        /// own placing, without walking the cursor there and back (the toolbar itself is job 21's test).
        /// </summary>
        internal static void Put(GameHarness h, int tool, float x, float y)
        {
            GameHarness.OnGameThread(() =>
            {
                Game1 g = h.Game;
                Vector2 real = g.gameMouse.RealGamePos;
                g.ButtonHandler.buttonSelect = tool;
                g.gameMouse.RealGamePos = new Vector2(x, y) + g.Player1Camera.pos;
                typeof(ButtonHandlerClass).GetMethod("Place", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g.ButtonHandler, new object[] { g.gameMouse.RealGamePos });
                g.ButtonHandler.buttonSelect = -1;
                g.gameMouse.RealGamePos = real;
            });
        }

        static void HoldStick(GameHarness h, bool left, float x, float y, int frames)
        {
            Pad(() => { if (left) VirtualGamePad.SetLeftStick(x, y); else VirtualGamePad.SetRightStick(x, y); });
            h.Step(frames);
            Pad(() => { VirtualGamePad.SetLeftStick(0, 0); VirtualGamePad.SetRightStick(0, 0); });
        }

        static int Newest<T>(T[] items) where T : class
        {
            return Array.FindLastIndex(items, o => o != null);
        }

        static int[] Counts(Game1 g)
        {
            return new[]
            {
                g.GameObjects.Count(o => o != null && o.body.IsStatic),
                g.GameObjects.Count(o => o != null && !o.body.IsStatic),
                g.GameRollingStones.Count(o => o != null),
                g.GameSolders.Count(o => o != null),
                g.GameGravityFields.Count(o => o != null),
                g.GameBackDrops.Count(o => o != null),
                g.GameSwitchs.Count(o => o != null),
                g.GameTeleporters.Count(o => o != null),
                (int)g.Player1StartLoc.X,
                (int)g.Player2StartLoc.X,
                g.GameTurrets.Count(o => o != null),
                g.GameRegions.Count(o => o != null),
            };
        }

        /// <summary>Job 21: each of the twelve tools is picked on the strip and places one of its kind where the cursor is; A again and the right stick cycle the image; letting go of B drops the tool; the cursor at the screen's edge scrolls the view.</summary>
        [Fact]
        public void ToolbarPlacesEachKind()
        {
            Guide.SimulateTrialMode = false;
            try
            {
                using (var h = new GameHarness())
                {
                    ToEditor(h);
                    Game1 g = h.Game;
                    Assert.True(g.LevelEditorMode);
                    Assert.Equal(-1, g.ButtonHandler.buttonSelect);

                    PickTool(h, 0);
                    Assert.Equal(0, g.ButtonHandler.buttonSelect);
                    Click(h);
                    Assert.Equal(1, g.ButtonHandler.Buttons[0].cursel);
                    FlickRightStick(h, 1f);
                    Assert.Equal(2, g.ButtonHandler.Buttons[0].cursel);
                    FlickRightStick(h, -1f);
                    Assert.Equal(1, g.ButtonHandler.Buttons[0].cursel);
                    Assert.Equal(1, g.ButtonHandler.Buttons[1].cursel);

                    for (int tool = 0; tool < 12; tool++)
                    {
                        if (tool > 0)
                            PickTool(h, tool);
                        Assert.Equal(tool, g.ButtonHandler.buttonSelect);
                        int[] before = Counts(g);
                        Vector2 at = PlaceAt(h, 60 + 105 * tool, 160);
                        int[] after = Counts(g);
                        for (int kind = 0; kind < 12; kind++)
                            if (kind != 8 && kind != 9)
                                Assert.True(after[kind] == before[kind] + (kind == tool ? 1 : 0), "tool " + tool + " changed kind " + kind);
                        if (tool == 0)
                        {
                            GameObjectsClass placed = g.GameObjects.Where(o => o != null).OrderBy(o => Vector2.Distance(at, o.body.Position)).First();
                            Assert.InRange(Vector2.Distance(at, placed.body.Position), 0, 1);
                            Assert.Equal(1, placed.imgid);
                        }
                        Vector2 corner = at - new Vector2(g.Player1StartLocTexture.Width / 2, g.Player1StartLocTexture.Height / 2);
                        Assert.Equal(tool == 8, g.Player1StartLoc == corner);
                        Assert.Equal(tool == 9, g.Player2StartLoc == corner);
                    }

                    Click(h, Buttons.B);
                    Assert.Equal(-1, g.ButtonHandler.buttonSelect);
                    int[] dropped = Counts(g);
                    Click(h);
                    Assert.Equal(dropped, Counts(g));

                    // The right stick held up steps the wheel once, then scrolls on up, never a step back down.
                    bool down = false;
                    Pad(() => VirtualGamePad.SetRightStick(0, 1f));
                    for (int i = 0; i < 45; i++)
                    {
                        h.Step(1);
                        down |= g.gameMouse.SWheelDown;
                    }
                    Pad(() => VirtualGamePad.SetRightStick(0, 0));
                    Assert.False(down);

                    // Pushed into the right edge, the cursor stays on screen and the view scrolls.
                    float cameraX = g.Player1Camera.pos.X;
                    HoldStick(h, true, 1f, 0f, 12);
                    Assert.InRange(g.gameMouse.pos.X, 1200, 1280);
                    Assert.True(g.Player1Camera.pos.X > cameraX + 40);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        /// <summary>Job 22: A picks the item under the cursor, holding A drags it, the right stick edits it, Y then A deletes it, and B on a teleporter links the selected one to it.</summary>
        [Fact]
        public void SelectDragEditDeleteAndLink()
        {
            Guide.SimulateTrialMode = false;
            try
            {
                using (var h = new GameHarness())
                {
                    ToEditor(h);
                    Game1 g = h.Game;
                    Put(h, 0, 640, 360);
                    int obj = Newest(g.GameObjects);
                    Put(h, 7, 540, 360);
                    Put(h, 7, 740, 360);
                    int t1 = Newest(g.GameTeleporters), t0 = t1 - 1;
                    Vector2 start = g.GameObjects[obj].body.Position;

                    Click(h);
                    Assert.True(g.GameObjects[obj].Selected);
                    Assert.False(g.GameTeleporters[t0].Selected || g.GameTeleporters[t1].Selected);

                    Pad(() => VirtualGamePad.Press(Buttons.A));
                    h.Step(1);
                    Vector2 cursor = g.gameMouse.pos;
                    HoldStick(h, true, 1f, -1f, 5);
                    Pad(() => VirtualGamePad.Release(Buttons.A));
                    h.Step(1);
                    Vector2 dragged = g.gameMouse.pos - cursor;
                    Assert.True(dragged.X > 40 && dragged.Y > 40);
                    Assert.InRange(Vector2.Distance(dragged, g.GameObjects[obj].body.Position - start), 0, 1);
                    Assert.True(g.GameObjects[obj].Selected);

                    float restitution = g.GameObjects[obj].Col.RestitutionCoefficient;
                    HoldStick(h, false, 1f, 0f, 10);
                    Assert.InRange(g.GameObjects[obj].body.Rotation, 0.4f, 1f);
                    HoldStick(h, false, 0f, 1f, 10);
                    Assert.InRange(g.GameObjects[obj].Col.RestitutionCoefficient - restitution, 0.08f, 0.2f);

                    Click(h, Buttons.Y);
                    Assert.NotNull(g.GameObjects[obj]);
                    Click(h);
                    Assert.Null(g.GameObjects[obj]);
                    Assert.NotNull(g.GameTeleporters[t0]);

                    MoveCursor(h, 540, 360);
                    Click(h);
                    Assert.True(g.GameTeleporters[t0].Selected);
                    MoveCursor(h, 740, 360);
                    Click(h, Buttons.B);
                    Assert.Equal(t1, g.GameTeleporters[t0].LinkToTeliporter);
                    Assert.NotEqual(t1, g.GameTeleporters[t1].LinkToTeliporter);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        /// <summary>Job 22 rules: X switches a selected field off; LB keeps earlier picks; B on a field links the selected switch to it; B cancels an armed delete; a click on the bare strip clears every pick.</summary>
        [Fact]
        public void SelectionLinkAndDeleteRules()
        {
            Guide.SimulateTrialMode = false;
            try
            {
                using (var h = new GameHarness())
                {
                    ToEditor(h);
                    Game1 g = h.Game;
                    Put(h, 4, 640, 360);
                    Put(h, 6, 640, 560);
                    int field = Newest(g.GameGravityFields), sw = Newest(g.GameSwitchs);
                    GravityFieldClass f = g.GameGravityFields[field];
                    SwitchesClass s = g.GameSwitchs[sw];

                    Click(h);
                    Assert.True(f.Selected);
                    bool on = f.on;
                    Click(h, Buttons.X);
                    Assert.Equal(!on, f.on);

                    MoveCursor(h, 640, 560);
                    Pad(() => VirtualGamePad.Press(Buttons.LeftShoulder));
                    Click(h);
                    Pad(() => VirtualGamePad.Release(Buttons.LeftShoulder));
                    Assert.True(s.Selected && f.Selected);

                    MoveCursor(h, 640, 360);
                    Click(h, Buttons.B);
                    Assert.Equal(field, s.gravityfieldid);

                    Click(h, Buttons.Y);
                    Click(h, Buttons.B);
                    Click(h);
                    Assert.Same(f, g.GameGravityFields[field]);
                    Assert.Same(s, g.GameSwitchs[sw]);

                    // Between the tool boxes' bottom (145) and the strip's (150).
                    MoveCursor(h, 640, 147);
                    Click(h);
                    Assert.Equal(-1, g.ButtonHandler.buttonSelect);
                    Assert.False(s.Selected || f.Selected);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        /// <summary>Job 23: Back test-plays the level from the start location; the pause menu's Exit Game, confirmed, returns to the editor with the level as it was;
        /// a teleporter linked -4 (key 4), taken with a box in it, ends the test-play too.</summary>
        [Fact]
        public void TestPlayAndReturnToTheEditor()
        {
            Guide.SimulateTrialMode = false;
            try
            {
                // A profile of its own, since the -4 teleporter saves its progress.
                using (var h = new GameHarness("Builder"))
                {
                    ToEditor(h);
                    Game1 g = h.Game;
                    Put(h, 1, 640, 250);
                    int box = Newest(g.GameObjects);
                    Click(h, Buttons.Back);
                    Assert.True(g.GameMode);
                    h.Step(40);
                    Vector2 fallen = g.GameObjects[box].body.Position;
                    Vector2 placed = GameHarness.Field<Vector2[]>(g, "GameObjectPos")[box];
                    Assert.InRange(Vector2.Distance(placed, new Vector2(640, 250)), 0, 10);
                    Assert.True(fallen.Y > placed.Y + 30, "the box did not fall in play: " + placed + " " + fallen);

                    h.Tap(Keys.Escape);
                    h.Tap(Keys.Up);
                    h.Tap(Keys.Enter);
                    Assert.True(g.MessageBoxHander.Is_Showing_Msg);
                    h.Tap(Keys.Enter);
                    Assert.False(g.GameMode);
                    Assert.True(g.LevelEditorMode);
                    // Back at its start (the editor's own physics then lets it fall again).
                    Assert.InRange(Vector2.Distance(placed, g.GameObjects[box].body.Position), 0, 10);

                    Put(h, 7, 900, 400);
                    int tele = Newest(g.GameTeleporters);
                    Put(h, 0, 900, 486);
                    Put(h, 1, 900, 440);
                    int inside = Newest(g.GameObjects);
                    MoveCursor(h, 900, 400);
                    Click(h);
                    Assert.True(g.GameTeleporters[tele].Selected);
                    h.Tap(Keys.D4);
                    Assert.Equal(-4, g.GameTeleporters[tele].LinkToTeliporter);
                    Click(h, Buttons.Back);
                    Assert.True(g.GameMode);
                    h.Step(20);
                    Assert.True(g.GameTeleporters[tele].Rect.Contains((int)g.GameObjects[inside].body.Position.X, (int)g.GameObjects[inside].body.Position.Y));
                    LevelTests.UseTeleporter(h, tele);
                    Assert.True(h.StepUntil(() => !g.GameMode, 30));
                    Assert.True(g.LevelEditorMode);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        /// <summary>Job 25: Escape opens the editor menu; Tutorial shows help pages 0 to 4 (paging stops at the ends); Main Menu leaves the editor.</summary>
        [Fact]
        public void EditorMenuHelpPagesAndMainMenu()
        {
            Guide.SimulateTrialMode = false;
            try
            {
                using (var h = new GameHarness())
                {
                    ToEditor(h);
                    Game1 g = h.Game;
                    h.Tap(Keys.Escape);
                    Assert.True(GameHarness.Field<bool>(g, "InGameMenu"));
                    for (int i = 0; i < 4; i++)
                        h.Tap(Keys.Down);
                    Assert.Equal(4, GameHarness.Field<int>(g, "InGameMenuOpt"));
                    h.Tap(Keys.Enter);
                    Assert.True(GameHarness.Field<bool>(g, "Showing_Level_Editor_Help"));
                    for (int page = 1; page <= 5; page++)
                    {
                        h.Tap(Keys.Right);
                        Assert.Equal(Math.Min(page, 4), GameHarness.Field<byte>(g, "Current_Level_Editor_Help"));
                    }
                    h.Tap(Keys.Left);
                    Assert.Equal(3, GameHarness.Field<byte>(g, "Current_Level_Editor_Help"));
                    Assert.NotNull(g.TexturePack.LevelEditorTutorials[4]);
                    h.Tap(Keys.Enter);
                    Assert.False(GameHarness.Field<bool>(g, "Showing_Level_Editor_Help"));
                    Assert.True(GameHarness.Field<bool>(g, "InGameMenu"));

                    h.Tap(Keys.Down);
                    h.Tap(Keys.Enter);
                    Assert.False(g.LevelEditorMode);
                    Assert.Equal("mainmenu", g.Menus.CurrentMenu);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
