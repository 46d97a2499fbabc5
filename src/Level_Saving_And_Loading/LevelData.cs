// Level maps: LevelData queues map loads and saves for the physics thread
// (Game1.PhysicsThreadAndEditorItems.cs), and reads and writes the map files. A map is XML written
// by XmlSerializer (as ProfileData.cs saves progress): the start locations and every filled slot
// of Game1's entity arrays, at its index.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;
using The_Gravity_Effect_2_The_Rise_Of_The;

namespace Level_Saving_And_Loading
{
    /// <summary>
    /// Shipped maps are read from the program's folder, user maps from the storage device's
    /// "Levels" container. It is a game component because the entities are rebuilt on the main
    /// thread (in Update, a few a frame): their constructors read texture pixels, which MonoGame
    /// allows only there. The physics thread waits for that while the loading screen shows
    /// PercentCompleate.
    /// </summary>
    public class LevelData : GameComponent
    {
        /// <summary>
        /// How far the current load is, 0 to 100.
        /// </summary>
        public float PercentCompleate = 100;

        private const int BuildStepsPerFrame = 20;

        private Game1 parent;
        private string BlankMapPath;
        private bool LoadFromStorageDevice;
        private bool ClearOnly;
        private Thread MainThread;

        private readonly object BuildLock = new object();
        private List<Action> BuildSteps;
        private int BuildStepsDone;
        private Exception BuildError;
        private AutoResetEvent BuildFinished = new AutoResetEvent(false);

        /// <param name="blankmap">The shipped map a new level starts from.</param>
        public LevelData(Game1 theparent, string blankmap)
            : base(theparent)
        {
            parent = theparent;
            BlankMapPath = blankmap;
            MainThread = Thread.CurrentThread;
            parent.Components.Add(this);
        }

        /// <summary>
        /// Asks the physics thread to load a map. An empty path starts a new level from the blank
        /// map; fromStorageDevice reads a user map (a file name in the "Levels" container) rather
        /// than a shipped one; clear only empties the level and reads nothing (MenuClass.ClearMenu).
        /// </summary>
        public void Load(string path, bool fromStorageDevice, bool clear)
        {
            LoadFromStorageDevice = fromStorageDevice;
            ClearOnly = clear;
            PercentCompleate = 0;
            parent._Thread_Physics_SavePath = path;
            parent._Thread_Physics_LoadMapRequest = true;
        }

        /// <summary>
        /// Asks the physics thread to save the level under this file name in the "Levels" container.
        /// </summary>
        public void Save(string name)
        {
            parent._Thread_Physics_SavePath = name;
            parent._Thread_Physics_SaveMapRequest = true;
        }

        /// <summary>
        /// Runs on the physics thread. The map is read before the current level is torn down, so a
        /// map that cannot be read leaves the level as it was.
        /// </summary>
        public void LoadLevel(string path, StorageDevice device)
        {
            parent._Thread_Physics_LoadMapRequest = false;
            PercentCompleate = 0;

            string file = null;
            MapData map = null;
            if (!ClearOnly)
            {
                if (string.IsNullOrEmpty(path))
                {
                    file = ShippedPath(BlankMapPath);
                }
                else if (LoadFromStorageDevice)
                {
                    StorageContainer container = device.OpenContainer("Levels");
                    file = Path.Combine(container.Path, path);
                    container.Dispose();
                }
                else
                {
                    file = ShippedPath(path);
                }
                using (FileStream stream = File.Open(file, FileMode.Open, FileAccess.Read))
                {
                    map = (MapData)new XmlSerializer(typeof(MapData)).Deserialize(stream);
                }
            }
            PercentCompleate = 5;

            ClearLevel();
            parent._currentfilepath = file;
            PercentCompleate = 10;
            if (map == null)
            {
                PercentCompleate = 100;
                return;
            }

            List<Action> steps = new List<Action>();
            foreach (MapObject item in map.Objects)
            {
                steps.Add(() => BuildObject(item));
            }
            foreach (MapStone item in map.RollingStones)
            {
                steps.Add(() => Fill(parent.GameRollingStones, item.Slot, new RollingStoneClass(parent, new Vector2(item.X, item.Y)), ref parent.rollingstonepointer));
            }
            foreach (MapSoldier item in map.Soldiers)
            {
                steps.Add(() => Fill(parent.GameSolders, item.Slot, new EnimyPlayerClass(parent, new Vector2(item.X, item.Y)), ref parent.SolderPointer));
            }
            foreach (MapBackdrop item in map.Backdrops)
            {
                steps.Add(() => BuildBackdrop(item));
            }
            foreach (MapField item in map.GravityFields)
            {
                steps.Add(() => BuildField(item));
            }
            foreach (MapSwitch item in map.Switches)
            {
                steps.Add(() => BuildSwitch(item));
            }
            foreach (MapTeleporter item in map.Teleporters)
            {
                steps.Add(() => BuildTeleporter(item));
            }
            foreach (MapTurret item in map.Turrets)
            {
                steps.Add(() => BuildTurret(item));
            }
            foreach (MapRegion item in map.Regions)
            {
                steps.Add(() => BuildRegion(item));
            }

            if (Thread.CurrentThread == MainThread)
            {
                foreach (Action step in steps)
                {
                    step();
                }
            }
            else
            {
                lock (BuildLock)
                {
                    BuildError = null;
                    BuildStepsDone = 0;
                    BuildSteps = steps;
                }
                BuildFinished.WaitOne();
                if (BuildError != null)
                {
                    throw new InvalidOperationException("The map could not be built.", BuildError);
                }
            }

            parent.Player1StartLoc = new Vector2(map.Player1X, map.Player1Y);
            parent.HaveStartLocPlayer1 = map.HavePlayer1;
            parent.Player2StartLoc = new Vector2(map.Player2X, map.Player2Y);
            parent.HaveStartLocPlayer2 = map.HavePlayer2;
            PercentCompleate = 100;
        }

