// Stand-in for XNA's Guide (the console's system UI): sign-in signs in one local profile, the
// store buys nothing, the keyboard prints its prompt and waits for a line on standard input
// ("text <answer>" or "cancel"), the storage selector hands back the one storage device. Trial
// mode answers true unless a test sets SimulateTrialMode = false.
using System;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        // Updates of GamerServicesComponent left before the sign-in pane closes. It stays open
        // for one whole frame so callers see the sign-in while the Guide is visible, as on XNA.
        static int visibleUpdates;
        // The open keyboard prompt and its callback, until Tick hands on its answer.
        static GuideResult keyboard;
        static AsyncCallback keyboardCallback;

        static Guide()
        {
            SimulateTrialMode = true;
        }

        public static bool IsVisible
        {
            get { return visibleUpdates > 0 || keyboard != null; }
        }

        /// <summary>
        /// True (unpaid) unless a test's own call sets SimulateTrialMode to false.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool SimulateTrialMode { get; set; }

        /// <summary>
        /// Signs in the local profile on PlayerIndex.One. Its gamertag is GAMERTAG or else the
        /// login name, kept to printable ASCII without path characters or ';' (the high score
        /// table's field separator).
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (Gamer.SignedInGamers[PlayerIndex.One] == null)
                Gamer.SignedInGamers.SignIn(new SignedInGamer(LocalGamertag(), PlayerIndex.One));
            visibleUpdates = 2;
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine(title + ": " + description + " [" + defaultText + "] (text <answer> or cancel)");
            keyboardCallback = callback;
            return keyboard = new GuideResult(null, state, false);
        }

        /// <summary>
        /// Answers the open keyboard prompt: "text <answer>" (the rest of the line, which may be
        /// empty) or "cancel" (null). Its callback runs at the next update. False for other lines.
        /// </summary>
        public static bool KeyboardCommand(string line)
        {
            bool cancel = line.Trim() == "cancel";
            if (!cancel && !(line + " ").StartsWith("text "))
                return false;
            GuideResult result = keyboard;
            if (result == null || result.IsCompleted)
                throw new InvalidOperationException("No keyboard prompt is open.");
            result.Complete(cancel ? null : line.Substring(Math.Min(5, line.Length)));
            return true;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return (string)((GuideResult)result).Value;
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((GuideResult)result).Value;
        }

        internal static void Tick()
        {
            if (visibleUpdates > 0)
                visibleUpdates--;
            GuideResult answered = keyboard;
            if (answered != null && answered.IsCompleted)
            {
                keyboard = null;
                if (keyboardCallback != null)
                    keyboardCallback(answered);
            }
        }

        static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult(value, state, true);
            if (callback != null)
                callback(result);
            return result;
        }

        static string LocalGamertag()
        {
            string name = Environment.GetEnvironmentVariable("GAMERTAG");
            if (string.IsNullOrEmpty(name))
                name = Environment.UserName;
            StringBuilder tag = new StringBuilder();
            foreach (char c in name ?? "")
            {
                if (c >= 32 && c <= 126 && "/\\:*?\"<>|;".IndexOf(c) < 0 && tag.Length < 15)
                    tag.Append(c);
            }
            string result = tag.ToString().Trim();
            return result.Length > 0 ? result : "Player";
        }

        class GuideResult : IAsyncResult
        {
            ManualResetEvent waitHandle;
            volatile bool completed;

            public GuideResult(object value, object state, bool completed)
            {
                Value = value;
                AsyncState = state;
                this.completed = CompletedSynchronously = completed;
            }

            public object Value { get; private set; }
            public object AsyncState { get; private set; }
            public bool CompletedSynchronously { get; private set; }
            public bool IsCompleted { get { return completed; } }

            /// <summary>Sets the value before the flag that another thread reads.</summary>
            public void Complete(object value)
            {
                Value = value;
                completed = true;
                if (waitHandle != null)
                    waitHandle.Set();
            }

            public WaitHandle AsyncWaitHandle
            {
                get
                {
                    if (waitHandle == null)
                        waitHandle = new ManualResetEvent(completed);
                    return waitHandle;
                }
            }
        }
    }
}
