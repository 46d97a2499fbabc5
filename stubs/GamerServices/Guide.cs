// Stand-in for XNA's Guide (the console's system UI): sign-in signs in one local profile, the
// store buys nothing, the keyboard hands back the default text, the storage selector hands back
// the one storage device. Trial mode answers true unless a test sets SimulateTrialMode = false.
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

        static Guide()
        {
            SimulateTrialMode = true;
        }

        public static bool IsVisible
        {
            get { return visibleUpdates > 0; }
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
            // Confirming the keyboard at once; a null default comes back as empty text.
            return Complete(defaultText ?? "", callback, state);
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
        }

        static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult(value, state);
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
            WaitHandle waitHandle;

            public GuideResult(object value, object state)
            {
                Value = value;
                AsyncState = state;
            }

            public object Value { get; private set; }
            public object AsyncState { get; private set; }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }

            public WaitHandle AsyncWaitHandle
            {
                get
                {
                    if (waitHandle == null)
                        waitHandle = new ManualResetEvent(true);
                    return waitHandle;
                }
            }
        }
    }
}
