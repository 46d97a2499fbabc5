/*
 * Loads the game's shared textures once through the parent's ContentManager and keeps them in
 * public fields and arrays that other code reads by name or by index. Construct it once
 * parent.Content is usable and parent.NumberOfPuzzleLevels is set, because the level pictures are
 * sized from it. A missing asset makes ContentManager.Load throw, and that stops the whole
 * constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class TextureList
    {
        /// <summary>
        /// Capacity of Textures. Only slots 0 to 23 are loaded below, so indexes 24 to 39 hold
        /// null.
        /// </summary>
        private const int MaxTextures = 40;
        /// <summary>
        /// Capacity of BackDropTextures. It equals the number loaded, 0 to 43, so adding a backdrop
        /// means raising it or the new assignment throws IndexOutOfRangeException.
        /// </summary>
        private const int MaxBackdropTextures = 44;

        /// <summary>
        /// Both arrays are allocated at field initialisation, before the constructor body fills
        /// them.
        /// </summary>
        public Microsoft.Xna.Framework.Graphics.Texture2D[] Textures = new Microsoft.Xna.Framework.Graphics.Texture2D[MaxTextures];
        /// <summary>
        /// Public and not readonly, so other code can replace entries after loading.
        /// </summary>
        public Microsoft.Xna.Framework.Graphics.Texture2D[] BackDropTextures = new Microsoft.Xna.Framework.Graphics.Texture2D[MaxBackdropTextures];

        public Microsoft.Xna.Framework.Graphics.Texture2D StaminerTexture;
        public Microsoft.Xna.Framework.Graphics.Texture2D StaminerOutlineTexture;
        public Microsoft.Xna.Framework.Graphics.Texture2D HelthBarTexture;
        /// <summary>
        /// Five tutorial pages. Index 0 loads the asset with no number and indexes 1 to 4 load the
        /// ones ending in 2 to 5.
        /// </summary>
        public Microsoft.Xna.Framework.Graphics.Texture2D[] LevelEditorTutorials;

        public AnimatedTexture2D TurretGun;
        public Texture2D TurretData;

        //others
        public Microsoft.Xna.Framework.Graphics.Texture2D RollingStonesTexture;        
        public Microsoft.Xna.Framework.Graphics.Texture2D BulletTexture;
        public Microsoft.Xna.Framework.Graphics.Texture2D[] LevelTextures;

        public Microsoft.Xna.Framework.Graphics.Texture2D TokenTexture;
        public Microsoft.Xna.Framework.Graphics.Texture2D SolderLevitat;
        public Microsoft.Xna.Framework.Graphics.Texture2D RsEye;
        public AnimatedTexture2D RsEyeAnimated;
        public Microsoft.Xna.Framework.Graphics.Texture2D Fan_Center_Texture;
        public Microsoft.Xna.Framework.Graphics.Texture2D[] UpgradeTextures = new Microsoft.Xna.Framework.Graphics.Texture2D[6];

		public Microsoft.Xna.Framework.Graphics.Texture2D Licensetexture;
		
        public TextureList(Game1 parent)
        {
            Licensetexture = parent.Content.Load<Texture2D>("imgs\\gui\\farseerandmercury");

            // Sized exactly 5 here, so a sixth page needs this length changed as well.
            LevelEditorTutorials = new Microsoft.Xna.Framework.Graphics.Texture2D[5];
            LevelEditorTutorials[0] = parent.Content.Load<Texture2D>("imgs\\gui\\leveleditortutorial");
            LevelEditorTutorials[1] = parent.Content.Load<Texture2D>("imgs\\gui\\leveleditortutorial2");
            LevelEditorTutorials[2] = parent.Content.Load<Texture2D>("imgs\\gui\\leveleditortutorial3");
            LevelEditorTutorials[3] = parent.Content.Load<Texture2D>("imgs\\gui\\leveleditortutorial4");
            LevelEditorTutorials[4] = parent.Content.Load<Texture2D>("imgs\\gui\\leveleditortutorial5");

            SolderLevitat = parent.Content.Load<Texture2D>("imgs\\enemys\\Soldiers_levitate");

            //st
            Textures[0] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform0");
            // Entries are reached by index, so inserting or reordering shifts what every later
            // index refers to. The index order does not follow the asset names: 19 is obj5, 20 is
            // obj6 and 21 is obj4.
            Textures[1] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform1");
            Textures[2] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform2");
            Textures[3] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform3");
            Textures[4] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform4");
            Textures[5] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform5");
            Textures[6] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform6");
            Textures[7] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform7");
            Textures[8] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform8");
            Textures[9] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform9");
            Textures[10] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform10");
            Textures[11] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform11");
            Textures[12] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform12");
            // Indexes 13 to 15 are the spicks assets, between the numbered platforms and the objs.
            Textures[13] = parent.Content.Load<Texture2D>(@"imgs\platforms\spicks");
            Textures[14] = parent.Content.Load<Texture2D>(@"imgs\platforms\spicks2");
            Textures[15] = parent.Content.Load<Texture2D>(@"imgs\platforms\spicks3");
            Textures[16] = parent.Content.Load<Texture2D>(@"imgs\objs\obj0");
            Textures[17] = parent.Content.Load<Texture2D>(@"imgs\objs\obj1");            
            Textures[18] = parent.Content.Load<Texture2D>(@"imgs\objs\obj2");
            Textures[19] = parent.Content.Load<Texture2D>(@"imgs\objs\obj5");
            Textures[20] = parent.Content.Load<Texture2D>(@"imgs\objs\obj6");
            Textures[21] = parent.Content.Load<Texture2D>(@"imgs\objs\obj4");
            Textures[21] = parent.Content.Load<Texture2D>(@"imgs\objs\obj4");
            // Indexes 22 and 23 are the outdoor platforms, and 23 is the last filled slot.
            Textures[22] = parent.Content.Load<Texture2D>(@"imgs\platforms\platformoutdoor");
            Textures[23] = parent.Content.Load<Texture2D>(@"imgs\platforms\platformoutdoor1");

            //Backdrop
            BackDropTextures[0] = parent.Content.Load<Texture2D>(@"imgs\backdrops\blue1");
            // Backdrop indexes run 0 to 43 with no gaps; new entries belong at the end, after
            // raising MaxBackdropTextures.
            BackDropTextures[1] = parent.Content.Load<Texture2D>(@"imgs\backdrops\white1");
            BackDropTextures[2] = parent.Content.Load<Texture2D>(@"imgs\backdrops\platformbackdrop");
            BackDropTextures[3] = parent.Content.Load<Texture2D>(@"imgs\backdrops\bran2");
            BackDropTextures[4] = parent.Content.Load<Texture2D>(@"imgs\backdrops\beam");
            BackDropTextures[5] = parent.Content.Load<Texture2D>(@"imgs\backdrops\signpostright");
            BackDropTextures[6] = parent.Content.Load<Texture2D>(@"imgs\backdrops\signpostleft");
            BackDropTextures[7] = parent.Content.Load<Texture2D>(@"imgs\backdrops\signpostup");
            BackDropTextures[8] = parent.Content.Load<Texture2D>(@"imgs\backdrops\signpostdown");
            BackDropTextures[9] = parent.Content.Load<Texture2D>(@"imgs\backdrops\dangerpost");
            BackDropTextures[10] = parent.Content.Load<Texture2D>(@"imgs\backdrops\exit");
            BackDropTextures[11] = parent.Content.Load<Texture2D>(@"imgs\backdrops\run");
            BackDropTextures[12] = parent.Content.Load<Texture2D>(@"imgs\backdrops\norealyrun");
            BackDropTextures[13] = parent.Content.Load<Texture2D>(@"imgs\backdrops\ahhh");
            BackDropTextures[14] = parent.Content.Load<Texture2D>(@"imgs\backdrops\sharp");
            BackDropTextures[15] = parent.Content.Load<Texture2D>(@"imgs\backdrops\backgroundnight");
            BackDropTextures[16] = parent.Content.Load<Texture2D>(@"imgs\backdrops\sapin1");
            BackDropTextures[17] = parent.Content.Load<Texture2D>(@"imgs\backdrops\sapin2");
            BackDropTextures[18] = parent.Content.Load<Texture2D>(@"imgs\backdrops\outdoorlamp");
            BackDropTextures[19] = parent.Content.Load<Texture2D>(@"imgs\backdrops\outdoorlamphalo");
            BackDropTextures[20] = parent.Content.Load<Texture2D>(@"imgs\backdrops\light");
            BackDropTextures[21] = parent.Content.Load<Texture2D>(@"imgs\backdrops\lighthalo");
            BackDropTextures[22] = parent.Content.Load<Texture2D>(@"imgs\backdrops\bush1");
            BackDropTextures[23] = parent.Content.Load<Texture2D>(@"imgs\backdrops\bush2");
            BackDropTextures[24] = parent.Content.Load<Texture2D>(@"imgs\backdrops\bush3faraway");
            BackDropTextures[25] = parent.Content.Load<Texture2D>(@"imgs\backdrops\cloud_png24");
            BackDropTextures[26] = parent.Content.Load<Texture2D>(@"imgs\backdrops\cloud_png24B");
            BackDropTextures[27] = parent.Content.Load<Texture2D>(@"imgs\backdrops\cloud_png24c");
            // Slot 28 loads from the mobs folder, not the backdrops folder.
            BackDropTextures[28] = parent.Content.Load<Texture2D>(@"imgs\mobs\drrovehurt");
            // Slots 29 to 32 hold four grass_anim frames as separate plain textures.
            BackDropTextures[29] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass_anim1");
            BackDropTextures[30] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass_anim2");
            BackDropTextures[31] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass_anim3");
            BackDropTextures[32] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass_anim4");
            BackDropTextures[33] = parent.Content.Load<Texture2D>(@"imgs\backdrops\groundtextur");
            BackDropTextures[34] = parent.Content.Load<Texture2D>(@"imgs\backdrops\blood");
            BackDropTextures[35] = parent.Content.Load<Texture2D>(@"imgs\backdrops\switche");
            BackDropTextures[36] = parent.Content.Load<Texture2D>(@"imgs\backdrops\switcheOFF");
            BackDropTextures[37] = parent.Content.Load<Texture2D>(@"imgs\backdrops\drrove");
            BackDropTextures[38] = parent.Content.Load<Texture2D>(@"imgs\backdrops\air-vents");
            BackDropTextures[39] = parent.Content.Load<Texture2D>(@"imgs\backdrops\air-vents2-hole");
            BackDropTextures[40] = parent.Content.Load<Texture2D>(@"imgs\backdrops\air-vents2-rotate-helix");
            BackDropTextures[41] = parent.Content.Load<Texture2D>(@"imgs\backdrops\crack1");
            BackDropTextures[42] = parent.Content.Load<Texture2D>(@"imgs\backdrops\crack2");
            BackDropTextures[43] = parent.Content.Load<Texture2D>(@"imgs\backdrops\crack3");
            // Loaded into its own field, so it has no backdrop index.
            Fan_Center_Texture = parent.Content.Load<Texture2D>(@"imgs\backdrops\fancenter");

            // The gun sheet is wrapped in AnimatedTexture2D, while TurretData stays a plain
            // texture.
            TurretGun = new AnimatedTexture2D(parent.Content.Load<Texture2D>("imgs\\enemys\\turretGun"), 2, 100f);
            TurretData = parent.Content.Load<Texture2D>("imgs\\enemys\\turret");
            BulletTexture = parent.Content.Load<Texture2D>("imgs\\enemys\\bullet");

            RollingStonesTexture = parent.Content.Load<Texture2D>("imgs\\objs\\Rollingstone");
            RsEye = parent.Content.Load<Texture2D>("imgs\\objs\\Rseye");
            // RsEye is a still texture and RsEyeAnimated wraps a separate sheet; both are kept.
            RsEyeAnimated = new AnimatedTexture2D(parent.Content.Load<Texture2D>("imgs\\objs\\Rseyeani"), 2, 200f);            

            // Example with NumberOfPuzzleLevels 10: the array has 13 slots and i runs 1 to 13,
            // loading level1pic to level13pic into slots 0 to 12. Every slot is filled, and each
            // asset number is one above its index.
            LevelTextures = new Microsoft.Xna.Framework.Graphics.Texture2D[parent.NumberOfPuzzleLevels + 3];
            for (int i = 1; i < parent.NumberOfPuzzleLevels + 4; i++)
                LevelTextures[i - 1] = parent.Content.Load<Texture2D>("imgs\\levels\\Campaign\\level" + i.ToString() + "pic");
            
            // Slots 0, 3, 4 and 5 name the same asset. ContentManager caches by asset name, so
            // they hold the same Texture2D instance.
            UpgradeTextures[0] = parent.Content.Load<Texture2D>("imgs\\gui\\Upgrade\\level5");
            UpgradeTextures[1] = parent.Content.Load<Texture2D>("imgs\\gui\\Upgrade\\level10");
            UpgradeTextures[2] = parent.Content.Load<Texture2D>("imgs\\gui\\Upgrade\\levelulmt");
            UpgradeTextures[3] = parent.Content.Load<Texture2D>("imgs\\gui\\Upgrade\\level5");
            UpgradeTextures[4] = parent.Content.Load<Texture2D>("imgs\\gui\\Upgrade\\level5");
            UpgradeTextures[5] = parent.Content.Load<Texture2D>("imgs\\gui\\Upgrade\\level5");            

            StaminerOutlineTexture = parent.Content.Load<Texture2D>("imgs\\gui\\stamineroutline");
            StaminerTexture = parent.Content.Load<Texture2D>("imgs\\gui\\staminerbar");
            HelthBarTexture = parent.Content.Load<Texture2D>("imgs\\gui\\healt");
        }
    }
}
