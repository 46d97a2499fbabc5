// The game's high score table. Scores are kept on this machine only: swapping them with other
// consoles needed the game's own score server, which is not rebuilt here.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using The_Gravity_Effect_2_The_Rise_Of_The;

namespace Highscores
{
    /// <summary>
    /// Holds every score, best first, at most MaxScoresPerTag for each tag (the Message, e.g. the
    /// speed-run level). Once the game sets userWantsToLoad_ (it holds a storage device), the
    /// scores are read from the file "&lt;game name&gt;.scores" in the storage container
    /// "Highscores", one Highscore.Encode line each, and written back there whenever they change.
    /// </summary>
    public class HighscoreComponent : GameComponent
    {
        public const int MaxScoresPerTag = 50;

        /// <summary>
        /// Where the table is kept, named in trace messages.
        /// </summary>
        public static string HostType
        {
            get { return "Local"; }
        }

        /// <summary>
        /// Set by the game once a storage device is held: the scores are then read from it, and
        /// saved to it from then on. Cleared while a profile is being chosen.
        /// </summary>
        public bool userWantsToLoad_;

        List<Highscore> scores = new List<Highscore>();
        StorageDevice device;
        string filename;
        Game1 parent;
        bool loaded;

        /// <param name="storagedevice">The device to keep the scores on; with null, the game's
        /// chosen device (DeviceHander.MainDevice) is used.</param>
        /// <param name="gamename">Names the score file.</param>
        public HighscoreComponent(Game game, StorageDevice storagedevice, string gamename, Game1 theparent)
            : base(game)
        {
            device = storagedevice;
            filename = gamename + ".scores";
            parent = theparent;
        }

        public override void Update(GameTime gameTime)
        {
            LoadIfWanted();
            base.Update(gameTime);
        }

        /// <summary>
        /// Records a score for the gamer signed in on player, filed under tag. Nothing is recorded
        /// when nobody is signed in there.
        /// </summary>
        public void SetNewScore(PlayerIndex player, long score, string tag)
        {
            LoadIfWanted();
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            if (gamer == null)
            {
                return;
            }

            Highscore entry = new Highscore();
            entry.When = DateTime.Now;
            entry.Gamer = gamer.Gamertag;
            entry.Score = score;
            entry.Message = tag;
            entry.IsLocal = true;
            scores.Add(entry);
            Trim();
            Save();
        }

        /// <summary>
        /// Fills list with the scores, best first and without gaps (the rest is cleared), and
        /// returns how many were put in.
        /// </summary>
        public int GetHighscores(Highscore[] list)
        {
            return GetHighscores(list, null);
        }

        /// <summary>
        /// As GetHighscores, but only the scores of the given gamertag.
        /// </summary>
        public int GetHighscores(Highscore[] list, string gamertag)
        {
            LoadIfWanted();
            int count = 0;
            foreach (Highscore entry in scores)
            {
                if (count >= list.Length)
                {
                    break;
                }
                if (gamertag == null || entry.Gamer == gamertag)
                {
                    list[count] = entry;
                    count++;
                }
            }
            Array.Clear(list, count, list.Length - count);
            return count;
        }

        /// <summary>
        /// Sorts best first and drops all but the best MaxScoresPerTag of each tag.
        /// </summary>
        private void Trim()
        {
            scores.Sort();
            Dictionary<string, int> kept = new Dictionary<string, int>();
            List<Highscore> trimmed = new List<Highscore>();
            foreach (Highscore entry in scores)
            {
                string tag = entry.Message ?? "";
                int count;
                kept.TryGetValue(tag, out count);
                if (count < MaxScoresPerTag)
                {
                    trimmed.Add(entry);
                    kept[tag] = count + 1;
                }
            }
            scores = trimmed;
        }

        private StorageDevice Device
        {
            get
            {
                if (device != null)
                {
                    return device;
                }
                if (parent.DeviceHander != null)
                {
                    return parent.DeviceHander.MainDevice;
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the file once the game wants it (again after each new profile choice). Scores
        /// made before then are kept alongside the ones read.
        /// </summary>
        private void LoadIfWanted()
        {
            if (!userWantsToLoad_)
            {
                loaded = false;
                return;
            }
            if (loaded || Device == null || !Device.IsConnected)
            {
                return;
            }
            loaded = true;

            List<Highscore> read = new List<Highscore>();
            try
            {
                using (StorageContainer container = Device.OpenContainer("Highscores"))
                {
                    string path = Path.Combine(container.Path, filename);
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            Highscore entry = new Highscore();
                            if (entry.Decode(line))
                            {
                                entry.IsLocal = true;
                                read.Add(entry);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HostType, e.Message));
            }

            // Scores already held that the file lacks are kept, and then saved with the rest.
            bool added = false;
            foreach (Highscore entry in scores)
            {
                string code = entry.Encode();
                if (!read.Exists(delegate(Highscore other) { return other.Encode() == code; }))
                {
                    read.Add(entry);
                    added = true;
                }
            }
            scores = read;
            Trim();
            if (added)
            {
                Save();
            }
        }

        /// <summary>
        /// Writes every score to the file, when the game holds a device and has loaded from it.
        /// </summary>
        private void Save()
        {
            if (!loaded || Device == null || !Device.IsConnected)
            {
                return;
            }
            try
            {
                using (StorageContainer container = Device.OpenContainer("Highscores"))
                {
                    List<string> lines = new List<string>();
                    foreach (Highscore entry in scores)
                    {
                        lines.Add(entry.Encode());
                    }
                    File.WriteAllLines(Path.Combine(container.Path, filename), lines.ToArray());
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HostType, e.Message));
            }
        }
    }
}
