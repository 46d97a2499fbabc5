/*
 * Keeps the state of the game's menus and story progress: the current menu name, the chosen save
 * slot, the cinematic and tutorial flags, and the textures and positions used to draw the menu
 * boulders. The constructor loads the menu art, sets the menu to "splashscreen" and calls
 * ChangeMenu, builds the sprite batches and viewport, and starts the intro video.
 * SavePlayerDataToFile copies the player's stats and level-unlock arrays from Parent into
 * SaveData[SlotSelected] and writes them to storage. Reset_Cinamatic clears every story flag so a
 * campaign can start again, and UpdateUnlockArea moves a selection with the keyboard.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public partial class MenuClass
    {
        /// <summary>
        /// Sets the length of bgbolders; the constructor fills each of these 30 entries.
        /// </summary>
        const int numberofbackgroundbolders = 30;

        bool showingExplnation;

        TimeSpan dump;

        public bool ShowingCredits;

        public Texture2D CreditsTexture;
        Texture2D BarTexture;

        public int currentLevel;
        public bool ExitConfirmation;

        public Texture2D PuzzleDiscription;

        public long Score_Last_Score;
        public string Score_Last_Name = "";

        Texture2D SplashScreenTexture;

        public Video IntroVideo;

        Texture2D TitleScreen;
        public double timer;

        public string CurrentMenu;

        Game1 Parent;

        public int optSelected;

        public float TextSpeed = 1f;

        bool HaveMovedLeft = false;
        bool HaveMovedRight = false;
        bool HaveLookedUp = false;
        bool HaveLookedDown = false;

        public bool AtGravitySelfPoint = false;
        public bool CompleateGravitySelfPoint = false;
        public bool HaveSuvivedDrop = false;
        public bool SkipGravityBending = false;
        public bool Stage2 = false;
        public bool Stage3 = false;

        public bool DrRoveNeedHelp = false;
        public bool DrRoveDieing = false;
        public bool DrRoveDead = false;
        public bool tryingtokillme = false;
        public bool FoundDrRove = false;
        public bool HitResetSwitch = false;
        public bool CompleatedGame = false;

        public bool GravityFlip = false;

        bool pause = false;

        public Texture2D thegavityeffect;
        public Vector2 thegravityeffectpos = new Vector2(800, 400);

        public bool ShowTextBackground = false;

        public bool IntroMode = true;

        public int currentcinimatic;
        public bool CimimaticLockOut;

        SpriteBatch menuBatch;
        SpriteBatch backgroundBatch;

        Matrix ScaleMatrix;
        Viewport MenuViewPort;

        public BackgroundBolderClass[] bgbolders = new BackgroundBolderClass[numberofbackgroundbolders];

        /// <summary>
        /// Parallel to SpeedRunDirectorys: the same index gives a speed-run set's display title and
        /// its directory name.
        /// </summary>
        string[] SpeedRunNames = new string[] { "Speed Runs", "Speed Runs", "Classic Speed Runs" };
        string[] SpeedRunDirectorys = new string[] { "Campagn", "Extra", "Classic" };

        BolderClassHandler Bolders;

        bool isexiting;

        BolderClassHandler.BolderClass DrawNewGameBolder;

        Texture2D MenuBackGround;

        Texture2D ArrowBolder;

        /// <summary>
        /// Sized to match the 200-step loop in Reset_Cinamatic, which clears every entry.
        /// </summary>
        public bool[] CinamaticTriggers = new bool[200];

        bool WaitOnPlayerBuyOrNot;
        public byte StartLevel;
        public int numberoftimeruns;

        public double ThumbStickTimer;

        float licenseoffset;

        Texture2D exitingtexture;

        /// <summary>
        /// SelectingNewGame indexes this array, so 0 is Continue, 1 New Game and 2 Load Game.
        /// </summary>
        string[] NewGameOptions = new string[3] { "Continue", "New Game", "Load Game" };
        string[] slotText = new string[3] { "Slot 1", "Slot 2", "Slot 3" };

        public void SavePlayerDataToFile()
        {
            // Nothing is written when the three Exp values sum to zero, as for a player with no
            // experience in any stat.
            if (Parent.Player1.Stats.Staminer.Exp + Parent.Player1.Stats.GravitySelf.Exp + Parent.Player1.Stats.GravityProject.Exp != 0)
            {
                Parent.SaveData[SlotSelected].SGravity = Parent.Player1.Stats.GravityProject;
                Parent.SaveData[SlotSelected].SGravitySelf = Parent.Player1.Stats.GravitySelf;
                Parent.SaveData[SlotSelected].SStaminer = Parent.Player1.Stats.Staminer;
                Parent.SaveData[SlotSelected].MaxStaminer = Parent.Player1.MaxStaminer;
                Parent.SaveData[SlotSelected].CurrentCampaignLevel = currentLevel;

                Parent.SaveData[SlotSelected].Diff = Parent.Difficulty;

                // A slot no game has been started in yet (the editor's test play) gets its
                // arrays here, as Continue gives them to a save without them.
                if (Parent.SaveData[SlotSelected].LockedLevelPuzzleMode == null)
                {
                    Parent.SaveData[SlotSelected].LockedLevelPuzzleMode = new bool[15];
                    Parent.SaveData[SlotSelected].CompleatedLevelPuzzelMode = new bool[15];
                }
                if (Parent.SaveData[SlotSelected].SpeedrunModeUnlockedLevels == null)
                {
                    Parent.SaveData[SlotSelected].SpeedrunModeUnlockedLevels = new bool[Parent.NumberOfPuzzleLevels];
                }

                // Copies exactly 15 entries, so Parent's puzzle arrays must hold at least 15
                // items.
                for (int x = 0; x < 15; x++)
                {
                    Parent.SaveData[SlotSelected].LockedLevelPuzzleMode[x] = Parent.LockedLevelPuzzleMode[x];
                    Parent.SaveData[SlotSelected].CompleatedLevelPuzzelMode[x] = Parent.CompleatedLevelPuzzelMode[x];
                }


                // An array created just above has exactly NumberOfPuzzleLevels entries; one loaded
                // from an older save must be at least that long, or this loop throws outside the
                // try block below.
                for (int x = 0; x < Parent.NumberOfPuzzleLevels; x++)
                {
                    Parent.SaveData[SlotSelected].SpeedrunModeUnlockedLevels[x] = Parent.SpeedRunsLevelsUnloced[x];
                }

                // Any exception from the checks or the write is caught here, so the game keeps
                // running and a message box is queued instead.
                try
                {
                    // Writes only when a gamer is signed in on ProfileOne's controller, the device
                    // handler's GotDevice equals 2 and the main storage device is still connected;
                    // otherwise SaveData holds the changes in memory only.
                    if (Gamer.SignedInGamers[Parent.ProfileOne.Controler] != null && Parent.DeviceHander.GotDevice == 2 && Parent.DeviceHander.MainDevice.IsConnected)
                    {

                        // The file is named after the signed-in gamertag, so each profile writes
                        // its own file.
                        Parent.ProflieSaving.Save(Gamer.SignedInGamers[Parent.ProfileOne.Controler].Gamertag + ".sav", true, Parent.DeviceHander.MainDevice);
                    }
                }
                catch
                {
                    Parent.MessageBoxHander.NewMsg("Error", "There was an error loading data.", "Please ensure that the storage ", "device is connected properly.");
                }

            }
        }

        Vector2 newgamepos = new Vector2(550, 150);
        /// <summary>
        /// Start and hidden positions for DrawNewGameBolder, paired like the Music and Effect
        /// locations below.
        /// </summary>
        Vector2 oldgamepos = new Vector2(700, -400);

        bool havehilighedscore;

        int Score_Offset = 0;
        byte lastpos = 0;

        bool StartingNewGame;

        public byte SelectingNewGame;

        bool SelectingSlot = false;
        public byte SlotSelected;

        int flashlenght = 0;
        public int flashtimer;

        BolderClassHandler.BolderClass MusicBolder;
        BolderClassHandler.BolderClass EffectBolder;

        Vector2 MusicBolderStartLoc = new Vector2(600, 215);
        Vector2 MusicBolderHideLoc = new Vector2(800, -400);
        
        Vector2 EffectBolderStartLoc = new Vector2(600, 375);
        Vector2 EffectBolderHideLoc = new Vector2(500, 1300);

        /// <summary>
        /// Starts at -1, outside the range of any array index.
        /// </summary>
        int LevelSetSelected = -1;

        bool ShowControls;
        bool ShowLicense;

        public MenuClass(Game1 theparent)
        {
            PuzzleDiscription = theparent.Content.Load<Texture2D>(@"imgs\gui\puzzlediscription");
            ArrowBolder = theparent.Content.Load<Texture2D>(@"imgs\gui\bolder1arrow"); 
            SplashScreenTexture = theparent.Content.Load<Texture2D>(@"imgs\gui\splashscreen");
            thegavityeffect = theparent.Content.Load<Texture2D>(@"imgs\gui\thegravityeffect");
            exitingtexture = theparent.Content.Load<Texture2D>(@"imgs\gui\exiting");

            // The texture loads above use theparent directly because Parent is not set until this
            // line.
            Parent = theparent;
            CurrentMenu = "splashscreen";
            // ChangeMenu runs before the sprite batches and viewport below exist.
            ChangeMenu();
            menuBatch = new SpriteBatch(Parent.GraphicsDevice);
            backgroundBatch = new SpriteBatch(Parent.GraphicsDevice);

            MenuViewPort = Parent.RenderViewport;

            // With no slot to continue, SelectingNewGame starts at 1, which selects "New Game" in
            // NewGameOptions.
            if (Parent.ContiuneSlot == -1)
            {
                SelectingNewGame = 1;
            }

            // Moves the top of the menu viewport down by a sixth of the render height and shrinks
            // its height by the same amount, so the bottom edge stays put. Example: a
            // 720-pixel-high viewport gives Y = 120 and Height = 600.
            MenuViewPort.Y = Parent.RenderViewport.Height / 6;
            MenuViewPort.Height -= MenuViewPort.Y;


            Reset_Cinamatic();

            TitleScreen = theparent.Content.Load<Texture2D>(@"imgs\gui\MainScreen");

            Bolders = new BolderClassHandler(Parent);
            // Each boulder gets the handler's rd by reference, so all three share the same source.
            DrawNewGameBolder = new BolderClassHandler.BolderClass(Parent.Content.Load<Texture2D>(@"imgs\gui\bolder1"), ref Bolders.rd);
            MusicBolder = new BolderClassHandler.BolderClass(Parent.Content.Load<Texture2D>(@"imgs\gui\bolder4"), ref Bolders.rd);
            EffectBolder = new BolderClassHandler.BolderClass(Parent.Content.Load<Texture2D>(@"imgs\gui\bolder2"), ref Bolders.rd);

            // Music and effect boulders start off screen, one above and one below, so they can
            // move in when their menu opens.
            MusicBolder.Pos = new Vector2(600, -500);
            EffectBolder.Pos = new Vector2(600, 1300);

            MenuBackGround = Parent.Content.Load<Texture2D>(@"imgs\gui\MenuScreen");

            for (int x = 0; x < numberofbackgroundbolders; x++)
            {
                bgbolders[x] = new BackgroundBolderClass(Parent);
            }

            IntroVideo = Parent.Content.Load<Video>(@"video\intro");
            // The intro video starts as soon as the menu object is built.
            Parent.videoPlayer.Play(IntroVideo);

            CreditsTexture = Parent.Content.Load<Texture2D>(@"imgs\gui\creditsmenu");

            ShowingCredits = false;

            BarTexture = Parent.Content.Load<Texture2D>(@"imgs\gui\bar");
        }

        public void Reset_Cinamatic()
        {
            // Loops over exactly 200 entries, the length given to CinamaticTriggers.
            for (int x = 0; x < 200; x++)
            {
                CinamaticTriggers[x] = false;
            }

            HaveMovedLeft = false;
            HaveMovedRight = false;
            HaveLookedUp = false;
            HaveLookedDown = false;

            AtGravitySelfPoint = false;
            CompleateGravitySelfPoint = false;
            HaveSuvivedDrop = false;
            SkipGravityBending = false;
            Stage2 = false;
            Stage3 = false;
            
            DrRoveNeedHelp = false;
            DrRoveDieing = false;
            DrRoveDead = false;
            tryingtokillme = false;
            FoundDrRove = false;
            HitResetSwitch = false;

            CompleatedGame = false;

            // GravityFlip, IntroMode and CimimaticLockOut are not changed by this reset.
            currentcinimatic = 0;
        }

        public void UpdateUnlockArea()
        {

            // Comparing kb with lastkb means a key counts only on the first frame it goes down, so
            // holding Left moves one step and does not repeat.
            if (Parent.kb.IsKeyDown(Keys.Left) & Parent.lastkb.IsKeyUp(Keys.Left))
            {
                // Keeps optSelected from going below 0.
                if(optSelected > 0)
                    optSelected--;
            }

            if (Parent.kb.IsKeyDown(Keys.Right) & Parent.lastkb.IsKeyUp(Keys.Right))
            {
                // Caps optSelected at 5, giving six positions, 0 to 5.
                if (optSelected < 5)
                    optSelected++;
            }

           
            // Unlike Left and Right, this checks only that Back is held, so the menu is set to
            // "singleplayer" on every frame the key stays down.
            if (Parent.kb.IsKeyDown(Keys.Back))
            {
                CurrentMenu = "singleplayer";
            }
        }
    }
}
