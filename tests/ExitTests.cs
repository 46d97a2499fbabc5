/*
 * Checks the main menu's Exit choice in two ways. The first runs the built game as a child
 * process, sends it button presses as text lines on standard input, and expects the quit path of
 * the trial buy-or-quit choice to end the process with exit code 0. The second drives the game
 * in-process through GameHarness: in trial mode the buy path shows a message box, and with
 * Guide.SimulateTrialMode off Exit asks for confirmation instead. The trial flag is set back to
 * true in a finally block so a failing assertion cannot leave it off for later tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    public class ExitTests
    {
        /// <summary>Job 8 in trial: Exit raises buy-or-quit; its buy path says why; B quits the process with code 0.</summary>
        [Fact]
        public void TrialExitQuitsTheProcessWithCodeZero()
        {
            // Standard input carries the pad commands, and both output streams are redirected so
            // they can be drained.
            var start = new ProcessStartInfo("dotnet", "Game.dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["VIRTUAL_PAD"] = "1";
            start.Environment["GAMERTAG"] = "Quitter";
            // Points the child's data folder at the harness's own data home.
            start.Environment["XDG_DATA_HOME"] = GameHarness.DataHome;
            using (var game = Process.Start(start))
            {
                // Output is read and thrown away so a full pipe cannot stall the child.
                game.OutputDataReceived += (s, e) => { };
                var errors = new System.Text.StringBuilder();
                // The handler runs on another thread, hence the lock. The collected text becomes
                // the assertion message if the exit code is not 0.
                game.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
                game.BeginOutputReadLine();
                game.BeginErrorReadLine();
                // Waits, holds the button for 0.7 s, then releases it. press("Start", 6000), for
                // example, sends "press Start" after 6 s and "release Start" 0.7 s later.
                Action<string, int> press = (button, wait) =>
                {
                    Thread.Sleep(wait);
                    game.StandardInput.WriteLine("press " + button);
                    game.StandardInput.Flush();
                    Thread.Sleep(700);
                    game.StandardInput.WriteLine("release " + button);
                    game.StandardInput.Flush();
                };
                press("A", 5000);      // ends the intro (a slow start lets the 4 s intro end by itself)
                press("Start", 6000);  // title: sign in, main menu
                press("DPadUp", 3000); // wraps from Play to Exit
                press("A", 1000);      // trial: buy or quit
                Thread.Sleep(1000);
                game.StandardInput.WriteLine("press B"); // quit
                game.StandardInput.Flush();
                // Kill on timeout so a hung game does not outlive the test. The second wait makes
                // ExitCode readable in either case.
                bool exited = game.WaitForExit(30000);
                if (!exited)
                    game.Kill();
                game.WaitForExit();
                Assert.True(exited, "the game did not exit");
                lock (errors) Assert.True(game.ExitCode == 0, errors.ToString());
            }
        }

        /// <summary>Job 8: the buy path of the buy-or-quit screen tells why nothing can be bought; the full game asks to confirm.</summary>
        [Fact]
        public void ExitAsksFirst()
        {
            using (var h = new GameHarness())
            {
                MenuTests.ToMainMenu(h);
                h.Tap(Keys.Up);
                h.Tap(Keys.Enter);
                // Up wraps from the first entry to Exit. In trial, Enter opens the buy-or-quit
                // choice.
                Assert.True(GameHarness.Field<bool>(h.Game.Menus, "WaitOnPlayerBuyOrNot"));
                // Enter takes the buy path, which closes the choice and shows the message box.
                h.Tap(Keys.Enter);
                Assert.False(GameHarness.Field<bool>(h.Game.Menus, "WaitOnPlayerBuyOrNot"));
                Assert.True(h.Game.MessageBoxHander.Is_Showing_Msg);
                Assert.Equal("in to xbox live to buy this game.", GameHarness.Field<string>(h.Game.MessageBoxHander, "Description1"));
                // Three frames after Enter, the box must be gone.
                h.Tap(Keys.Enter);
                h.Step(3);
                Assert.False(h.Game.MessageBoxHander.Is_Showing_Msg);

                // From here on the full game runs, so the same Enter on Exit opens a confirmation
                // that Back cancels.
                Guide.SimulateTrialMode = false;
                try
                {
                    h.Tap(Keys.Enter);
                    Assert.True(GameHarness.Field<bool>(h.Game.Menus, "ExitConfirmation"));
                    h.Tap(Keys.Back);
                    Assert.False(GameHarness.Field<bool>(h.Game.Menus, "ExitConfirmation"));
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
            }
        }
    }
}
