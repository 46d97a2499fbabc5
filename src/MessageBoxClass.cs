/*
 * Shows one message or yes/no box at a time. A NewMsg or NewMsgConfirm overload sets the text and
 * mode and raises Is_Showing_Msg. Update is then called once per frame to poll keyboard and
 * gamepad, and Draw renders the box while it shows. Update compares each frame's input with the
 * previous frame's, so only a fresh press counts, and it skips the first frame after a box opens.
 * Opening a new box replaces the old one's text and mode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    /// <summary>
    /// A single modal box with two modes. Continue mode closes on Enter or A. Confirm mode sets
    /// Confirm (Enter or A) or Cancel (B), which stay set until the next confirmation box, or the
    /// caller that takes them, clears them. The caller should stop other input while
    /// Is_Showing_Msg is true.
    /// </summary>
    public class MessageBoxClass
    {
        public bool Is_Showing_Msg; //Weird? this way it will not conflict with other sets and int the main file it will be easier to understand.
        /// <summary>
        /// Fixed screen rectangle, 480 by 320 at (400, 200); Draw stretches both background
        /// textures into it and puts text at fixed coordinates inside it.
        /// </summary>
        private Rectangle Location;
        private Texture2D Icon;
        public Texture2D ConfirmIcon;
        private string Title, Description, Description1, Description2;
        /// <summary>
        /// Current and previous frame input. Update copies current into last at the end of every
        /// showing frame, which makes press detection edge-triggered.
        /// </summary>
        private KeyboardState kb, lastkb;
        private GamePadState pad, lastpad;
        private bool ConfirmBox;
        /// <summary>
        /// Set by each NewMsg overload so Update ignores the frame the box opens on and only stores
        /// that frame's input as the baseline.
        /// </summary>
        private bool firstupdate;
		public bool Confirm, Cancel;
		/// <summary>
		/// ReadyForInput is recomputed every frame. Waiting_to_close_box holds a continue box open
		/// after its press until the key or button is let go.
		/// </summary>
		private bool ReadyForInput, Waiting_to_close_box;

        public MessageBoxClass(ContentManager Content)
        {
            Location = new Rectangle(400, 200, 480, 320);
            Icon = Content.Load<Texture2D>("imgs\\gui\\continuebox");
            ConfirmIcon = Content.Load<Texture2D>("imgs\\gui\\Confirmbox");
            ConfirmBox = false;
            firstupdate = true;
        }

        /// <summary>
        /// The NewMsg overloads differ only in how many description lines they set; lines not given
        /// become null and Draw skips them.
        /// </summary>
        public void NewMsg(string title, string description)
        {
            Title = title;
            Description = description;
            Description1 = null;
            Description2 = null;
            Is_Showing_Msg = true;
            ConfirmBox = false;
            firstupdate = true;
        }

        public void NewMsg(string title, string description, string description1)
        {
            Title = title;
            Description = description;
            Description1 = description1;
            Description2 = null;
            Is_Showing_Msg = true;
            ConfirmBox = false;
            firstupdate = true;
        }

        public void NewMsg(string title, string description, string description1, string description2)
        {
            Title = title;
            Description = description;
            Description1 = description1;
            Description2 = description2;
            Is_Showing_Msg = true;
            ConfirmBox = false;
            firstupdate = true;
        }

        /// <summary>
        /// Same as NewMsg but in confirm mode, and it clears any Confirm or Cancel left from an
        /// earlier box.
        /// </summary>
        public void NewMsgConfirm(string title, string description)
        {
            Title = title;
            Description = description;
            Description1 = null;
            Description2 = null;
            Is_Showing_Msg = true;
            ConfirmBox = true;
            Confirm = Cancel = false;
            firstupdate = true;
        }

        public void NewMsgConfirm(string title, string description, string description1)
        {
            Title = title;
            Description = description;
            Description1 = description1;
            Description2 = null;
            Is_Showing_Msg = true;
            ConfirmBox = true;
            Confirm = Cancel = false;
            firstupdate = true;
        }

        public void NewMsgConfirm(string title, string description, string description1, string description2)
        {
            Title = title;
            Description = description;
            Description1 = description1;
            Description2 = description2;
            Is_Showing_Msg = true;
            ConfirmBox = true;
            Confirm = Cancel = false;
            firstupdate = true;
        }

        public void Update(PlayerIndex Contorler)
        {
            if (Is_Showing_Msg)
            {

                // Confirm and Cancel are cleared on each frame the box shows. Once the box has
                // closed, this body no longer runs, so the flags keep their last values until a
                // new confirmation box clears them.
                ReadyForInput = false;
                Cancel = false;
                Confirm = false;

                kb = Keyboard.GetState();
                pad = GamePad.GetState(Contorler);

                if (!firstupdate)
                {
                    if (Waiting_to_close_box)
                    {
                        if (kb.IsKeyUp(Keys.Enter) && pad.Buttons.A == ButtonState.Released)
                        {
                            Waiting_to_close_box = false;
                            Is_Showing_Msg = false;
                        }
                    }
                    else
                    {
                        // Example: if Enter is still held from the press that opened the box,
                        // lastkb shows it down, so ReadyForInput stays false and nothing is
                        // accepted until a frame after Enter is released. Holding Enter or A also
                        // blocks the B check below.
                        if (lastkb.IsKeyUp(Keys.Enter) && lastpad.Buttons.A == ButtonState.Released)
                        {
                            ReadyForInput = true;
                        }

                        if (ReadyForInput)
                        {
                            if (!ConfirmBox)
                            {
                                ///YES    
                                if ((kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter)) || (pad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released))
                                {
                                    // The continue box does not close on the press itself. It
                                    // waits for the release, so the key is already up by the time
                                    // Is_Showing_Msg turns false and the caller resumes reading
                                    // input.
                                    ReadyForInput = false;
                                    Waiting_to_close_box = true;
                                }
                            }
                            else
                            {
                                ///YES    
                                if ((kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter)) || (pad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released))
                                {
                                    // A confirm box closes on the press frame itself, without
                                    // waiting for release.
                                    Confirm = true;
                                    Is_Showing_Msg = false;
                                    ReadyForInput = false;
                                }

                                ///NO
                                if ((kb.IsKeyDown(Keys.B) && lastkb.IsKeyUp(Keys.B)) || (pad.Buttons.B == ButtonState.Pressed && lastpad.Buttons.B == ButtonState.Released))
                                {
                                    // Both checks run in the same frame, so pressing Enter and B
                                    // together sets Confirm and Cancel at once.
                                    Cancel = true;
                                    Is_Showing_Msg = false;
                                }
                            }
                        }
                    }
                }
                else
                    firstupdate = false;

                // Stored even on the skipped first frame, so the next frame compares with input
                // taken after the box opened.
                lastkb = kb;
                lastpad = pad;
            }
        }

        /// <summary>
        /// Must run between the caller's SpriteBatch Begin and End. The two branches differ only in
        /// background texture, with the title in font and descriptions in font2 at 40-pixel steps
        /// from y 300.
        /// </summary>
        public void Draw(ref SpriteBatch sb, SpriteFont font, SpriteFont font2)
        {
            if (Is_Showing_Msg)
            {
                if (!ConfirmBox)
                {
                    sb.Draw(Icon, Location, Color.White);
                    sb.DrawString(font, Title, new Vector2(420, 220), Color.White);
                    if (Description != null)
                        sb.DrawString(font2, Description, new Vector2(420, 300), Color.White);
                    if (Description1 != null)
                        sb.DrawString(font2, Description1, new Vector2(420, 340), Color.White);
                    if (Description2 != null)                    
                        sb.DrawString(font2, Description2, new Vector2(420, 380), Color.White);
                    
                }
                else
                {
                    sb.Draw(ConfirmIcon, Location, Color.White);
                    sb.DrawString(font, Title, new Vector2(420, 220), Color.White);
                    if (Description != null)
                        sb.DrawString(font2, Description, new Vector2(420, 300), Color.White);
                    if (Description1 != null)
                        sb.DrawString(font2, Description1, new Vector2(420, 340), Color.White);
                    if (Description2 != null)
                        sb.DrawString(font2, Description2, new Vector2(420, 380), Color.White);
                }
            }
        }
    }
}
