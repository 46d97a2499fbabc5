using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// One tool box of the level editor's toolbar. cursel is the image the tool places: an index
    /// into TexturePack.Textures for the object tools, into TexturePack.BackDropTextures for the
    /// backdrop tool, and 0 for the rest.
    /// </summary>
    public class ToolButton
    {
        public string Name;
        public Rectangle Rect;
        public int cursel;
        public int ImageCount;

        public ToolButton(string name, Rectangle rect, int imagecount)
        {
            Name = name;
            Rect = rect;
            ImageCount = imagecount;
        }
    }

    /// <summary>
    /// The level editor's toolbar along the top 150 pixels of the screen, worked with the editor
    /// cursor (GameMouse). A click on a tool picks it, a second click or the wheel (right stick
    /// up/down) changes its image, the right stick left/right turns the image, a click below
    /// the strip places one, and letting go of B (or a click on the bare strip) puts the tool
    /// down (buttonSelect -1), which selection and linking need.
    /// Tools, by index: 0 static object, 1 dynamic object (both share one image), 2 rolling
    /// stone, 3 soldier, 4 gravity field, 5 backdrop, 6 switch, 7 teleporter, 8 player 1 start,
    /// 9 player 2 start, 10 turret, 11 region.
    /// </summary>
    public class ButtonHandlerClass
    {
        public const int StripHeight = 150;

        /// <summary>
        /// A plain grey, part see-through fill that screens tint and stretch; its size (200x200)
        /// is a new gravity field's size.
        /// </summary>
        public Texture2D TaskBar;
        public ToolButton[] Buttons;
        /// <summary>
        /// The tool in hand, -1 for none.
        /// </summary>
        public int buttonSelect = -1;
        /// <summary>
        /// The rotation (radians) new objects and switches are placed with.
        /// </summary>
        public float Rotation;

        Game1 parent;
        Texture2D SoldierTexture;

        public ButtonHandlerClass(Game1 theparent)
        {
            parent = theparent;

            TaskBar = new Texture2D(parent.GraphicsDevice, 200, 200);
            Color[] fill = new Color[200 * 200];
            for (int i = 0; i < fill.Length; i++)
            {
                fill[i] = new Color(128, 128, 128, 200);
            }
            TaskBar.SetData(fill);

            SoldierTexture = parent.Content.Load<Texture2D>("imgs\\enemys\\soldiers");

            // Only the loaded entries of the texture arrays can be picked.
            int objects = 0;
            while (objects < parent.TexturePack.Textures.Length && parent.TexturePack.Textures[objects] != null)
            {
                objects++;
            }
            int backdrops = 0;
            while (backdrops < parent.TexturePack.BackDropTextures.Length && parent.TexturePack.BackDropTextures[backdrops] != null)
            {
                backdrops++;
            }

            string[] names = { "Static", "Dynamic", "Stone", "Soldier", "Gravity", "Backdrop",
                                 "Switch", "Teleport", "Start 1", "Start 2", "Turret", "Region" };
            Buttons = new ToolButton[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                int count = 1;
                if (i == 0 || i == 1)
                {
                    count = objects;
                }
                if (i == 5)
                {
                    count = backdrops;
                }
                Buttons[i] = new ToolButton(names[i], new Rectangle(10 + i * 105, 45, 100, 100), count);
            }
        }

        /// <summary>
        /// Runs each editor frame after the cursor has been updated.
        /// </summary>
        public void Update()
        {
            GameMouse mouse = parent.gameMouse;
            bool click = mouse.Lbutton == ButtonState.Pressed && mouse.lastLbutton == ButtonState.Released;

            if (mouse.pos.Y < StripHeight)
            {
                if (click)
                {
                    int hit = -1;
                    for (int i = 0; i < Buttons.Length; i++)
                    {
                        if (Buttons[i].Rect.Contains((int)mouse.pos.X, (int)mouse.pos.Y))
                        {
                            hit = i;
                        }
                    }
                    if (hit == -1)
                    {
                        buttonSelect = -1;
                    }
                    else if (hit == buttonSelect)
                    {
                        NextImage(1);
                    }
                    else
                    {
                        buttonSelect = hit;
                    }
                }
            }
            else if (click && buttonSelect != -1)
            {
                Place(mouse.RealGamePos);
            }

            if (buttonSelect != -1)
            {
                if (mouse.SWheelUp)
                {
                    NextImage(1);
                }
                if (mouse.SWheelDown)
                {
                    NextImage(-1);
                }
                // The same stick and step that turn a selected static object in the editor.
                float turn = parent.Pad1.ThumbSticks.Right.X;
                if ((turn >= 0.2f || turn <= -0.2f) && parent.Pad1.Triggers.Right < 0.5f)
                {
                    Rotation = MathHelper.WrapAngle(Rotation + 0.05f * turn);
                }
                // On letting go, so the same press does not also link items
                // (Game1.LevelEditorInput.cs).
                if (mouse.Rbutton == ButtonState.Released && mouse.lastRbutton == ButtonState.Pressed)
                {
                    buttonSelect = -1;
                }
            }
        }

        /// <summary>
        /// Steps the image of the tool in hand, looping. The two object tools keep one image,
        /// because AddObject takes the shape from Buttons[0] and the image from the tool in hand.
        /// </summary>
        private void NextImage(int step)
        {
            ToolButton button = Buttons[buttonSelect];
            button.cursel = (button.cursel + step + button.ImageCount) % button.ImageCount;
            if (buttonSelect == 0 || buttonSelect == 1)
            {
                Buttons[0].cursel = button.cursel;
                Buttons[1].cursel = button.cursel;
            }
        }

        private void Place(Vector2 pos)
        {
            switch (buttonSelect)
            {
                case 0: parent.AddObject(true, pos); break;
                case 1: parent.AddObject(false, pos); break;
                case 2: parent.AddRollingStone(); break;
                case 3: parent.AddSolder(); break;
                case 4: parent.AddGravityField(); break;
                case 5: parent.AddBackdrop(); break;
                case 6: parent.AddSwitch(); break;
                case 7: parent.AddTeleporters(); break;
                case 8: parent.AddStartLoc(1); break;
                case 9: parent.AddStartLoc(2); break;
                case 10: parent.AddTurret(); break;
                case 11: parent.AddRegion(); break;
            }
        }

        /// <summary>
        /// The picture of a tool, its tint and the scale it is placed at.
        /// </summary>
        private Texture2D ToolImage(int tool, out Color tint, out float scale)
        {
            tint = Color.White;
            scale = 1f;
            switch (tool)
            {
                case 0:
                case 1: return parent.TexturePack.Textures[Buttons[tool].cursel];
                case 2: return parent.TexturePack.RollingStonesTexture;
                case 3: return SoldierTexture;
                case 4: tint = Color.Red; return TaskBar;
                case 5: return parent.TexturePack.BackDropTextures[Buttons[tool].cursel];
                case 6: return parent.SwitchTexture;
                case 7: return parent.TeleporterTexture;
                case 8: return parent.Player1StartLocTexture;
                case 9: return parent.Player2StartLocTexture;
                case 10: return parent.TexturePack.TurretData;
                default: tint = Color.Blue; scale = 100f / TaskBar.Width; return TaskBar;
            }
        }

        public void Draw(ref SpriteBatch batch, ref GameTime time)
        {
            SpriteFont font = parent.FontPack.DebugFont;
            Color tint;
            float scale;

            batch.Draw(TaskBar, new Rectangle(0, 0, 1280, StripHeight), Color.Black);
            if (buttonSelect == -1)
            {
                batch.DrawString(font, "Pick a tool: A picks, A again or right stick up/down changes the image", new Vector2(10, 15), Color.White);
            }
            else
            {
                batch.DrawString(font, Buttons[buttonSelect].Name + "  image " + (Buttons[buttonSelect].cursel + 1).ToString() + "/" + Buttons[buttonSelect].ImageCount.ToString()
                    + "  rotation " + ((int)MathHelper.ToDegrees(Rotation)).ToString() + " deg  (A places, right stick turns, B drops the tool)", new Vector2(10, 15), Color.White);
            }

            for (int i = 0; i < Buttons.Length; i++)
            {
                Rectangle box = Buttons[i].Rect;
                batch.Draw(TaskBar, box, i == buttonSelect ? Color.Green : Color.White);
                batch.DrawString(font, Buttons[i].Name, new Vector2(box.X + 4, box.Y + 2), Color.White);

                // The image fits the box below the name, never larger than it is.
                Texture2D image = ToolImage(i, out tint, out scale);
                if (image != null)
                {
                    scale = Math.Min(1f, Math.Min((box.Width - 10f) / image.Width, (box.Height - 30f) / image.Height));
                    Vector2 centre = new Vector2(box.X + box.Width / 2, box.Y + 25 + (box.Height - 25) / 2);
                    batch.Draw(image, centre, null, tint, 0f, new Vector2(image.Width / 2, image.Height / 2), scale, SpriteEffects.None, 0f);
                }
            }

            // What the tool will place, see-through at the cursor.
            if (buttonSelect != -1 && parent.gameMouse.pos.Y >= StripHeight)
            {
                Texture2D image = ToolImage(buttonSelect, out tint, out scale);
                if (image != null)
                {
                    float turn = 0f;
                    if (buttonSelect == 0 || buttonSelect == 1 || buttonSelect == 6)
                    {
                        turn = Rotation;
                    }
                    tint.A = 120;
                    batch.Draw(image, parent.gameMouse.pos, null, tint, turn, new Vector2(image.Width / 2, image.Height / 2), scale, SpriteEffects.None, 0f);
                }
            }
        }
    }
}
