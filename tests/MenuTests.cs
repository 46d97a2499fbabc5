using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        static string[] BolderTexts(GameHarness h)
        {
            var b = GameHarness.Field<BolderClassHandler>(h.Game.Menus, "Bolders").Bolders;
            return new[] { b[0].Text, b[1].Text, b[2].Text, b[3].Text };
        }

        internal static string MessageTitle(GameHarness h)
        {
            return GameHarness.Field<string>(h.Game.MessageBoxHander, "Title");
        }

        /// <summary>Skips the intro and presses Enter on the title, as a player does.</summary>
        internal static void ToMainMenu(GameHarness h)
        {
            h.Step(5);
            h.Tap(Keys.Enter);
            h.Step(70);
            h.Tap(Keys.Enter);
            h.Step(30);
            Assert.Equal("mainmenu", h.Game.Menus.CurrentMenu);
        }

        /// <summary>Jobs 1 and 2: the intro ends on Enter, the title waits, Enter signs in and opens the main menu.</summary>
        [Fact]
        public void IntroTitleAndPressStartReachTheMainMenu()
        {
            using (var h = new GameHarness("Tester"))
            {
                h.Step(5);
                Assert.True(h.Game.Menus.IntroMode);
                Assert.Equal(MediaState.Playing, h.Game.videoPlayer.State);
                h.Tap(Keys.Enter);
                Assert.False(h.Game.Menus.IntroMode);
                Assert.Equal("splashscreen", h.Game.Menus.CurrentMenu);

                h.Step(70);
                h.Tap(Keys.Enter);
                h.Step(30);
                Assert.Equal("mainmenu", h.Game.Menus.CurrentMenu);
                Assert.Equal("Tester", Gamer.SignedInGamers[PlayerIndex.One].Gamertag);
                Assert.Equal(2, h.Game.DeviceHander.GotDevice);
                Assert.Equal(new[] { "Play", "Purchase", "Options", "Exit" }, BolderTexts(h));
            }
        }
    
        /// <summary>Jobs 4 to 6: Play, Load Game, a slot, a difficulty, the Play hub; Backspace goes back; New Game in
        /// a slot. Loading an empty slot or a new game locks the speed runs a slot played before had opened.</summary>
        [Fact]
        public void PlayLeadsThroughSlotAndDifficultyToTheHub()
        {
            using (var h = new GameHarness())
            {
                ToMainMenu(h);
                GameHarness.OnGameThread(() => h.Game.SpeedRunsLevelsUnloced[2] = true);
                h.Tap(Keys.Down);
                h.Tap(Keys.Up);
                Assert.Equal(0, h.Game.Menus.optSelected);
                h.Tap(Keys.Enter);
                h.Tap(Keys.Down);
                h.Tap(Keys.Enter);
                h.Tap(Keys.Down);
                h.Tap(Keys.Enter);
                Assert.Equal("dif", h.Game.Menus.CurrentMenu);
                Assert.Equal(1, h.Game.CurrentSaveingNumber);
                Assert.False(h.Game.SpeedRunsLevelsUnloced[2]);
                h.Tap(Keys.Down);
                h.Tap(Keys.Down);
                h.Tap(Keys.Enter);
                Assert.Equal("singleplayer", h.Game.Menus.CurrentMenu);
                Assert.Equal(3, h.Game.Difficulty);
                // The rocks take their new texts once they have left the screen.
                h.StepUntil(() => BolderTexts(h)[0] == "Campaign", 100);
                Assert.Equal(new[] { "Campaign", "Speed Runs", "Games", "Puzzle" }, BolderTexts(h));
                h.Tap(Keys.Back);
                Assert.Equal("mainmenu", h.Game.Menus.CurrentMenu);

                GameHarness.OnGameThread(() => h.Game.SpeedRunsLevelsUnloced[2] = true);
                h.Tap(Keys.Enter);
                h.Tap(Keys.Up);
                Assert.Equal(1, h.Game.Menus.SelectingNewGame);
                h.Tap(Keys.Enter);
                h.Tap(Keys.Enter);
                Assert.Equal("dif", h.Game.Menus.CurrentMenu);
                Assert.False(h.Game.SpeedRunsLevelsUnloced[2]);
            }
        }
    }
}
