/*
 * Sets up and runs the game as an XNA Game subclass, and holds the state of the level being
 * played. The constructor asks for a 1280x720 back buffer and registers the gamer services and
 * highscore components. Initialize builds the physics simulator and resets level progress.
 * LoadContent loads textures, animations and particle emitters, creates the three sprite batches
 * and starts the background physics thread. Level contents live in fixed-size arrays, each with a
 * pointer that counts its used slots, plus parallel arrays of level-start and checkpoint
 * snapshots. The public request methods only raise _Thread_ flags, while LoadLevelStartData and
 * LoadCheckPointData clear their flag and write a snapshot back into the live objects.
 */
using System;
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;


using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Controllers;
using Highscores;

using Level_Saving_And_Loading;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Game
    {

        /// <summary>
        /// Sizes SpeedRunsLevelsUnloced and is what NumberOfPuzzleLevels returns, so those two
        /// always agree.
        /// </summary>
        public const int MaxPuzzleLevels = 37;
        /// <summary>
        /// Sizes LockedLevelSpeedRun; InizializeSpeedRunData walks
        /// twice this many slots, so 30 gives 60 outer passes.
        /// </summary>
        const int TotalNumberOfLevels = 30;

        public string[] MusicGameModes = { "game1", "game2" };

        /// <summary>
        /// Extension for level files, used alongside SaveFileName as the default level file name.
        /// </summary>
        const string LevelExtention = ".map";
        string SaveFileName = "Level";
        public float Fan_Rotation = 0f;
        public float Fan_Rotations_Speed = 0.1f;

        public Microsoft.Xna.Framework.Media.VideoPlayer videoPlayer = new Microsoft.Xna.Framework.Media.VideoPlayer();

        public int NumberOfPuzzleLevels
        {
            get { return MaxPuzzleLevels; }
        }

        public int TotalNumberOfCampaignLevels
        {
            get { return 15; }
        }

        public MessageBoxClass MessageBoxHander;

        public bool DebugMode = false;

        public string storageloc;

        public string[] AlphList = { "a", "b", "c", "d", "e", "f" };

        public float Difficulty = 1f;

        /// <summary>
        /// Length of GravMod and the number of emitters taken from each of
        /// BuildEmiters.GravityFieldEmiters and BuildEmiters.CircleGravityFieldEmitters in
        /// LoadContent.
        /// </summary>
        const int MaxGravityFieldEmitters = 10;
        public ProjectMercury.Emitters.RectEmitter TeleporterEmitter;
        public ProjectMercury.Emitters.ConeEmitter CheckPointEmitter;
        public ProjectMercury.Emitters.LineEmitter SelectionEmitter;
        /// <summary>
        /// Filled with new modifiers in Initialize, one for each of the MaxGravityFieldEmitters
        /// slots, so no entry is null after that.
        /// </summary>
        ProjectMercury.Modifiers.LinearGravityModifier[] GravMod = new LinearGravityModifier[MaxGravityFieldEmitters];
        int gravityfieldemitterpointer = 0;
        int circulorGravityFieldEmitterPointer = 0;
        ProjectMercury.Emitters.CircleEmitter TurretParticalRing;
        Texture2D GravityFieldCirclueTexture;
        ProjectMercury.Emitters.RectEmitter ForceEmitter;

        public bool BeginTeleporting = false;
        public float TeleportingTimer = 0f;
        public Vector2 NewTeleportingPos = Vector2.Zero;

        public const int MaxRecordedTimes = 50;

        /// <summary>
        /// Capacities of the fixed level arrays below. The arrays are allocated once at these sizes
        /// and are not grown in this class.
        /// </summary>
        const int MaxGravityFields = 50;
        const int MaxSwitches = 20;
        const int MaxTeleporters = 50;
        const int MaxObjects = 300;
        const int MaxBackDrops = 150;
        const int MaxTurrets = 10;
        const int MaxRegions = 20;
        const int MaxRollingStones = 20;
        const int MaxSolders = 20;

        /// <summary>
        /// Player position that LoadCheckPointData restores, together with checkpointhelth and
        /// checkpointstaminer for health and stamina.
        /// </summary>
        Vector2 CheckPointPlayer1StartLoc;     
        public float checkpointhelth = 0f;
        public float checkpointstaminer = 0f;

        public ProjectMercury.Renderers.SpriteBatchRenderer SpriteBatchRender;
        Matrix MovementMatrix;

        public bool PlayerOneMoveLock = false;

        public GameTime GloableTimeSpan;

        /// <summary>
        /// Allocated in the constructor with 40 entries each, a size that does not depend on the
        /// level-count constants.
        /// </summary>
        public long[] PersonalBestTimes;
        public long[] LastAttempt;

        /// <summary>
        /// Zeroed by LoadLevelStartData only when GameMode is set. LoadCheckPointData instead
        /// copies MemCurrentTimeRun into it, so a checkpoint restore resumes the run time saved in
        /// MemCurrentTimeRun.
        /// </summary>
        public TimeSpan CurrentTimeRun = TimeSpan.Zero;
        public TimeSpan MemCurrentTimeRun = TimeSpan.Zero;

        /// <summary>
        /// Fixed-size score buffers allocated here; their entries stay null until something assigns
        /// them.
        /// </summary>
        public Highscore[] SpeedRunScores = new Highscore[25000];
        public Highscore[] Top50 = new Highscore[50];

        public HighscoreComponent GloableScores;

        public TutorialClass Tutorials = new TutorialClass();

        public Texture2D ControlerTexture;

        bool InGameMenu = false;
        int InGameMenuOpt = 0;

        public int LevelPart = 0;

        public bool LevelEditorMode;
        public bool GameMode;

        Texture2D dottexture;

        public float Zoom;
        Matrix ScalingMatrix;
        public Texture2D TeleporterTexture;
        public Texture2D TeleporterOffTexture;
        public Texture2D SwitchTexture;
        public Texture2D SwitchTextureOn;
        Texture2D tilesafearea;
        public Texture2D Player1StartLocTexture;
        public Texture2D Player2StartLocTexture;
        Texture2D buttonA, buttonB, buttonX, buttonY;

        /// <summary>
        /// Sized by MaxPuzzleLevels (37), unlike LockedLevelSpeedRun, which is sized by
        /// TotalNumberOfLevels (30).
        /// </summary>
        public bool[] SpeedRunsLevelsUnloced = new bool[MaxPuzzleLevels];

        public bool GotCheckPoint = false;

        /// <summary>
        /// Request flags. CreateLevelStart and CreateCheckPoint-style requests, LoadLevelStart and
        /// LoadCheckPointLoc only set these to true. The matching Data methods set their own flag
        /// back to false as their first step.
        /// </summary>
        public bool _Thread_CreateLevelStart = false;
        public bool _Thread_CreateCheckPoint = false;
        public bool _Thread_LoadCheckPoint = false;
        public bool _Thread_LoadLevelStart = false;
        public bool _Thread_Physics_LoadMapRequest = false;
        public bool _Thread_Physics_SaveMapRequest = false;
        public string _Thread_Physics_SavePath;
        public bool _Thread_Phyiscs_Prossesing_Load = false;
        public bool _Thread_Phyiscs_Prossesing_Save = false;
        public bool _Can_Operate = false;
        public bool _Can_Load = false;

        public string _currentfilepath;

        // level editor vars
        public int SwitchPointer = 0;
        public int TeleporterPointer = 0;
        Vector2 clickLoc = Vector2.Zero;
        public bool HaveStartLocPlayer1 = false;
        public bool HaveStartLocPlayer2 = false;

        bool leveleditorloadreq;
        bool leveleditosavereq;
        string leveleditorcurrentfilename;

        // actualLevel
        public Vector2 Player1StartLoc = Vector2.Zero;
        public Vector2 Player2StartLoc = Vector2.Zero;

        /// <summary>
        /// Counts of used slots in the matching Game* arrays. Every restore loop runs from 0 up to
        /// the pointer and skips null slots, so a pointer of 0 restores nothing of that kind, and a
        /// pointer of 5 visits slots 0 to 4 only.
        /// </summary>
        public int rollingstonepointer = 0;
        public int gravityfieldpointer = 0;
        public int BackdropPointer = 0;
        public int ObjectPointer = 0;
        public int TurretPointer = 0;
        public int RegionPointer = 0;
        public int SolderPointer = 0;

        public bool loadreq = false;

        public FontClass FontPack;
        public CameraClass Player1Camera;
        public PlayerClass Player1;
        public GameMouse gameMouse;
        public Rectangle ViewPort;
        PlayerIndex PlayerTwo = PlayerIndex.Two;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        public SpriteBatch gameBatch;
        public SpriteBatch guiBatch;

        public LevelData LevelSavingLoading;

        public GetDeviceClass DeviceHander;

        public ButtonHandlerClass ButtonHandler;
        public TextureList TexturePack;

        public PhysicsSimulator physicsSimulator;
        public InactivityController InactivControler;

        public SaveStru[] SaveData;
        public ProfileHandlerClass ProfileOne;
        public ProfileData ProflieSaving;
        public int NumberOfSaves;
        public OutputMSGClass OutputHandler;
        public MenuClass Menus;

        bool deleteobj = false;

        byte TypeSelected = 0;

        public GamePadState Pad1;
        public GamePadState Pad2;

        public GamePadState LastPad1;
        public GamePadState LastPad2;

        public KeyboardState kb;
        public KeyboardState lastkb;

        float MaxImpactSpeed = 0f;

        bool IsGettingKeyboardInput = false;
        bool SaveCompleate = false;
        bool WaitForUsrConfermation = false;
        string UsrPathname;
        string WaitForUsrPathName;

        public bool LoadFromFile = false;
        public bool DeleteFile = false;
        string[] filenames;
        bool LoadAMapFile = false;

        /// <summary>
        /// Live level objects. Each index lines up with the same index in the position, state and
        /// infection snapshot arrays below.
        /// </summary>
        public RollingStoneClass[] GameRollingStones = new RollingStoneClass[MaxRollingStones];

        public GravityFieldClass[] GameGravityFields = new GravityFieldClass[MaxGravityFields];
        public SwitchesClass[] GameSwitchs = new SwitchesClass[MaxSwitches];
        public TeliporterClass[] GameTeleporters = new TeliporterClass[MaxTeleporters];
        public backdropclass[] GameBackDrops = new backdropclass[MaxBackDrops];
        public GameObjectsClass[] GameObjects = new GameObjectsClass[MaxObjects];
        public Turretclass[] GameTurrets = new Turretclass[MaxTurrets];
        public RegionClass[] GameRegions = new RegionClass[MaxRegions];
        public EnimyPlayerClass[] GameSolders = new EnimyPlayerClass[MaxSolders];

        /// <summary>
        /// Only turret positions are kept. Both restore methods set rotation, linear velocity and
        /// angular velocity to zero instead of restoring them.
        /// </summary>
        public Vector2[] TurretPos = new Vector2[MaxTurrets];
        public Vector2[] CheckPointTurretPos = new Vector2[MaxTurrets];

        /// <summary>
        /// Level-start snapshot, indexed like GameObjects, GameSwitchs and GameGravityFields.
        /// LoadLevelStartData writes these values back into the bodies and flags.
        /// </summary>
        public Vector2[] GameObjectPos = new Vector2[MaxObjects];
        public float[] GameObjectRotatin = new float[MaxObjects];
        public float[] GameObjectRotatinspeed = new float[MaxObjects];
        public bool[] GameSwitchsActiveated = new bool[MaxSwitches];
        public bool[] GameGravityFieldsOn = new bool[MaxGravityFields];

        /// <summary>
        /// Checkpoint twins of the level-start arrays, read by LoadCheckPointData. Regions have
        /// only a checkpoint array, because a level-start restore sets every region's Activated to
        /// false.
        /// </summary>
        public Vector2[] CheckPointGameObjectPos = new Vector2[MaxObjects];
        public float[] CheckPointGameObjectRotatin = new float[MaxObjects];
        public float[] CheckPointGameObjectRotatinspeed = new float[MaxObjects];
        public bool[] CheckPointGameSwitchsActiveated = new bool[MaxSwitches];
        public bool[] CheckPointGameGravityFieldsOn = new bool[MaxGravityFields];
        public bool[] CheckPointRegionsActivated = new bool[MaxRegions];

        /// <summary>
        /// Checkpoint position and velocity of each rolling stone, indexed like GameRollingStones.
        /// </summary>
        public Vector2[] CheckPointRollingStonesPos = new Vector2[MaxRollingStones];
        public Vector2[] CheckPointRollingStonesVel = new Vector2[MaxRollingStones];

        /// <summary>
        /// Level-start position and velocity of each rolling stone. They are written back without a
        /// ResetDynamics call, unlike GameObjects.
        /// </summary>
        public Vector2[] RollingStonesPos = new Vector2[MaxRollingStones];
        public Vector2[] RollingStonesVel = new Vector2[MaxRollingStones];

        /// <summary>
        /// Infection levels restored into GameSolders. A value above 0 makes the restore set
        /// IsInfected to true; 0 or below sets it to false.
        /// </summary>
        public float[] CheckPointSolderInfection = new float[MaxSolders];
        public float[] SolderInfection = new float[MaxSolders];

        string GamerTagToRemove = "";
        string LevelToRemove = "";

        public Thread PhysicsWorkerThread;

        public Thread RendererThead;
        AutoResetEvent PhysicsStartThread = new AutoResetEvent(false);
        AutoResetEvent RenderStartThread = new AutoResetEvent(false);

        private bool Showing_Level_Editor_Help = false;
        private byte Current_Level_Editor_Help = 0;

        /// <summary>
        /// Both arrays have 15 entries, the same value TotalNumberOfCampaignLevels returns, and
        /// Initialize uses that property as its loop bound.
        /// </summary>
        public bool[] LockedLevelPuzzleMode = new bool[15];

        public bool[] CompleatedLevelPuzzelMode = new bool[15];

        /// <summary>
        /// Cleared to false for all 30 entries in Initialize.
        /// </summary>
        public bool[] LockedLevelSpeedRun = new bool[TotalNumberOfLevels];

        public Texture2D[] Hands = new Texture2D[2];

        public float viewtimer = 0f;

        public AnimatedTexture2D PlayerOneSprite;
        public AnimatedTexture2D PlayerOneGravityBendingSprite;
        public AnimatedTexture2D PlayerOneJumpAnimation;
        public float PlayerOneBendingTime = 0f;

        public Texture2D PlayerReciveDamage;

        public void InizializeSpeedRunData()
        {
            for (int i = 0; i < TotalNumberOfLevels * 2; i++)
            {
                for (int j = 0; j < MaxRecordedTimes; j++)
                {
                    
                }
            }
        }

        public byte TheCurrentCampaignLevel = 0;

        public bool isdieing = false;

        Rectangle dragarea = Rectangle.Empty;
        string xboxsubstring = "";

        Vector2 drawoffset = Vector2.Zero;

        public float PlayerGroundAngle = 0f;

        double Time_Since_Last_Player_Col = 0;

        bool Movingview = false;

        bool retry = false;
        bool restart = false;
        bool exitgame = false;
        int filenumberselected = 0;
        int filenameoffset = 0;

        public Viewport RenderViewport;

        public SoundSystem Soundsystem;

        float playerangle = 0f;

        public bool PlayerOneBendingGravity = false;

        public bool HeighjumpMode = false;
        public float MaxHeight = 0;
        public float CurrentHeight = 0;

        public bool LongJumpMode = false;
        public float CurrentLength = 0f;

        public bool HammerThrough = false;
        public float CurrentDistance = 0f;

        public Texture2D PadLockIcon;
        public Texture2D TickIcon;
        public SpriteEffects Playereffect = SpriteEffects.None;
        bool PrintScreenMode = false;

        public string Storage_Loc;
        public int CurrentSaveingNumber = 0;
        public bool AdminMode = false;
        byte adminmodecounter = 0;
        long ScoreToRemover = 0;

        /// <summary>
        /// Allocates the score arrays, creates the graphics device manager and content manager, and
        /// adds components before Initialize runs. Components added here are initialized when
        /// base.Initialize is called.
        /// </summary>
        public Game1()
        {
            // Forty slots each, set to 0 one by one.
            PersonalBestTimes = new long[40];
            LastAttempt = new long[40];
            for (int i = 0; i < 40; i++)
            {
                PersonalBestTimes[i] = 0;
                LastAttempt[i] = 0;
            }
            InizializeSpeedRunData();
            
            // The preferred size only takes effect when the device is created. Initialize later
            // reads 1280 back from PreferredBackBufferWidth to compute Zoom.
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // Replaces the default content manager with one rooted at "Content"; every
            // Content.Load path in LoadContent is relative to that folder.
            Content = new ContentManager(Services);
            Content.RootDirectory = "Content";

            Components.Add(new GamerServicesComponent(this));

            // Kept in GloableScores as well as in Components, so game code can reach the highscore
            // component directly.
            GloableScores = new HighscoreComponent(this, null, "Gravity", this);
            Components.Add(GloableScores);

            // The level data object starts out pointing at the blank campaign map path.
            LevelSavingLoading = new LevelData(this, "Content\\levels\\campagn\\blank.map");

            DeviceHander = new GetDeviceClass(Content, null, this);

            // Three save slots; each entry is null until something fills it.
            SaveData = new SaveStru[3];
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The double semicolon is an empty statement and has no effect.
            for (int i = 0; i < MaxGravityFieldEmitters; i++)
            {
                GravMod[i] = new ProjectMercury.Modifiers.LinearGravityModifier(); ;
            }

            // Gravity of 9.81 on positive Y, the same vector as NormalGravity. In XNA screen
            // space, positive Y points down.
            physicsSimulator = new PhysicsSimulator(new Vector2(0.0f,9.81f));

            // The inactivity controller is bound to the same simulator and enabled with the
            // settings shown.
            InactivControler = new InactivityController(physicsSimulator);
            InactivControler.ActivationDistance = 780000;
            InactivControler.MaxIdleTime = 1000f;
            InactivControler.Enabled = true;

            ViewPort = new Rectangle(0, 0, 1280, 720);

            // With the preferred width of 1280 this gives 1280 / 1280 = 1.0, so no scaling; a
            // width of 1920 would give 1.5.
            Zoom = (float)graphics.PreferredBackBufferWidth / 1280f;

            // Read after the graphics device exists, since GraphicsDevice is only usable once the
            // device is created.
            RenderViewport = GraphicsDevice.Viewport;

            // Runs TotalNumberOfCampaignLevels (15) times, exactly the length of both puzzle-mode
            // arrays, so no index goes out of range.
            for (int i = 0; i < TotalNumberOfCampaignLevels; i++)
            {
                LockedLevelPuzzleMode[i] = false;
                CompleatedLevelPuzzelMode[i] = false;
            }

            // After the clearing loop, entry 0 is the only one left true.
            LockedLevelPuzzleMode[0] = true;

            for (int i = 0; i < TotalNumberOfLevels; i++)
            {
                LockedLevelSpeedRun[i] = false;
            }

            // Called last, so components initialize after the simulator and level flags are in
            // place. In XNA, base.Initialize also triggers LoadContent.
            base.Initialize();
        }

        public Vector2 NormalGravity = new Vector2(0f, 9.81f);

        public int ContiuneSlot = -1;

        public float viewoffset = 0f;

        public bool drawStats = true;

        public void SetTokens()
        {
  
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Runs once, after Initialize has created the graphics device. Later objects such as
            // Player1, Menus and OutputHandler depend on Content, FontPack and the emitters loaded
            // here.
            MessageBoxHander = new MessageBoxClass(Content);

            PadLockIcon = Content.Load<Texture2D>("imgs\\gui\\padlock");
            TickIcon = Content.Load<Texture2D>("imgs\\gui\\tick");
            ControlerTexture = Content.Load<Texture2D>("imgs\\gui\\controles");

            // Each AnimatedTexture2D gets a sheet, a frame count and a timing value: 8 frames at
            // 1000, 2 at 50 and 4 at 150.
            PlayerOneSprite = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\mobs\\playeranimation"), 8, 1000f);
            PlayerOneGravityBendingSprite = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\mobs\\gravitybendinganimation"), 2, 50f);
            PlayerOneJumpAnimation = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\mobs\\jumpani"), 4, 150f);

            Hands[0] = Content.Load<Texture2D>("imgs\\mobs\\hand01");
            Hands[1] = Content.Load<Texture2D>("imgs\\mobs\\hand02");

            Soundsystem = new SoundSystem(Content);

            ProfileOne = new ProfileHandlerClass(this);
            ProflieSaving = new ProfileData(this);

            spriteBatch = new SpriteBatch(GraphicsDevice);
            gameBatch = new SpriteBatch(GraphicsDevice);
            guiBatch = new SpriteBatch(GraphicsDevice);

            Player1Camera = new CameraClass(Vector2.Zero, ViewPort);

            // These emitters come from static BuildEmiters members. Each one gets its texture
            // before Initialise is called on it.
            TurretParticalRing = BuildEmiters.TurretEmitter;
            TurretParticalRing.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            TurretParticalRing.Initialise();

            LinearGravityModifier GravityMod = new LinearGravityModifier();
            GravityMod.Gravity = new Vector2(300, 300);

            SelectionEmitter = BuildEmiters.lineemitter;
            SelectionEmitter.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            SelectionEmitter.Initialise();

            ForceEmitter = BuildEmiters.forceemitter;
            ForceEmitter.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            ForceEmitter.Initialise();

            // Unlike the ones above, the teleporter and checkpoint emitters are loaded as content
            // assets rather than taken from BuildEmiters.
            TeleporterEmitter = Content.Load<RectEmitter>("particals\\teleportereffect");
            TeleporterEmitter.ParticleTexture = Content.Load<Texture2D>("Particals\\Particle006");
            TeleporterEmitter.Initialise();

            CheckPointEmitter = Content.Load<ConeEmitter>("particals\\checkpoint");
            CheckPointEmitter.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            CheckPointEmitter.Initialise();

            // BuildEmiters.Create runs before the loops that follow read
            // BuildEmiters.GravityFieldEmiters and CircleGravityFieldEmitters.
            BuildEmiters.Create();

            // Sets the texture on the first MaxGravityFieldEmitters (10) entries of each emitter
            // array and initialises them.
            for (int i = 0; i < MaxGravityFieldEmitters; i++)
            {
                BuildEmiters.GravityFieldEmiters[i].ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
                BuildEmiters.GravityFieldEmiters[i].Initialise();
            }

            for (int i = 0; i < MaxGravityFieldEmitters; i++)
            {
                BuildEmiters.CircleGravityFieldEmitters[i].ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
                BuildEmiters.CircleGravityFieldEmitters[i].Initialise();
            }

            gameMouse = new GameMouse(this);

            TexturePack = new TextureList(this);

            ButtonHandler = new ButtonHandlerClass(this);

            FontPack = new FontClass(Content);

            tilesafearea = Content.Load<Texture2D>("imgs\\gui\\tilesafearea");

             buttonA = Content.Load<Texture2D>("imgs\\buttons\\buttona");
            buttonB = Content.Load<Texture2D>("imgs\\buttons\\buttonb");
            buttonX = Content.Load<Texture2D>("imgs\\buttons\\buttonX");
            buttonY = Content.Load<Texture2D>("imgs\\buttons\\buttonY");

            SwitchTexture = Content.Load<Texture2D>("imgs\\objs\\switch");
            SwitchTextureOn = Content.Load<Texture2D>("imgs\\objs\\switchon");
            TeleporterTexture = Content.Load<Texture2D>("imgs\\objs\\teleporter");
            TeleporterOffTexture = Content.Load<Texture2D>("imgs\\objs\\teleporteroff");
            Player1StartLocTexture = Content.Load<Texture2D>("imgs\\gui\\player1start");
            Player2StartLocTexture = Content.Load<Texture2D>("imgs\\gui\\player2start");

            // Created after TexturePack, ButtonHandler and FontPack. It receives this game
            // instance, so it can reach those members.
            Player1 = new PlayerClass(Vector2.Zero, 30,
                Content.Load<Texture2D>("imgs\\mobs\\player"), this);

            dottexture = Content.Load<Texture2D>("imgs\\gui\\dot");

            GravityFieldCirclueTexture = Content.Load<Texture2D>("imgs\\gui\\circulorfield");

            Menus = new MenuClass(this);

            OutputHandler = new OutputMSGClass(FontPack.DebugFont, new Vector2(100, 300));

            // The particle renderer needs the graphics device service before LoadContent is called
            // on it.
            SpriteBatchRender = new ProjectMercury.Renderers.SpriteBatchRenderer();
            SpriteBatchRender.GraphicsDeviceService = graphics;
            SpriteBatchRender.LoadContent(this.Content);

            Soundsystem.setmode("menu");

            RsLib.FadeTexture = Content.Load<Texture2D>("imgs\\gui\\black");

            PlayerReciveDamage = Content.Load<Texture2D>("imgs\\mobs\\damage");

            // Started only after every texture, emitter and Player1 above exist. As a background
            // thread, it does not keep the process alive after the game exits.
            PhysicsWorkerThread = new Thread(PhysicsThread);
            PhysicsWorkerThread.IsBackground = true;
            PhysicsWorkerThread.Start();

            // Sign-in and sign-out events are attached after the physics thread has started.
            ProfileOne.SignedIn += new ProfileHandlerClass.SignIn(this.OnSignIn);
            ProfileOne.SignedOut += new ProfileHandlerClass.SignOut(this.OnSignOut);

            base.LoadContent();

        }

        protected override void UnloadContent()
        {
            // The physics thread is a background thread, so it ends with the process.
        }

        /// <summary>
        /// Does no resetting itself. It raises _Thread_LoadLevelStart for whatever polls the flag
        /// and clears GotCheckPoint right away, so a later death no longer counts a checkpoint.
        /// </summary>
        public void LoadLevelStart()
        {
            _Thread_LoadLevelStart = true;
            this.GotCheckPoint = false;
        }

        /// <summary>
        /// Puts the level back into the state held in the level-start arrays: player position,
        /// velocity, full health and stamina, objects, switches, fields, stones, turrets and
        /// soldiers. Every region is set to not activated. The flag is cleared first.
        /// </summary>
        void LoadLevelStartData()
        {
            _Thread_LoadLevelStart = false;
            OutputHandler.Clear();
            GotCheckPoint = false;
            // Player1StartLoc is the level's stored start position.
            Player1.body.Position = Player1StartLoc;
            Player1.body.LinearVelocity = Vector2.Zero;
            Player1.Helth = Player1.MaxHelth;
            Player1.Staminer = Player1.MaxStaminer;

            // ResetDynamics comes before the new position, rotation and spin are set, so they are
            // applied to a body whose dynamics have just been reset.
            for (int i = 0; i < ObjectPointer; i++)
            {
                if (GameObjects[i] != null)
                {
                    GameObjects[i].body.ResetDynamics();

                    GameObjects[i].body.Position = GameObjectPos[i];
                    GameObjects[i].body.Rotation = GameObjectRotatin[i];
                    GameObjects[i].body.AngularVelocity = GameObjectRotatinspeed[i];
                }
            }

            // LastState is copied from the restored Activated, so both match before Reset runs.
            for (int i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] != null)
                {
                    GameSwitchs[i].Activated = GameSwitchsActiveated[i];
                    GameSwitchs[i].LastState = GameSwitchs[i].Activated;
                    GameSwitchs[i].Reset();
                }
            }

            // Only the on flag is restored; no other field state is touched.
            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] != null)
                {
                    GameGravityFields[i].on = GameGravityFieldsOn[i];
                }
            }

            for (int i = 0; i < rollingstonepointer; i++)
            {
                if (GameRollingStones[i] != null)
                {
                    GameRollingStones[i].body.Position = RollingStonesPos[i];
                    GameRollingStones[i].body.LinearVelocity = RollingStonesVel[i];
                }
            }

            // Regions are always cleared here, not restored from a snapshot.
            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] != null)
                {
                    GameRegions[i].Activated = false;
                }
            }

            // Turret guns go back to the stored position with zero rotation and no motion. Reset
            // runs after the body values are set.
            for (int i = 0; i < TurretPointer; i++)
            {
                if (GameTurrets[i] != null)
                {
                    GameTurrets[i].TurretGunBody.Position = TurretPos[i];
                    GameTurrets[i].TurretGunBody.LinearVelocity = Vector2.Zero;
                    GameTurrets[i].TurretGunBody.Rotation = 0f;
                    GameTurrets[i].TurretGunBody.AngularVelocity = 0f;
                    GameTurrets[i].Reset();

                }
            }

            // The IsInfected test reads InfectionLevel after Reset has run. For example, a stored
            // 0.5 gives true and a stored 0 gives false.
            for (int i = 0; i < SolderPointer; i++)
            {
                if (GameSolders[i] != null)
                {
                    GameSolders[i].InfectionLevel = SolderInfection[i];
                    GameSolders[i].Reset();
                    if (GameSolders[i].InfectionLevel > 0)
                    {
                        GameSolders[i].IsInfected = true;
                    }
                    else
                    {
                        GameSolders[i].IsInfected = false;
                    }

                }
            }

            // Outside GameMode, CurrentTimeRun keeps whatever value it had.
            if (GameMode)
            {
                CurrentTimeRun = TimeSpan.Zero;
            }

            // Movement is re-enabled and the body is switched on last, after every object is back
            // in place.
            Player1.CanMove = true;
            
            Player1.body.LinearVelocity = Vector2.Zero;
            Player1.body.Enabled = true;
        }

        /// <summary>
        /// Like LoadLevelStart, it only raises a flag. It does not touch GotCheckPoint.
        /// </summary>
        public void LoadCheckPointLoc()
        {
            _Thread_LoadCheckPoint = true;
        }

        /// <summary>
        /// Checkpoint counterpart of LoadLevelStartData. It reads the CheckPoint* arrays, restores
        /// regions from their snapshot instead of clearing them, and resumes the run timer from
        /// MemCurrentTimeRun.
        /// </summary>
        void LoadCheckPointData()
        {
            _Thread_LoadCheckPoint = false;
            // The player body's dynamics are reset here, which the level-start restore does not
            // do.
            Player1.body.ResetDynamics();
            Player1.body.Position = CheckPointPlayer1StartLoc;
            Player1.body.LinearVelocity = Vector2.Zero;
            // Setting health to MaxHelth is overridden at the end of the method by
            // checkpointhelth.
            Player1.Helth = Player1.MaxHelth;

            for (int i = 0; i < ObjectPointer; i++)
            {
                if (GameObjects[i] != null)
                {
                    GameObjects[i].body.ResetDynamics();

                    GameObjects[i].body.Position = CheckPointGameObjectPos[i];
                    GameObjects[i].body.Rotation = CheckPointGameObjectRotatin[i];
                    GameObjects[i].body.AngularVelocity = CheckPointGameObjectRotatinspeed[i];
                }
            }

            for (int i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] != null)
                {
                    GameSwitchs[i].Activated = CheckPointGameSwitchsActiveated[i];
                    GameSwitchs[i].LastState = CheckPointGameSwitchsActiveated[i];
                    GameSwitchs[i].Reset();
                }
            }

            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] != null)
                {
                    GameGravityFields[i].on = CheckPointGameGravityFieldsOn[i];
                }
            }

            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] != null)
                {
                    GameRegions[i].Activated = CheckPointRegionsActivated[i];
                }
            }

            for (int i = 0; i < rollingstonepointer; i++)
            {
                if (GameRollingStones[i] != null)
                {
                    GameRollingStones[i].body.Position = CheckPointRollingStonesPos[i];
                    GameRollingStones[i].body.LinearVelocity = CheckPointRollingStonesVel[i];
                }
            }

            for (int i = 0; i < TurretPointer; i++)
            {
                if (GameTurrets[i] != null)
                {
                    GameTurrets[i].TurretGunBody.Position = CheckPointTurretPos[i];
                    GameTurrets[i].TurretGunBody.LinearVelocity = Vector2.Zero;
                    GameTurrets[i].TurretGunBody.Rotation = 0f;
                    GameTurrets[i].TurretGunBody.AngularVelocity = 0f;
                    GameTurrets[i].Reset();

                }
            }

            for (int i = 0; i < SolderPointer; i++)
            {
                if (GameSolders[i] != null)
                {
                    GameSolders[i].InfectionLevel = CheckPointSolderInfection[i];
                    GameSolders[i].Reset();
                    if (GameSolders[i].InfectionLevel > 0)
                    {
                        GameSolders[i].IsInfected = true;
                    }
                    else
                    {
                        GameSolders[i].IsInfected = false;
                    }
                }
            }

            // Restores the run time saved with the checkpoint instead of zeroing it, whatever
            // GameMode is.
            CurrentTimeRun = MemCurrentTimeRun;

            Player1.CanMove = true;

            Player1.body.LinearVelocity = Vector2.Zero;
            // Health and stamina end up as the values stored with the checkpoint, not the
            // maximums.
            Player1.Helth = checkpointhelth;
            Player1.Staminer = checkpointstaminer;
        }

        /// <summary>
        /// Raises the request to record a fresh level-start snapshot and drops any current
        /// checkpoint by clearing GotCheckPoint.
        /// </summary>
        public void CreateLevelStart()
        {
            _Thread_CreateLevelStart = true;
            this.GotCheckPoint = false;
        }
    }
}
