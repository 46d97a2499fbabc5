using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ProjectMercury.Emitters;
using The_Gravity_Effect_2_The_Rise_Of_The;
using Xunit;

namespace Tests
{
    public class ContentTests
    {
        /// <summary>Every asset name the game's files pass to Content.Load, with the type they ask for.</summary>
        static List<KeyValuePair<string, string>> AssetNames([CallerFilePath] string here = "")
        {
            var names = new List<KeyValuePair<string, string>>();
            string src = Path.Combine(Path.GetDirectoryName(here), "..", "src");
            var load = new Regex("Content\\.Load<(\\w+)>\\(@?\"([^\"]+)\"\\)");
            foreach (string file in Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories))
            {
                if (file.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar))
                    continue;
                foreach (Match m in load.Matches(File.ReadAllText(file)))
                    names.Add(new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value.Replace("\\\\", "\\")));
            }
            // The names the code builds: the menu rocks and the level cards.
            for (int i = 1; i <= 4; i++)
                names.Add(new KeyValuePair<string, string>("Texture2D", "imgs\\gui\\bolder" + i));
            for (int i = 1; i <= Game1.MaxPuzzleLevels + 3; i++)
                names.Add(new KeyValuePair<string, string>("Texture2D", "imgs\\levels\\Campaign\\level" + i + "pic"));
            return names;
        }

        /// <summary>
        /// Job 1 (content): every asset the code names loads, each sound effect plays, and the menu music
        /// plays a cue that ends and moves on to the menu's other track.
        /// </summary>
        [Fact]
        public void EveryAssetLoadsAndTheMenuMusicMovesToTheNextTrack()
        {
            using (var h = new GameHarness())
            {
                // Each menu cue ends (a short silent wave; at once on a machine with no sound card) and the
                // menu's other track is started, while the ended one's slot gets a fresh cue ready for its turn.
                SoundSystem music = h.Game.Soundsystem;
                var seen = new HashSet<int>();
                int flips = 0, last = music.currenttrack;
                for (int i = 0; i < 400 && flips < 3; i++)
                {
                    h.Step(1);
                    if (music.currenttrack != last)
                    {
                        flips++;
                        Assert.True(music.Tracks[last].IsPrepared, "the ended track got no fresh cue");
                        last = music.currenttrack;
                    }
                    seen.Add(last);
                    Assert.False(music.Tracks[last].IsPrepared, "track " + last + " was not started");
                }
                Assert.Equal(3, flips);
                Assert.Equal(new HashSet<int> { 0, 1 }, seen);

                var names = AssetNames();
                Assert.True(names.Count > 150, names.Count + " names found");
                GameHarness.OnGameThread(() =>
                {
                    var content = new ContentManager(h.Game.Services, "Content");
                    foreach (var n in names)
                    {
                        object asset;
                        switch (n.Key)
                        {
                            case "Texture2D": asset = content.Load<Texture2D>(n.Value); break;
                            case "SpriteFont": asset = content.Load<SpriteFont>(n.Value); break;
                            case "SoundEffect": asset = content.Load<SoundEffect>(n.Value); break;
                            case "Video": asset = content.Load<Video>(n.Value); break;
                            case "RectEmitter": asset = content.Load<RectEmitter>(n.Value); break;
                            case "ConeEmitter": asset = content.Load<ConeEmitter>(n.Value); break;
                            default: throw new InvalidOperationException("unknown asset type " + n.Key + " for " + n.Value);
                        }
                        Assert.True(asset != null, n.Value);
                        if (asset is SoundEffect)
                            Assert.True(((SoundEffect)asset).Play(0.1f, 0f, 0f), n.Value + " did not play");
                    }
                    content.Unload();
                });
            }
        }

        /// <summary>Checks that the music's current track is one of these and has been started.</summary>
        internal static void AssertMusicPlays(GameHarness h, params int[] tracks)
        {
            SoundSystem music = h.Game.Soundsystem;
            int track = music.currenttrack;
            Assert.Contains(track, tracks);
            Assert.False(music.Tracks[track].IsPrepared, "track " + track + " was not started");
        }

        static float MusicCategoryVolume(SoundSystem music)
        {
            AudioCategory category = music.engine.GetCategory("Music");
            return ((float[])typeof(AudioCategory).GetField("_volume", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(category))[0];
        }

        /// <summary>
        /// Job 7: Options with keys: Left/Right change the music volume (down to the XACT "Music" category)
        /// and the effect volume within 0 to 10, Controls and Credits (with its licence page) open and close,
        /// Backspace returns to the main menu.
        /// </summary>
        [Fact]
        public void OptionsChangeVolumesAndOpenControlsAndCredits()
        {
            using (var h = new GameHarness())
            {
                MenuTests.ToMainMenu(h);
                SoundSystem sound = h.Game.Soundsystem;
                MenuClass menus = h.Game.Menus;
                h.Tap(Keys.Down);
                h.Tap(Keys.Down);
                h.Tap(Keys.Enter);
                Assert.Equal("Options", menus.CurrentMenu);
                Assert.Equal(0, menus.optSelected);

                h.Tap(Keys.Left);
                Assert.Equal(7, sound.MusicVolume);
                Assert.Equal(0.7f, MusicCategoryVolume(sound), 3);
                for (int i = 0; i < 4; i++)
                    h.Tap(Keys.Right);
                Assert.Equal(10, sound.MusicVolume);
                Assert.Equal(1f, MusicCategoryVolume(sound), 3);

                h.Tap(Keys.Down);
                h.Tap(Keys.Right);
                Assert.Equal(10f, sound.EffectSystem.EffectVolume);
                h.Tap(Keys.Left);
                h.Tap(Keys.Left);
                Assert.Equal(8f, sound.EffectSystem.EffectVolume);
                Assert.Equal(10, sound.MusicVolume);

                h.Tap(Keys.Down);
                h.Tap(Keys.Enter);
                Assert.True(GameHarness.Field<bool>(menus, "ShowControls"));
                h.Tap(Keys.Down);
                Assert.Equal(2, menus.optSelected);
                h.Tap(Keys.Back);
                Assert.False(GameHarness.Field<bool>(menus, "ShowControls"));
                Assert.Equal("Options", menus.CurrentMenu);

                h.Tap(Keys.Down);
                h.Tap(Keys.Enter);
                Assert.True(GameHarness.Field<bool>(menus, "ShowingCredits"));
                h.Tap(Keys.Y);
                Assert.True(GameHarness.Field<bool>(menus, "ShowLicense"));
                h.Tap(Keys.Y);
                Assert.False(GameHarness.Field<bool>(menus, "ShowLicense"));
                Assert.True(GameHarness.Field<bool>(menus, "ShowingCredits"));
                h.Tap(Keys.Enter);
                Assert.False(GameHarness.Field<bool>(menus, "ShowingCredits"));
                Assert.Equal("Options", menus.CurrentMenu);

                h.Tap(Keys.Back);
                Assert.Equal("mainmenu", menus.CurrentMenu);
            }
        }
    }
}
