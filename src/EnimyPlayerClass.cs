using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// A single laser shot; alive marks whether the slot is in use.
    /// </summary>
    public struct Lazerstrut
    {
        public Vector2 pos;
        public bool alive;
        public Vector2 vel;
        /// <summary>
        /// all you need to crate a lazer object
        /// </summary>
        /// <param name="thepos">pos of the lazer</param>
        /// <param name="thevel">the vel of the lazer</param>
        public Lazerstrut(Vector2 thepos, Vector2 thevel)
        {
            pos = thepos;
            // New lasers start dead; Fire activates a slot when it shoots.
            alive = false;
            vel = thevel;
        }
    }
    /// <summary>
    /// This class handles the enimy playeres
    /// </summary>
    public class EnimyPlayerClass
    {
        public bool Selected;

        private Game1 parent;
        public Vector2 center;
        /// <summary>
        /// the player sprite
        /// </summary>
        public Texture2D Sprite;
        /// <summary>
        /// the lazer sptire
        /// </summary>
        private Texture2D LazerSprite;
        private Texture2D InfectionMetterOutline;
        private Texture2D InfectionMetter;
        /// <summary>
        /// the pos of the player
        /// </summary>
        public Vector2 Pos;
        /// <summary>
        /// the main timer
        /// </summary>
        private float firetime = 0;
        /// <summary>
        /// has he fired?
        /// </summary>
        private bool hasfired = false;
        /// <summary>
        /// the time the player has been not inside the left behined pod
        /// </summary>
        private float uncontionstime = 0;
        /// <summary>
        /// the full screen of lazers at once
        /// </summary>
        private Lazerstrut[] Lazers = new Lazerstrut[10];
        private Vector2 Size;
        private bool reset;
        /// <summary>
        /// the dir vale to use when firing the lazers
        /// </summary>
        private Vector2 FireDir = new Vector2(-10f, 0);

        public bool IsInfected = true;

        public float MaxInfectionlevel = 100;
        public float InfectionLevel = 100;

        public bool IsLevitating;

        private int levitatingtimer = 0;
        private Texture2D[] LevitateTexture = new Texture2D[2];

        /// <summary>
        /// this class handles the enimy playeres
        /// </summary>
        /// <param name="theparent">a refanse to the parent class</param>
        /// <param name="pos">the start pos</param>
        public EnimyPlayerClass(Game1 theparent, Vector2 pos)
        {
            parent = theparent;
            Sprite = parent.Content.Load<Texture2D>("imgs\\enemys\\soldiers");
            LevitateTexture[0] = parent.Content.Load<Texture2D>("imgs\\enemys\\Soldiers_levitate");
            LevitateTexture[1] = parent.Content.Load<Texture2D>("imgs\\enemys\\Soldiers_levitateright");
            LazerSprite = parent.Content.Load<Texture2D>("imgs\\enemys\\lazer");
            CreateRectangleObj(pos, Sprite);

            InfectionMetterOutline = parent.Content.Load<Texture2D>("imgs\\gui\\infectionbarout");

            InfectionMetter = parent.Content.Load<Texture2D>("imgs\\gui\\infectionbar");


            // Scales the default firing speed; Update recomputes FireDir from Difficulty before
            // firing.
            FireDir *= parent.Difficulty;
        }

        /// <summary>
        /// the same as the create rectangle objuect in the game objecte class.
        /// </summary>
        /// <param name="thePos">the sart of the player</param>
        /// <param name="sprite">The "top down" sprite</param>
        private void CreateRectangleObj(Vector2 thePos, Texture2D sprite)
        {
            Size = new Vector2(sprite.Width, sprite.Height);
            center = Size / 2;

            Pos = thePos;
        }

        /// <summary>
        /// the collision rect of the solder
        /// </summary>
        public Rectangle rect
        {
            get
            {
                return new Rectangle((int)Pos.X, (int)Pos.Y, Sprite.Width, Sprite.Height);
            }
        }

        private void Fire()
        {
            // Fires only when more than 120 updates have passed since the last shot, and only if
            // one of the 10 slots is free.
            if(firetime > 120)
                for (int i = 0; i < 10; i++)
                {
                    if (!Lazers[i].alive)
                    {
                        // how far back? with se
                        if (se == SpriteEffects.None)
                            Lazers[i].pos = Pos - new Vector2(40, 0);
                        else
                            Lazers[i].pos = Pos + new Vector2(40, 0);
                        //the vel
                        Lazers[i].vel = FireDir;

                        Lazers[i].alive = true;
                        firetime = 0;
                        // Pans the sound by horizontal distance to the player, so 1000 units to
                        // the right gives 0.5 and half volume.
                        float deif = Lazers[i].pos.X - parent.Player1.body.Position.X;
                        deif /= 2000;
                        parent.Soundsystem.EffectSystem.SolderFire.Play(0.4f * (parent.Soundsystem.EffectSystem.EffectVolume / 10) * (1f - (Math.Abs(deif))), 0f, deif);
                        break;
                    }
                }
        }

        public void Reset()
        {
            reset = true;
        }
        private SpriteEffects se;
        /// <summary>
        /// the updater function
        /// </summary>
        /// <param name="time"></param>
        public void Update(ref GameTime time)
        {
            // Recomputed each update; Difficulty 2 gives a maximum of 140.
            MaxInfectionlevel = 100 + (20 * parent.Difficulty);

            for (int i = 0; i < 10; i++)
            {
                //if the lazer is alive. move it
                if (Lazers[i].alive)
                {
                    // A reset kills every live laser during this pass, and the flag is cleared
                    // after the loop.
                    if (reset)
                    {
                        Lazers[i].alive = false;
                        continue;
                    }
                    //kill 2000 out of the screen
                    if (MathHelper.Distance(parent.Player1.body.Position.X, Lazers[i].pos.X) > 2000)
                        Lazers[i].alive = false;

                    for (int d = 0; d < parent.ObjectPointer; d++)
                    {
                        //kill it if it hits a game object
                        if (parent.GameObjects[d] != null)
                            if (parent.GameObjects[d].Col.Collide(Lazers[i].pos))
                                Lazers[i].alive = false;
                    }
                    // Lasers freeze and cannot hit the player while teleporting.
                    if (!parent.BeginTeleporting)
                    {
                        //if the lazer collide with the player(hurt player)
                        if (parent.Player1.Col.Collide(Lazers[i].pos))
                        {
                            Lazers[i].alive = false;
                            parent.Player1.GreenTint = true;
                            parent.Player1.Give_Damage(30, false);
                        }
                        else
                            //move the lazer "vel" based on time elatpsed
                            Lazers[i].pos += (Lazers[i].vel) * ((float)time.ElapsedGameTime.TotalMilliseconds / (32 - (parent.Difficulty*3)));
                            
                    }
                    //1000 = 1 sec
                }
            }
            if (reset)
                reset = false;
            // While infected the soldier aims and shoots and its meter slowly refills; once
            // healed, a timer counts until it is infected again.
            if (IsInfected && !IsLevitating)
            {
                if (parent.Player1.body.Position.X < Pos.X)
                {
                    FireDir = new Vector2(-10 * parent.Difficulty, 0);
                    se = SpriteEffects.None;
                }
                else
                { 
                    FireDir = new Vector2(10 * parent.Difficulty, 0);
                    se = SpriteEffects.FlipHorizontally;
                }
                //only shoot if the player is closde
                if (MathHelper.Distance(parent.Player1.body.Position.X,Pos.X) < 1000 && MathHelper.Distance(parent.Player1.body.Position.Y, Pos.Y) < 150)
                    Fire();

                if (!parent.GameMode)
                {
                    IsLevitating = false;
                }

                firetime++;

                levitatingtimer++;
                uncontionstime = 0;
                // Refills by 0.1 every update, capped at the maximum.
                if (InfectionLevel < MaxInfectionlevel)
                            InfectionLevel += 0.1f;
                else
                    InfectionLevel = MaxInfectionlevel;
            }
            else
            {
                uncontionstime += (float)(time.ElapsedGameTime.TotalMilliseconds);
                // With Difficulty 2 a healed soldier is infected again after 60000 ms, or 60
                // seconds.
                if (uncontionstime > 80000 - (parent.Difficulty * 10000))
                {
                    IsInfected = true;
                    InfectionLevel = MaxInfectionlevel;
                }
            }
        }
        public void Give_Damage(float amount)
        {
            InfectionLevel -= amount;
            // Dropping to zero or below clamps to zero and cures the soldier.
            if (InfectionLevel <= 0)
            {
                InfectionLevel = 0;
                this.IsInfected = false;
            }
        }


        /// <summary>
        /// draw the player
        /// </summary>
        /// <param name="sb">sprite batch</param>
        public void Draw(ref SpriteBatch sb)
        {
            for (int i = 0; i < 10; i++)
                if (Lazers[i].alive)
                    sb.Draw(LazerSprite, Lazers[i].pos - parent.Player1Camera.pos - new Vector2(40f, 7f), null, Color.White, 0, Vector2.Zero, 1f, se, 0);

            if (InfectionLevel <= 0)
            {
                sb.Draw(parent.TexturePack.SolderLevitat, Pos - parent.Player1Camera.pos + new Vector2(0, 30f), null, Color.White, 0f, center, 1f, SpriteEffects.FlipVertically, 0);
            }
            else
            {
                if (!IsLevitating)
                {
                    //if this is the sprite in the editer then make it red
                    if (Selected && !parent.GameMode)
                        sb.Draw(Sprite, Pos - parent.Player1Camera.pos, null, Color.Red, 0f, center, 1f, se, 0);
                    else
                    {
                        sb.Draw(Sprite, Pos - parent.Player1Camera.pos, null, Color.White, 0f, center, 1f, se, 0);
                        // The meter only shows when the level is partly drained.
                        if (InfectionLevel != MaxInfectionlevel && InfectionLevel != 0)
                        {
                            sb.Draw(InfectionMetterOutline, Pos - center - parent.Player1Camera.pos - new Vector2(0, 10), Color.White);

                            float inflimet = InfectionLevel / MaxInfectionlevel;

                            // The bar is clipped to the level's share of full, so 50 of 100 draws
                            // half its width.
                            sb.Draw(InfectionMetter, Pos - center - parent.Player1Camera.pos - new Vector2(0, 10), new Rectangle(0, 0, (int)(InfectionMetter.Width*inflimet), InfectionMetter.Height), Color.White);
                        }
                    }
                }
                else
                {
                    levitatingtimer++;
                    // Cycles 0 to 239: the first half uses texture 0 and the second half texture
                    // 1.
                    if (levitatingtimer > 239)
                        levitatingtimer = 0;
                    if (levitatingtimer > 119)
                    {
                        sb.Draw(LevitateTexture[levitatingtimer / 120], Pos - center - parent.Player1Camera.pos - new Vector2(0, levitatingtimer / 4), Color.White);
                    }
                    else
                    {
                        sb.Draw(LevitateTexture[levitatingtimer / 120], Pos - center - parent.Player1Camera.pos + new Vector2(0, -60 - (levitatingtimer / -4)), Color.White);
                    }
                }
            }
        }
    }
}