        /// <summary>
        /// Runs on the physics thread: writes the level to the "Levels" container.
        /// </summary>
        public void SaveLevel(string name, StorageDevice device)
        {
            parent._Thread_Physics_SaveMapRequest = false;

            MapData map = new MapData();
            map.Player1X = parent.Player1StartLoc.X;
            map.Player1Y = parent.Player1StartLoc.Y;
            map.HavePlayer1 = parent.HaveStartLocPlayer1;
            map.Player2X = parent.Player2StartLoc.X;
            map.Player2Y = parent.Player2StartLoc.Y;
            map.HavePlayer2 = parent.HaveStartLocPlayer2;

            for (int i = 0; i < parent.GameObjects.Length; i++)
            {
                GameObjectsClass obj = parent.GameObjects[i];
                if (obj != null)
                {
                    MapObject item = new MapObject();
                    item.Slot = i;
                    item.X = obj.body.Position.X;
                    item.Y = obj.body.Position.Y;
                    item.Rotation = obj.body.Rotation;
                    item.Static = obj.body.IsStatic;
                    item.Image = obj.imgid;
                    item.Shape = obj.type;
                    item.Friction = obj.Col.FrictionCoefficient;
                    item.Restitution = obj.Col.RestitutionCoefficient;
                    item.Mass = obj.body.Mass;
                    item.Tag = obj.Col.Tag as string;
                    foreach (FixedRevoluteJoint joint in parent.physicsSimulator.JointList.ToArray())
                    {
                        if (joint.Body == obj.body)
                        {
                            item.Pinned = true;
                            item.PinX = joint.Anchor.X;
                            item.PinY = joint.Anchor.Y;
                        }
                    }
                    map.Objects.Add(item);
                }
            }
            for (int i = 0; i < parent.GameRollingStones.Length; i++)
            {
                if (parent.GameRollingStones[i] != null)
                {
                    map.RollingStones.Add(new MapStone { Slot = i, X = parent.GameRollingStones[i].body.Position.X, Y = parent.GameRollingStones[i].body.Position.Y });
                }
            }
            for (int i = 0; i < parent.GameSolders.Length; i++)
            {
                if (parent.GameSolders[i] != null)
                {
                    map.Soldiers.Add(new MapSoldier { Slot = i, X = parent.GameSolders[i].Pos.X, Y = parent.GameSolders[i].Pos.Y });
                }
            }
            for (int i = 0; i < parent.GameBackDrops.Length; i++)
            {
                backdropclass drop = parent.GameBackDrops[i];
                if (drop != null)
                {
                    map.Backdrops.Add(new MapBackdrop { Slot = i, X = drop.Pos.X, Y = drop.Pos.Y, Layer = drop.Layer, Image = drop.imgid, Rotation = drop.Rotation, LockX = drop.LockXAxis, LockY = drop.LockYAxis });
                }
            }
            for (int i = 0; i < parent.GameGravityFields.Length; i++)
            {
                GravityFieldClass field = parent.GameGravityFields[i];
                if (field != null)
                {
                    map.GravityFields.Add(new MapField
                    {
                        Slot = i, X = field.rect.X, Y = field.rect.Y, Width = field.rect.Width, Height = field.rect.Height,
                        GravityX = field.gravity.X, GravityY = field.gravity.Y, On = field.on, Strength = field.Strength,
                        RectField = field.RectField, RotateCam = field.RotateCam
                    });
                }
            }
            for (int i = 0; i < parent.GameSwitchs.Length; i++)
            {
                SwitchesClass sw = parent.GameSwitchs[i];
                if (sw != null)
                {
                    map.Switches.Add(new MapSwitch { Slot = i, X = sw.body.Position.X, Y = sw.body.Position.Y, Rotation = sw.body.Rotation, Timer = sw.timer, StayOn = sw.StayOn, Pan = sw.Pan, Field = sw.gravityfieldid });
                }
            }
            for (int i = 0; i < parent.GameTeleporters.Length; i++)
            {
                TeliporterClass tel = parent.GameTeleporters[i];
                if (tel != null)
                {
                    map.Teleporters.Add(new MapTeleporter { Slot = i, X = tel.Rect.X, Y = tel.Rect.Y, Width = tel.Rect.Width, Height = tel.Rect.Height, Link = tel.LinkToTeliporter });
                }
            }
            for (int i = 0; i < parent.GameTurrets.Length; i++)
            {
                if (parent.GameTurrets[i] != null)
                {
                    map.Turrets.Add(new MapTurret { Slot = i, X = parent.GameTurrets[i].TurretGunBody.Position.X, Y = parent.GameTurrets[i].TurretGunBody.Position.Y, TargetArea = parent.GameTurrets[i].TargetArea });
                }
            }
            for (int i = 0; i < parent.GameRegions.Length; i++)
            {
                RegionClass region = parent.GameRegions[i];
                if (region != null)
                {
                    map.Regions.Add(new MapRegion { Slot = i, X = region.Rect.X, Y = region.Rect.Y, Width = region.Rect.Width, Height = region.Rect.Height, Type = region.Type, Id = region.idnumber });
                }
            }

            StorageContainer container = device.OpenContainer("Levels");
            string filename = Path.Combine(container.Path, name);
            container.Dispose();
            using (FileStream stream = File.Open(filename, FileMode.Create))
            {
                new XmlSerializer(typeof(MapData)).Serialize(stream, map);
            }
        }

