using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using The_Gravity_Effect_2_The_Rise_Of_The;

namespace Tests
{
    /// <summary>
    /// Runs the game as Program does, one frame at a time, with the virtual pad attached, the
    /// storage device in a folder of the test's own, and keys held by the test.
    /// </summary>
    public sealed class GameHarness : IDisposable
    {
        // The platform's list of held keys, which Keyboard.GetState reads; it exists once a game does.
        static List<Keys> keys { get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }
        public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "gravity-tests-" + Environment.ProcessId);

        public readonly Game1 Game;
        readonly Action pump;

        public GameHarness(string gamertag = "Tester")
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            Environment.SetEnvironmentVariable("GAMERTAG", gamertag);
            Environment.SetEnvironmentVariable("VIRTUAL_PAD", "1");
            Game = new Game1();
            keys.Clear();
            // RunOneFrame does not read SDL's events (window, pad added); the platform's own loop step does.
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            pump = (Action)Delegate.CreateDelegate(typeof(Action), platform, "SdlRunLoop");
            Step(1);
        }

        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                pump();
                Game.RunOneFrame();
            }
        }

        /// <summary>Holds the keys for two frames, then lets them go for two.</summary>
        public void Tap(params Keys[] pressed)
        {
            keys.AddRange(pressed);
            Step(2);
            keys.RemoveAll(k => Array.IndexOf(pressed, k) >= 0);
            Step(2);
        }

        public void Hold(Keys key) { keys.Add(key); }
        public void Release(Keys key) { keys.Remove(key); }

        /// <summary>Reads a field the game keeps private, such as a menu's boulders or a message's title.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public void Dispose()
        {
            keys.Clear();
            Game.Dispose();
        }
    }
}
