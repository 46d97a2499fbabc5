using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using The_Gravity_Effect_2_The_Rise_Of_The;

namespace Tests
{
    /// <summary>
    /// Runs the game as Program does, one frame at a time, with the virtual pad attached, the
    /// storage device in a folder of the test's own, and keys held by the test. Every game runs on
    /// one thread, since MonoGame ties graphics to the thread of the first game.
    /// </summary>
    public sealed class GameHarness : IDisposable
    {
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "gravity-tests-" + Environment.ProcessId);
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static readonly Thread gameThread = StartGameThread();

        // The platform's list of held keys, which Keyboard.GetState reads; it exists once a game does.
        static List<Keys> keys { get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }

        public Game1 Game;
        Action pump;

        static Thread StartGameThread()
        {
            var thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        /// <summary>Runs the action on the game thread and waits for it.</summary>
        public static void OnGameThread(Action action)
        {
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                error.Throw();
        }

        public GameHarness(string gamertag = "Tester")
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            Environment.SetEnvironmentVariable("GAMERTAG", gamertag);
            Environment.SetEnvironmentVariable("VIRTUAL_PAD", "1");
            OnGameThread(() =>
            {
                Game = new Game1();
                keys.Clear();
                // RunOneFrame does not read SDL's events (window, pad added); the platform's own loop step does.
                object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
                pump = (Action)Delegate.CreateDelegate(typeof(Action), platform, "SdlRunLoop");
            });
            Step(1);
        }

        /// <summary>
        /// Runs frames. Each waits (up to half a second) for the physics thread's pass, since an
        /// Update that finds the pass still running skips its whole input block (Game1.Update.cs,
        /// _Can_Load), and a busy machine would lose input. The wait is then dropped from the
        /// game's clock, so that a frame runs one update, not the catch-up updates of a busy machine.
        /// </summary>
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                DateTime until = DateTime.UtcNow.AddMilliseconds(500);
                while (Game._Can_Load && !Game._Thread_Phyiscs_Prossesing_Load && DateTime.UtcNow < until)
                    Thread.Sleep(1);
                OnGameThread(() =>
                {
                    pump();
                    Game.ResetElapsedTime();
                    Game.RunOneFrame();
                });
            }
        }

        /// <summary>Steps until done, at most the given frames (a busy machine runs fewer updates than frames).</summary>
        public bool StepUntil(Func<bool> done, int frames)
        {
            for (int i = 0; i < frames && !done(); i++)
                Step(1);
            return done();
        }

        /// <summary>Holds the keys for two frames, then lets them go for two.</summary>
        public void Tap(params Keys[] pressed)
        {
            Hold(pressed);
            Step(2);
            Release(pressed);
            Step(2);
        }

        /// <summary>Answers the on-screen keyboard once it opens, as a line on standard input does; steps until the game has taken the answer.</summary>
        public void Type(string line)
        {
            Assert.True(StepUntil(() => Guide.IsVisible, 100), "no keyboard prompt");
            Guide.KeyboardCommand(line);
            Assert.True(StepUntil(() => !Guide.IsVisible, 100), "the keyboard stayed open");
            Step(1);
        }

        public void Hold(params Keys[] pressed) { OnGameThread(() => keys.AddRange(pressed)); }
        public void Release(params Keys[] pressed) { OnGameThread(() => keys.RemoveAll(k => Array.IndexOf(pressed, k) >= 0)); }

        /// <summary>Reads a field the game keeps private, such as a menu's boulders or a message's title.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Lets go of the keys and the pad. The game is left undisposed: disposing shuts OpenAL down
        /// for the whole process, and the next game's sounds would not load.
        /// </summary>
        public void Dispose()
        {
            OnGameThread(() =>
            {
                keys.Clear();
                Stubs.VirtualGamePad.Reset();
            });
        }
    }
}