        /// <summary>
        /// Main thread: builds the next few entities of a load the physics thread waits on.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            lock (BuildLock)
            {
                if (BuildSteps == null)
                {
                    return;
                }
                try
                {
                    for (int i = 0; i < BuildStepsPerFrame && BuildStepsDone < BuildSteps.Count; i++)
                    {
                        BuildSteps[BuildStepsDone]();
                        BuildStepsDone++;
                    }
                }
                catch (Exception e)
                {
                    BuildError = e;
                }
                PercentCompleate = 10 + 90f * BuildStepsDone / BuildSteps.Count;
                if (BuildError != null || BuildStepsDone == BuildSteps.Count)
                {
                    BuildSteps = null;
                    BuildFinished.Set();
                }
            }
        }

        /// <summary>
        /// Takes every entity out of the simulator and the arrays, and resets the start markers.
        /// </summary>
        private void ClearLevel()
        {
            PhysicsSimulator sim = parent.physicsSimulator;
            for (int i = 0; i < parent.GameObjects.Length; i++)
            {
                if (parent.GameObjects[i] != null)
                {
                    foreach (FixedRevoluteJoint joint in sim.JointList.ToArray())
                    {
                        if (joint.Body == parent.GameObjects[i].body)
                        {
                            sim.Remove(joint);
                        }
                    }
                    sim.Remove(parent.GameObjects[i].body);
                    sim.Remove(parent.GameObjects[i].Col);
                }
            }
            for (int i = 0; i < parent.GameRollingStones.Length; i++)
            {
                if (parent.GameRollingStones[i] != null)
                {
                    sim.Remove(parent.GameRollingStones[i].body);
                    sim.Remove(parent.GameRollingStones[i].Col);
                }
            }
            for (int i = 0; i < parent.GameSwitchs.Length; i++)
            {
                if (parent.GameSwitchs[i] != null)
                {
                    sim.Remove(parent.GameSwitchs[i].body);
                    sim.Remove(parent.GameSwitchs[i].Col);
                }
            }
            for (int i = 0; i < parent.GameTurrets.Length; i++)
            {
                Turretclass turret = parent.GameTurrets[i];
                if (turret != null)
                {
                    for (int j = 0; j < turret.Bullets.Length; j++)
                    {
                        if (turret.Bullets[j] != null)
                        {
                            sim.Remove(turret.Bullets[j].body);
                            sim.Remove(turret.Bullets[j].Col);
                        }
                    }
                    sim.Remove(turret.TurretGunBody);
                    sim.Remove(turret.TurretGunCol);
                }
            }

            Array.Clear(parent.GameObjects, 0, parent.GameObjects.Length);
            Array.Clear(parent.GameRollingStones, 0, parent.GameRollingStones.Length);
            Array.Clear(parent.GameSolders, 0, parent.GameSolders.Length);
            Array.Clear(parent.GameBackDrops, 0, parent.GameBackDrops.Length);
            Array.Clear(parent.GameGravityFields, 0, parent.GameGravityFields.Length);
            Array.Clear(parent.GameSwitchs, 0, parent.GameSwitchs.Length);
            Array.Clear(parent.GameTeleporters, 0, parent.GameTeleporters.Length);
            Array.Clear(parent.GameTurrets, 0, parent.GameTurrets.Length);
            Array.Clear(parent.GameRegions, 0, parent.GameRegions.Length);
            parent.ObjectPointer = 0;
            parent.rollingstonepointer = 0;
            parent.SolderPointer = 0;
            parent.BackdropPointer = 0;
            parent.gravityfieldpointer = 0;
            parent.SwitchPointer = 0;
            parent.TeleporterPointer = 0;
            parent.TurretPointer = 0;
            parent.RegionPointer = 0;

            parent.Player1StartLoc = Vector2.Zero;
            parent.Player2StartLoc = Vector2.Zero;
            parent.HaveStartLocPlayer1 = false;
            parent.HaveStartLocPlayer2 = false;
            parent.GotCheckPoint = false;
        }

