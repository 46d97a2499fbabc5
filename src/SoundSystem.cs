/*
 * Plays background music through XACT and holds the game's sound effects. The constructor loads
 * the engine and banks, fetches one cue per track name and sets the music category volume. Update
 * must then run each frame: it pumps the audio engine and chooses tracks from the mode string set
 * by setmode. A mode change stops the current track and starts that mode's next one, and a track
 * that finishes in the same mode is followed the same way: menu alternates tracks 0 and 1, game1 2
 * and 3, game2 4 and 5, leveleditor cycles through all seven and credits uses 6.
 * EffectsSystemClass loads the one-shot effects and plays them at volumes scaled by EffectVolume.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class SoundSystem
    {
        private const int NumberOfTracks = 7;
        public EffectsSystemClass EffectSystem;

        public  AudioEngine engine;
        public SoundBank soundBank;
        public WaveBank waveBank;
        public Cue[] Tracks;
        /// <summary>
        /// Last track chosen per mode, at index 0 for menu, 1 for game1 and 2 for game2; it decides
        /// which of a mode's two tracks plays the next time that mode is entered.
        /// </summary>
        private byte[] lasttracks;

        private string[] tracklist;
        public byte currenttrack = 1;
        private string Mode = "Menu";
        private string LastMode = "";
        private Random NextTrack = new Random();
        public int MusicVolume = 8;
        private AudioCategory MusicLevel;
        private Boolean play = true;

        public SoundSystem(ContentManager Content)
        {
            EffectSystem = new EffectsSystemClass(Content);
            // play is decided here from MusicVolume, which starts at 8, so music is on;
            // UpdateVolume does not change it.
            if (this.MusicVolume == 0)
            {
                this.play = false;
            }
            else
            {
                this.play = true;
            }
            // The arrays are indexed by track number, the same number Update keeps in
            // currenttrack.
            this.Tracks = new Cue[NumberOfTracks];
            this.tracklist = new string[NumberOfTracks];
            this.lasttracks = new byte[4];
            this.engine = new AudioEngine(@"Content\Audio\AudioEngin.xgs");
            this.soundBank = new SoundBank(this.engine, @"Content\audio\Sound Bank.xsb");
            this.waveBank = new WaveBank(this.engine, @"Content\audio\Wave Bank.xwb");
            this.tracklist[1] = "Interloper";
            this.tracklist[0] = "BlockMan";
            this.tracklist[2] = "Interloper";
            this.tracklist[3] = "With a Creation";
            this.tracklist[4] = "One Sly Move";
            this.tracklist[5] = "Arcadia";
            this.tracklist[6] = "Dark Star";
            for (int i = 0; i < NumberOfTracks; i++)
            {
                this.Tracks[i] = this.soundBank.GetCue(tracklist[i]);
            }
            for (int i = 0; i < 4; i++)
            {
                this.lasttracks[i] = 0;
            }
            this.MusicLevel = this.engine.GetCategory("Music");
            // MusicVolume is in tenths of full volume: 8 gives 0.8.
            this.MusicLevel.SetVolume((float)this.MusicVolume / 10);
            // LastMode starts empty, so the first Update counts as a mode change and starts the
            // menu music.
            this.Mode = "menu";
        }

        public void UpdateEffectVolume()
        {

        }

        public void SkipTrack()
        {
            // Stopping is enough: the next Update sees the cue stopped and moves on to the mode's
            // next track.
            this.Tracks[this.currenttrack].Stop(AudioStopOptions.Immediate);
        }

        public void setmode(string inmode)
        {
            if (this.play)
            {
                // Ignored while music is off, so the mode stays as it was.
                this.Mode = inmode;
            }
        }

        public void UpdateVolume()
        {
            // Call after changing MusicVolume; the category volume does not pick up the change
            // otherwise.
            this.MusicLevel.SetVolume((float)this.MusicVolume / 10);
        }

        public void Update()
        {
            this.engine.Update();
            if (this.play)
            {
                if (this.Mode != this.LastMode)
                {
                    // A stopped XACT cue cannot be played again, so the slot is refilled with a
                    // fresh cue from the sound bank before the new track is chosen.
                    this.Tracks[this.currenttrack].Stop(AudioStopOptions.Immediate);
                    this.Tracks[this.currenttrack] = this.soundBank.GetCue(this.tracklist[this.currenttrack]);
                    if (this.Mode == "menu")
                    {
                        // First entry to menu: lasttracks[0] is 0, so track 1 plays and is stored;
                        // the next entry finds 1 and plays 0, so the two alternate.
                        if (this.lasttracks[0] == 0)
                        {
                            this.currenttrack = 1;
                        }
                        else
                        {
                            this.currenttrack = 0;
                        }
                        this.lasttracks[0] = this.currenttrack;
                    }
                    if (this.Mode == "game1")
                    {
                        if (this.lasttracks[1] == 2)
                        {
                            this.currenttrack = 3;
                        }
                        else
                        {
                            this.currenttrack = 2;
                        }
                        this.lasttracks[1] = this.currenttrack;
                    }
                    if (this.Mode == "game2")
                    {
                        if (this.lasttracks[2] == 4)
                        {
                            this.currenttrack = 5;
                        }
                        else
                        {
                            this.currenttrack = 4;
                        }
                        this.lasttracks[2] = this.currenttrack;
                    }
                    if (this.Mode == "leveleditor")
                    {
                        // Level editor mode moves on to the next track, wrapping from 6 back to 0.
                        this.currenttrack++;
                        if (this.currenttrack > (NumberOfTracks-1))
                        {
                            this.currenttrack = 0;
                        }
                    }
                    if (this.Mode == "credits")
                    {
                        this.currenttrack = 6;
                        if (this.currenttrack > (NumberOfTracks - 1))
                        {
                            this.currenttrack = 0;
                        }
                    }
                    this.Tracks[this.currenttrack].Play();
                }
                else
                {
                    // Same mode, and the track has ended or was skipped: the finished slot gets a
                    // fresh cue and the mode's other track is picked.
                    if (this.Tracks[this.currenttrack].IsStopped)
                    {
                        this.Tracks[this.currenttrack] = this.soundBank.GetCue(this.tracklist[this.currenttrack]);
                        if (this.Mode == "menu")
                        {
                            if (this.currenttrack == 0)
                            {
                                this.currenttrack = 1;
                            }
                            else
                            {
                                this.currenttrack = 0;
                            }
                            this.lasttracks[0] = this.currenttrack;
                        }
                        if (this.Mode == "game1")
                        {
                            if (this.currenttrack == 2)
                            {
                                this.currenttrack = 3;
                            }
                            else
                            {
                                this.currenttrack = 2;
                            }
                            this.lasttracks[1] = this.currenttrack;
                        }
                        if (this.Mode == "game2")
                        {
                            if (this.currenttrack == 4)
                            {
                                this.currenttrack = 5;
                            }
                            else
                            {
                                this.currenttrack = 4;
                            }
                            this.lasttracks[2] = this.currenttrack;
                        }
                        if (this.Mode == "leveleditor")
                        {
                            this.currenttrack++;
                            if (this.currenttrack > (NumberOfTracks-1))
                            {
                                this.currenttrack = 0;
                            }
                        }
                        // In credits mode none of the cases above applies, so track 6 is played
                        // again from its fresh cue.
                        this.Tracks[this.currenttrack].Play();
                    }
                }
                this.LastMode = this.Mode;
            }
            else
            {
                // With music off, the current cue is stopped if it is playing; the engine is still
                // updated above.
                if (this.Tracks[this.currenttrack].IsPlaying)
                {
                    this.Tracks[this.currenttrack].Stop(AudioStopOptions.Immediate);
                }
            }
        }

        public class EffectsSystemClass
        {
            // A float, so the callers' EffectVolume / 10 gives 0.1 to 1.0 rather than whole-number 0 or 1.
            public float EffectVolume = 10;

            public SoundEffect SplashScreenStart;

            public SoundEffect TurretFire;

            public SoundEffect MettleHit1;

            public SoundEffect WoodHit1;

            public SoundEffect TickSound;

            private SoundEffect JumpEffect;

            public SoundEffect Land;

            public SoundEffect BoxBang;

            public SoundEffect[] Exsplotions;

            private SoundEffect[] Walking;

            public SoundEffect Teleport;

            public SoundEffect SolderFire;

            public Random randomNumber = new Random();

            /// <summary>
            /// Index of the next footstep sound, 0 to 4, and milliseconds gathered since the last
            /// step.
            /// </summary>
            private byte currentWalkingEffect;
            private double walkingDt;

            public EffectsSystemClass(ContentManager Content)
            {
                this.TickSound = Content.Load<SoundEffect>(@"Audio\Effects\Tick");
                this.SplashScreenStart = Content.Load<SoundEffect>(@"Audio\Effects\WeirdMetalicSelect");
                this.TurretFire = Content.Load<SoundEffect>(@"Audio\Effects\turretfire");
                this.MettleHit1 = Content.Load<SoundEffect>(@"Audio\Effects\bangmvm");
                this.WoodHit1 = Content.Load<SoundEffect>(@"Audio\Effects\boxbang");
                this.BoxBang = Content.Load<SoundEffect>(@"Audio\Effects\boxbang");
                this.Teleport = Content.Load<SoundEffect>(@"Audio\Effects\teleportsound");
                this.Walking = new SoundEffect[5];
                this.Walking[0] = Content.Load<SoundEffect>(@"audio\effects\concrete\Footstep_Concrete_01");
                this.Walking[1] = Content.Load<SoundEffect>(@"audio\effects\concrete\Footstep_Concrete_02");
                this.Walking[2] = Content.Load<SoundEffect>(@"audio\effects\concrete\Footstep_Concrete_03");
                this.Walking[3] = Content.Load<SoundEffect>(@"audio\effects\concrete\Footstep_Concrete_04");
                this.Walking[4] = Content.Load<SoundEffect>(@"audio\effects\concrete\Footstep_Concrete_05");

                this.Exsplotions = new SoundEffect[4];
                this.Exsplotions[0] = Content.Load<SoundEffect>(@"audio\effects\explo\explo1");
                this.Exsplotions[1] = Content.Load<SoundEffect>(@"audio\effects\explo\explo2");
                this.Exsplotions[2] = Content.Load<SoundEffect>(@"audio\effects\explo\explo3");
                this.Exsplotions[3] = Content.Load<SoundEffect>(@"audio\effects\explo\explo4");

                // Landing reuses the first concrete footstep sample.
                this.Land = Content.Load<SoundEffect>(@"audio\effects\concrete\Footstep_Concrete_01");
                this.JumpEffect = Content.Load<SoundEffect>(@"audio\effects\jumpeffect");
                this.SolderFire = Content.Load<SoundEffect>(@"audio\effects\Ui_misc09");

            }

            /// <summary>
            /// Meant to be called every frame while walking: elapsed time builds up, and once it
            /// passes 500 ms a footstep plays and the count restarts, so steps come about every
            /// half second. The frame that plays adds no time. Footsteps cycle through the five
            /// sounds in order at 0.3 of the effect volume, for example 0.3 at EffectVolume 10.
            /// </summary>
            public void WalingSound(ref GameTime time)
            {
                if (this.walkingDt > 500)
                {
                    this.walkingDt = 0;
                    this.Walking[this.currentWalkingEffect++].Play(((this.EffectVolume/10)*0.3f), 0, 0);
                    if (this.currentWalkingEffect >= 5)
                    {
                        this.currentWalkingEffect = 0;
                    }
                }
                else
                {
                    this.walkingDt += time.ElapsedGameTime.TotalMilliseconds;
                }
            }

            public void JumpSound()
            {
                // Pitch is NextDouble() - 1, a value from -1 up to just below 0, so each jump
                // plays lowered by a random amount of up to an octave.
                this.JumpEffect.Play(((this.EffectVolume / 10) * 0.6f), ((float)this.randomNumber.NextDouble()-1), 0);
            }

            public void BigExsplotion()
            {
                // Two explosion samples start together, both at pitch -1, an octave down.
                this.Exsplotions[0].Play(this.EffectVolume / 10, -1, 0);
                this.Exsplotions[3].Play(this.EffectVolume / 10, -1, 0);
            }

            public void PlayExplotion(int idnum)
            {
                // idnum indexes the four loaded explosions, so it must be 0 to 3.
                this.Exsplotions[idnum].Play(this.EffectVolume / 10, -1, 0);
            }
        }
        
    }
}
