/*
 * Animates a main menu of four swaying, drifting boulder sprites that carry option labels, plus a
 * title boulder, and separately bounces decorative background boulders. BolderClassHandler owns
 * the menu boulders: Update eases each Pos toward its NewPos target, adds a bounded random wobble
 * through OffsetPos and Vel, and swings the rotation back and forth; Draw renders them and
 * highlights the selected index. NextMenu and PreviousMenu push every target 1000 units up or down
 * and queue new labels. Once Update sees the boulders have left the screen, it wraps them 2000
 * units to the other side, restores the ConstPos targets and swaps in the queued text, so the new
 * menu slides in. BackgroundBolderClass drifts one randomly picked, randomly scaled boulder inside
 * a 600 by 720 area.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class BolderClassHandler
    {
        /// <summary>
        /// Update only changes the title boulder's rotation, so it stays at this position.
        /// </summary>
        public Vector2 ConstMenuPos = new Vector2(1100, 150);

        /// <summary>
        /// Index order matches the option order set in the constructor, and Draw's numberselected
        /// indexes into this array.
        /// </summary>
        public BolderClass[] Bolders = new BolderClass[4];
        public BolderClass MenuBolder;

        //MOVEABLE BOLDERS

        public Vector2[] ConstPos = new Vector2[4];
        /// <summary>
        /// Targets that each Pos eases toward. They start equal to ConstPos, and the menu
        /// transitions shift them.
        /// </summary>
        public Vector2[] NewPos = new Vector2[4];
        public string MenuText;
        public string newmenu;

        /// <summary>
        /// Labels queued by NextMenu or PreviousMenu, applied only when Update performs the swap.
        /// </summary>
        string[] newtext = new string[4];

        /// <summary>
        /// A single generator passed by ref into every BolderClass constructor.
        /// </summary>
        public Random rd;

        /// <summary>
        /// Set by NextMenu or PreviousMenu and cleared by Update once the wrap-and-swap has
        /// happened.
        /// </summary>
        public bool Nextmenu = false;
        public bool Previousmenu = false;

        Game1 parent;

        public BolderClassHandler( Game1 theparent )
        {
            parent = theparent;
            rd = new Random();
            for (int i = 0; i < 4; i++)
            {
                // Loads textures bolder1 through bolder4, one per option.
                Bolders[i] = new BolderClass(parent.Content.Load<Texture2D>("imgs\\gui\\bolder" + (i + 1).ToString()), ref rd);
            }

            MenuBolder = new BolderClass(parent.Content.Load<Texture2D>("imgs\\gui\\bolder4"), ref rd);
            // With zero speed, Update adds nothing, so the title keeps rotation 0.
            MenuBolder.RotationSpeed = 0f;
            MenuBolder.Pos = ConstMenuPos;

            // Zigzag layout that every transition restores as the target.
            ConstPos[0] = new Vector2(200, 150);
            ConstPos[1] = new Vector2(400, 300);
            ConstPos[2] = new Vector2(200, 450);
            ConstPos[3] = new Vector2(400, 600);

            Bolders[0].SetText("Play");
            Bolders[1].SetText("Create");
            Bolders[2].SetText("Options");
            Bolders[3].SetText("Exit");

            MenuText = "Gravity";


            // Pos starts at zero in BolderClass, so the boulders ease in from the top-left corner
            // toward these targets.
            NewPos[0] = new Vector2(200, 150);
            NewPos[1] = new Vector2(400, 300);
            NewPos[2] = new Vector2(200, 450);
            NewPos[3] = new Vector2(400, 600);

        }


        /// <summary>
        /// Draw also changes the selected boulder's state. Zeroing its RotationSpeed and Vel means
        /// the next Update leaves its angle unchanged and then rolls a fresh random speed and
        /// velocity. This stops its sway while it stays selected.
        /// </summary>
        public void Draw( ref SpriteBatch batch, ref int numberselected )
        {
            for (int i = 0; i < 4; i++)
            {
                batch.Draw(Bolders[i].Sprite, Bolders[i].Pos + Bolders[i].OffsetPos, null, Color.White, Bolders[i].Rotation, Bolders[i].center, 1f, SpriteEffects.None, 0f);
                
                if (i == numberselected)
                {
                    // The origin assumes about 15 pixels per character to centre the label. For
                    // example, "Play" gives (4*15)/2 = 30, so the origin is (30, 10).
                    batch.DrawString(parent.FontPack.DebugFontLarge, Bolders[i].Text, Bolders[i].Pos + Bolders[i].OffsetPos, Color.White, Bolders[i].Rotation, new Vector2((Bolders[i].Text.Length * 15) / 2, 10f), 1f, SpriteEffects.None, 0f);
                    Bolders[i].RotationSpeed = 0;
                    Bolders[i].Vel = Vector2.Zero;
                }
                else
                {
                    batch.DrawString(parent.FontPack.DebugFontLarge, Bolders[i].Text, Bolders[i].Pos + Bolders[i].OffsetPos, Color.Yellow, Bolders[i].Rotation, new Vector2((Bolders[i].Text.Length * 15) / 2, 10f), 1f, SpriteEffects.None, 0f);
                }
            }



            //Draw menutitle
            batch.Draw(MenuBolder.Sprite, MenuBolder.Pos, null, Color.White, MenuBolder.Rotation, MenuBolder.center, 1f, SpriteEffects.None, 0f);
            // The gamertag is drawn only when a profile is signed in on that controller index.
            if (Gamer.SignedInGamers[parent.ProfileOne.Controler] != null)
            {
                batch.DrawString(parent.FontPack.DebugFont, Gamer.SignedInGamers[parent.ProfileOne.Controler].Gamertag, new Vector2(1040, 75), Color.White);
            }

            // The title uses the same centring estimate. "Gravity" gives 105/2, which integer
            // division makes 52.
            batch.DrawString(parent.FontPack.DebugFontLarge, MenuText, MenuBolder.Pos, Color.White, MenuBolder.Rotation, new Vector2((MenuText.Length * 15) / 2, 10f), 1f, SpriteEffects.None, 0f);
        }


        public void Update()
        {
            for (int i = 0; i < 4; i++)
            {
                // 0.7853982 is π/4. The check runs before the increment, so the angle can
                // overshoot 45 degrees by one step before swinging back.
                if (Bolders[i].Rotation > 0.7853982f || Bolders[i].Rotation < -0.7853982f)
                {
                    Bolders[i].RotationSpeed *= -1;
                }

                Bolders[i].Rotation += Bolders[i].RotationSpeed;

                if (Bolders[i].RotationSpeed == 0)
                {
                    // Re-seeds any stopped boulder with a speed in [-0.005, 0.005).
                    Bolders[i].RotationSpeed = ((float)(rd.NextDouble() - 0.5f) / 100f);
                }

                if (Bolders[i].Vel == Vector2.Zero)
                {
                    // Each velocity component falls in [-0.25, 0.25).
                    Bolders[i].Vel = new Vector2((float)(rd.NextDouble() - 0.5f) / 2f, (float)(rd.NextDouble() - 0.5f) / 2f);
                }

                // Moves 1/20 of the remaining distance each call. For example, going from y = 0
                // toward 150 steps 7.5, then 7.125, and so on.
                Bolders[i].Pos += (NewPos[i] - Bolders[i].Pos) / 20f;

                // The wobble is kept apart from Pos and only added when drawing, so it never
                // disturbs the easing.
                Bolders[i].OffsetPos += Bolders[i].Vel;

                // Past ±20 on an axis, that component is replaced by one pointing back, with a
                // magnitude below 1/8.
                if (Bolders[i].OffsetPos.X > 20f)
                {
                    Bolders[i].Vel.X = (float)rd.NextDouble() / -8f;
                }
                if (Bolders[i].OffsetPos.X < -20f)
                {
                    Bolders[i].Vel.X = (float)rd.NextDouble() / 8f;
                }
                if (Bolders[i].OffsetPos.Y > 20f)
                {
                    Bolders[i].Vel.Y = (float)rd.NextDouble() / -8f;
                }
                if (Bolders[i].OffsetPos.Y < -20f)
                {
                    Bolders[i].Vel.Y = (float)rd.NextDouble() / 8f;
                }


            }


            // Boulder 3 sits lowest, so waiting until it passes -100 means all four have left the
            // top. For example, its target 600 becomes -400; at -100 it jumps to about 1900 and
            // then eases back to 600.
            if (Nextmenu == true && Bolders[3].Pos.Y < -100f)
            {
                //Load new menu
                for (int i = 0; i < 4; i++)
                {
                    Bolders[i].Pos += new Vector2(0, 2000f);
                    NewPos[i] = ConstPos[i];
                    Bolders[i].Text = newtext[i];
                    MenuText = newmenu;
                }

                Nextmenu = false;
            }
            // Mirror of the forward case: boulder 0 is highest, so the swap waits until it passes
            // 880.
            if (Previousmenu == true && Bolders[0].Pos.Y > 880f)
            {
                //Load new menu
                for (int i = 0; i < 4; i++)
                {
                    Bolders[i].Pos -= new Vector2(0, 2000f);
                    NewPos[i] = ConstPos[i];
                    Bolders[i].Text = newtext[i];
                    MenuText = newmenu;
                }
                Previousmenu = false;
            }


            MenuBolder.Rotation += MenuBolder.RotationSpeed;
        }


        /// <summary>
        /// A second call before the swap shifts the targets another 1000 and overwrites the queued
        /// labels.
        /// </summary>
        public void NextMenu( string Title, string opt1, string opt2, string opt3, string opt4 )
        {
            for (int i = 0; i < 4; i++)
            {
                NewPos[i] -= new Vector2(0, 1000f);
            }
            newtext[0] = opt1;
            newtext[1] = opt2;
            newtext[2] = opt3;
            newtext[3] = opt4;
            newmenu = Title;
            Nextmenu = true;
        }
        public void PreviousMenu( string Title, string opt1, string opt2, string opt3, string opt4 )
        {
            for (int i = 0; i < 4; i++)
            {
                NewPos[i] += new Vector2(0, 1000f);
            }
            newtext[0] = opt1;
            newtext[1] = opt2;
            newtext[2] = opt3;
            newtext[3] = opt4;
            newmenu = Title;
            Previousmenu = true;
        }

        /// <summary>
        /// Holds one menu boulder's state. Its fields are public and the handler changes them
        /// directly.
        /// </summary>
        public class BolderClass
        {
            public Vector2 Pos;
            public Vector2 CurrentPos;
            public Vector2 OffsetPos = Vector2.Zero;
            public float Rotation;
            public float RotationSpeed;
            public Texture2D Sprite;
            public Vector2 center;
            public Vector2 Vel;
            public string Text="";

            /// <summary>
            /// The ref parameter shares the handler's generator, so the boulders draw from one
            /// sequence.
            /// </summary>
            public BolderClass( Texture2D thesprite, ref Random rd )
            {
                Sprite = thesprite;
                Pos = Vector2.Zero;
                Rotation = 0f;
                RotationSpeed = (float)(rd.NextDouble() - 0.5f) / 100f;
                CurrentPos = Vector2.Zero;

                // Rotation origin. Integer division rounds down on odd sizes.
                center = new Vector2(Sprite.Width / 2, Sprite.Height / 2);
                Vel = new Vector2((float)(rd.NextDouble() - 0.5f) / 2f, (float)(rd.NextDouble() - 0.5f) / 2f);

            }

            public void SetText( string thetext )
            {
                Text = thetext;
            }
        }
    }

    public class BackgroundBolderClass
    {
        public Vector2 Pos;
        Vector2 Vel;
        public float Angle;
        float RotationSpeed;
        Texture2D sprite;
        Vector2 center;
        float scale;


        public BackgroundBolderClass( Game1 parent )
        {
            // Draws its randomness from the sound effect system's generator. X falls in 0..599 and
            // Y in 0..719.
            Pos = new Vector2(parent.Soundsystem.EffectSystem.randomNumber.Next(0, 600), parent.Soundsystem.EffectSystem.randomNumber.Next(0, 720));
            Vel = new Vector2((float)parent.Soundsystem.EffectSystem.randomNumber.NextDouble() - 0.5f, (float)parent.Soundsystem.EffectSystem.randomNumber.NextDouble() - 0.5f);
            Vel /= 2f;
            // Always non-negative, in [0, 0.01), so every background boulder spins the same way.
            RotationSpeed = (float)parent.Soundsystem.EffectSystem.randomNumber.NextDouble() / 100;
            // The starting angle falls in [-π, π).
            Angle = (float)parent.Soundsystem.EffectSystem.randomNumber.NextDouble() * (MathHelper.Pi * 2) - MathHelper.Pi;
            // Next(1, 5) yields 1 to 4, matching the four boulder textures.
            sprite = parent.Content.Load<Texture2D>("imgs\\gui\\bolder" + parent.Soundsystem.EffectSystem.randomNumber.Next(1, 5).ToString());
            center = new Vector2(sprite.Width / 2, sprite.Height / 2);
            // Scale falls in [0, 0.5), so background boulders are at most half size.
            scale = (float)parent.Soundsystem.EffectSystem.randomNumber.NextDouble()/2f;
            
        }

        public void Update()
        {
            Angle += RotationSpeed;
            Pos += Vel;

            // Pos is not clamped. The flipped velocity carries the boulder back inside on the next
            // calls.
            if (Pos.X > 600f || Pos.X < 0f)
            {
                Vel.X *= -1f;
            }
            if (Pos.Y > 720 || Pos.Y < 0f)
            {
                Vel.Y *= -1f;
            }
        }

        public void Draw( ref SpriteBatch sb )
        {
            sb.Draw(sprite, Pos, null, Color.White, Angle, center, scale, SpriteEffects.None, 0f);
        }
    }

}