        /// <summary>
        /// Puts an entity in its slot and grows the array's pointer to cover it.
        /// </summary>
        private static void Fill<T>(T[] array, int slot, T item, ref int pointer)
        {
            array[slot] = item;
            if (pointer < slot + 1)
            {
                pointer = slot + 1;
            }
        }

        /// <summary>
        /// The settings AddObject gives (Game1.PhysicsThreadAndEditorItems.cs), then the values the
        /// editor changes.
        /// </summary>
        private void BuildObject(MapObject item)
        {
            Texture2D sprite = parent.TexturePack.Textures[item.Image];
            GameObjectsClass obj = new GameObjectsClass(new Vector2(item.X, item.Y), 10, item.Rotation, item.Static, sprite, true, item.Image, item.Shape, parent);
            if (item.Pinned)
            {
                JointFactory.Instance.CreateFixedRevoluteJoint(parent.physicsSimulator, obj.body, new Vector2(item.PinX, item.PinY));
            }
            obj.body.LinearDragCoefficient = 0.1f;
            obj.body.RotationalDragCoefficient = 1.0f;
            obj.Col.FrictionCoefficient = item.Friction;
            obj.Col.RestitutionCoefficient = item.Restitution;
            if (item.Tag != null)
            {
                obj.Col.Tag = item.Tag;
            }
            // A map that gives no mass gets AddObject's: the area over 150, rounded.
            obj.body.Mass = item.Mass > 0 ? item.Mass : (float)Math.Round((obj.size.X * obj.size.Y) / 150);
            obj.body.MomentOfInertia = (obj.body.Mass * ((obj.size.X * obj.size.X) + (obj.size.Y * obj.size.Y))) / 12;
            Fill(parent.GameObjects, item.Slot, obj, ref parent.ObjectPointer);
        }

        private void BuildBackdrop(MapBackdrop item)
        {
            backdropclass drop = new backdropclass(item.Layer, new Vector2(item.X, item.Y), item.Image);
            drop.Rotation = item.Rotation;
            drop.LockXAxis = item.LockX;
            drop.LockYAxis = item.LockY;
            Fill(parent.GameBackDrops, item.Slot, drop, ref parent.BackdropPointer);
        }

        private void BuildField(MapField item)
        {
            GravityFieldClass field = new GravityFieldClass(new Rectangle(item.X, item.Y, item.Width, item.Height), new Vector2(item.GravityX, item.GravityY), item.On);
            field.Strength = item.Strength;
            field.RectField = item.RectField;
            field.RotateCam = item.RotateCam;
            Fill(parent.GameGravityFields, item.Slot, field, ref parent.gravityfieldpointer);
        }

        private void BuildSwitch(MapSwitch item)
        {
            SwitchesClass sw = new SwitchesClass(parent, new Vector2(item.X, item.Y), item.Rotation);
            sw.timer = item.Timer;
            sw.StayOn = item.StayOn;
            sw.Pan = item.Pan;
            sw.gravityfieldid = item.Field;
            Fill(parent.GameSwitchs, item.Slot, sw, ref parent.SwitchPointer);
        }

        private void BuildTeleporter(MapTeleporter item)
        {
            TeliporterClass tel = new TeliporterClass(new Rectangle(item.X, item.Y, item.Width, item.Height), parent);
            tel.SetLinkTo(item.Link);
            Fill(parent.GameTeleporters, item.Slot, tel, ref parent.TeleporterPointer);
        }

        private void BuildTurret(MapTurret item)
        {
            Turretclass turret = new Turretclass(parent, new Vector2(item.X, item.Y));
            turret.TargetArea = item.TargetArea;
            Fill(parent.GameTurrets, item.Slot, turret, ref parent.TurretPointer);
        }

        private void BuildRegion(MapRegion item)
        {
            RegionClass region = new RegionClass(item.Type, new Vector2(item.X + item.Width / 2, item.Y + item.Height / 2), parent);
            region.Rect = new Rectangle(item.X, item.Y, item.Width, item.Height);
            region.idnumber = item.Id;
            Fill(parent.GameRegions, item.Slot, region, ref parent.RegionPointer);
        }

        /// <summary>
        /// The file a shipped map's path names. Callers spell the same folders with different case
        /// and with '\' (content\Levels\Campagn, Content\levels\campagn, level3.map), so each part is
        /// matched against the folder's entries whatever its case, from the program's folder (or
        /// from the root of a full path). A path that matches nothing is returned as it is.
        /// </summary>
        private static string ShippedPath(string path)
        {
            string name = path.Replace('\\', '/');
            string start = AppContext.BaseDirectory;
            if (Path.IsPathRooted(name))
            {
                start = Path.GetPathRoot(name);
                name = name.Substring(start.Length);
            }
            string[] parts = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return FindPath(start, parts, 0) ?? Path.Combine(start, name);
        }

        private static string FindPath(string folder, string[] parts, int index)
        {
            if (index == parts.Length)
            {
                return File.Exists(folder) ? folder : null;
            }
            if (!Directory.Exists(folder))
            {
                return null;
            }
            // The exact spelling is tried first, then every entry that differs only in case.
            List<string> entries = new List<string>();
            entries.Add(Path.Combine(folder, parts[index]));
            foreach (string entry in Directory.GetFileSystemEntries(folder))
            {
                if (string.Equals(Path.GetFileName(entry), parts[index], StringComparison.OrdinalIgnoreCase))
                {
                    entries.Add(entry);
                }
            }
            foreach (string entry in entries)
            {
                string found = FindPath(entry, parts, index + 1);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A level map: the two start locations and, for each of Game1's entity arrays, the filled
    /// slots with their index (Slot), since scripts and links refer to entities by index.
    /// </summary>
    [XmlRoot("Map")]
    public class MapData
    {
        [XmlAttribute] public float Player1X;
        [XmlAttribute] public float Player1Y;
        [XmlAttribute] public bool HavePlayer1;
        [XmlAttribute] public float Player2X;
        [XmlAttribute] public float Player2Y;
        [XmlAttribute] public bool HavePlayer2;

        [XmlArrayItem("Object")] public List<MapObject> Objects = new List<MapObject>();
        [XmlArrayItem("Stone")] public List<MapStone> RollingStones = new List<MapStone>();
        [XmlArrayItem("Soldier")] public List<MapSoldier> Soldiers = new List<MapSoldier>();
        [XmlArrayItem("Backdrop")] public List<MapBackdrop> Backdrops = new List<MapBackdrop>();
        [XmlArrayItem("Field")] public List<MapField> GravityFields = new List<MapField>();
        [XmlArrayItem("Switch")] public List<MapSwitch> Switches = new List<MapSwitch>();
        [XmlArrayItem("Teleporter")] public List<MapTeleporter> Teleporters = new List<MapTeleporter>();
        [XmlArrayItem("Turret")] public List<MapTurret> Turrets = new List<MapTurret>();
        [XmlArrayItem("Region")] public List<MapRegion> Regions = new List<MapRegion>();
    }

    /// <summary>
    /// A GameObjectsClass: X, Y are the body's centre; Shape is "rectangle", "circle" or
    /// "vector"; Image indexes TexturePack.Textures. Left out, Mass and Tag take what AddObject
    /// and the constructor give; Pinned objects turn on a fixed joint at PinX, PinY.
    /// </summary>
    public class MapObject
    {
        [XmlAttribute] public int Slot;
        [XmlAttribute] public float X;
        [XmlAttribute] public float Y;
        [XmlAttribute] public float Rotation;
        [XmlAttribute] public bool Static;
        [XmlAttribute] public int Image;
        [XmlAttribute] public string Shape = "rectangle";
        [XmlAttribute] public float Friction = 0.4f;
        [XmlAttribute] public float Restitution;
        [XmlAttribute] public float Mass;
        [XmlAttribute] public string Tag;
        [XmlAttribute] public bool Pinned;
        [XmlAttribute] public float PinX;
        [XmlAttribute] public float PinY;
    }

    /// <summary>
    /// A RollingStoneClass at its body's centre.
    /// </summary>
    public class MapStone
    {
        [XmlAttribute] public int Slot;
        [XmlAttribute] public float X;
        [XmlAttribute] public float Y;
    }

    /// <summary>
    /// An EnimyPlayerClass at its Pos (top left).
    /// </summary>
    public class MapSoldier
    {
        [XmlAttribute] public int Slot;
        [XmlAttribute] public float X;
        [XmlAttribute] public float Y;
    }

    /// <summary>
    /// A backdropclass; Image indexes TexturePack.BackDropTextures.
    /// </summary>
    public class MapBackdrop
    {
        [XmlAttribute] public int Slot;
        [XmlAttribute] public float X;
        [XmlAttribute] public float Y;
        [XmlAttribute] public float Layer = 1f;
        [XmlAttribute] public int Image;
        [XmlAttribute] public float Rotation;
        [XmlAttribute] public bool LockX;
        [XmlAttribute] public bool LockY;
    }

    /// <summary>
    /// A GravityFieldClass; X, Y, Width, Height are its rect.
    /// </summary>
    public class MapField
    {
        [XmlAttribute] public int Slot;
        [XmlAttribute] public int X;
        [XmlAttribute] public int Y;
        [XmlAttribute] public int Width;
        [XmlAttribute] public int Height;
        [XmlAttribute] public float GravityX;
        [XmlAttribute] public float GravityY;
        [XmlAttribute] public bool On;
        [XmlAttribute] public float Strength;
        [XmlAttribute] public bool RectField = true;
        [XmlAttribute] public bool RotateCam = true;
    }

    /// <summary>
    /// A SwitchesClass at its body's centre; Field is the gravity field it toggles (-1 none).
    /// </summary>
    public class MapSwitch
    {
        [XmlAttribute] public int Slot;
        [XmlAttribute] public float X;
        [XmlAttribute] public float Y;
        [XmlAttribute] public float Rotation;
        [XmlAttribute] public float Timer;
        [XmlAttribute] public bool StayOn;
        [XmlAttribute] public bool Pan;
        [XmlAttribute] public int Field = -1;
    }

    /// <summary>
    /// A TeliporterClass; X, Y, Width, Height are its Rect. Link is a teleporter index, or -1
    /// none, -2 level exit, -3 the map's next part, -4 and -5 puzzle unlocks.
    /// </summary>
    public class MapTeleporter
    {
        [XmlAttribute] public int Slot;
        [XmlAttribute] public int X;
        [XmlAttribute] public int Y;
        [XmlAttribute] public int Width;
        [XmlAttribute] public int Height;
        [XmlAttribute] public int Link = -1;
    }

    /// <summary>
    /// A Turretclass at its gun body's centre.
    /// </summary>
    public class MapTurret
    {
        [XmlAttribute] public int Slot;
        [XmlAttribute] public float X;
        [XmlAttribute] public float Y;
        [XmlAttribute] public int TargetArea = 100;
    }

    /// <summary>
    /// A RegionClass; X, Y, Width, Height are its Rect, Type and Id its Type and idnumber.
    /// </summary>
    public class MapRegion
    {
        [XmlAttribute] public int Slot;
        [XmlAttribute] public int X;
        [XmlAttribute] public int Y;
        [XmlAttribute] public int Width = 100;
        [XmlAttribute] public int Height = 100;
        [XmlAttribute] public byte Type;
        [XmlAttribute] public byte Id;
    }
}
