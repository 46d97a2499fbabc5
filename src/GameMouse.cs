/*
 * Tracks an on-screen cursor driven by the first gamepad. The left stick and D-pad move it, A, B
 * and Y act as the left, right and middle buttons, and the right stick drives a scroll-wheel
 * counter. Each update first copies the current button and wheel states into the last-frame
 * fields, so callers can compare each pair to detect a press. SWheelUp or SWheelDown is raised for
 * one update when the counter moves. The cursor's world position is its screen position plus the
 * player camera position, and holding the cursor within 50 pixels of a viewport edge scrolls that
 * camera.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class GameMouse
    {

        public Texture2D cursoricon;
        public Vector2 pos;
        public ButtonState Lbutton;
        public ButtonState Rbutton;
        public ButtonState MButton;
        public ButtonState lastLbutton;
        public ButtonState lastRbutton;
        public ButtonState lastMButton;
        public bool SWheelUp = false;
        public bool SWheelDown = false;
        /// <summary>
        /// Cursor position in world space, refreshed each update from pos plus the camera position,
        /// before the edge scroll below moves the camera.
        /// </summary>
        public Vector2 RealGamePos;
        /// <summary>
        /// Integer scroll counter; its change since the last update, not its value, sets SWheelUp
        /// and SWheelDown.
        /// </summary>
        int SWheelState=0;
        int LastSWheelState=0;
        MouseState mouse;
        Game1 Parent;
        /// <summary>
        /// Counts consecutive updates with the right stick off centre; after 30 the wheel switches
        /// from single steps to continuous scrolling.
        /// </summary>
        float HeldDownTime=0;
        /// <summary>
        /// Fractional accumulator for continuous scrolling, truncated into SWheelState; it is reset
        /// to SWheelState whenever the stick is released.
        /// </summary>
        float wheelstate = 0;

        public GameMouse(Game1 theparent)
        {
            Parent = theparent;
            cursoricon = Parent.Content.Load<Texture2D>("imgs\\gui\\mouseicon");
            // The cursor starts at the centre of the viewport.
            pos = new Vector2(Parent.ViewPort.Width / 2, Parent.ViewPort.Height / 2);
        }

        public void update(ref CameraClass Cam)
        {
            // Snapshots are taken before any new input is read, so the last* fields hold
            // one-update-old values.
            LastSWheelState = SWheelState;
            lastLbutton = Lbutton;
            lastRbutton = Rbutton;
            lastMButton = MButton;

            #region Gamepad2
            if (Parent.Pad1.IsConnected == true)
            {

               
                // The stick moves the cursor up to 10 pixels per update on each axis; Y is negated
                // because stick up is positive while screen Y grows downward.
                pos += new Vector2(Parent.Pad1.ThumbSticks.Left.X * 10, -Parent.Pad1.ThumbSticks.Left.Y * 10);
                // The D-pad nudges the cursor one pixel per update for fine positioning.
                if (Parent.Pad1.DPad.Left == ButtonState.Pressed)
                {
                    pos.X -= 1;
                }
                if (Parent.Pad1.DPad.Right == ButtonState.Pressed)
                {
                    pos.X += 1;
                }
                if (Parent.Pad1.DPad.Up == ButtonState.Pressed)
                {
                    pos.Y -= 1;
                }
                if (Parent.Pad1.DPad.Down == ButtonState.Pressed)
                {
                    pos.Y += 1;
                }

                Lbutton = Parent.Pad1.Buttons.A;
                Rbutton = Parent.Pad1.Buttons.B;
                MButton = Parent.Pad1.Buttons.Y;


                // A dead zone of 0.1 on the right stick's Y axis decides whether the stick counts
                // as held.
                if (Parent.Pad1.ThumbSticks.Right.Y > 0.1f || Parent.Pad1.ThumbSticks.Right.Y < -0.1f)
                {
                    HeldDownTime++;
                }
                else
                {
                    wheelstate = SWheelState;
                    HeldDownTime = 0;
                }
                // Example: once the stick has been held fully up for more than 30 updates, each
                // update adds 1/5 = 0.2, so the counter rises one step about every five updates.
                if (HeldDownTime > 30)
                {
                    wheelstate += Parent.Pad1.ThumbSticks.Right.Y / 5;
                    SWheelState = (int)wheelstate;
                }
                else
                {
                    // Before the hold threshold, a step is taken only on the update in which the
                    // stick crosses 0.8 compared with the previous pad state, so a flick gives
                    // exactly one step.
                    if (Parent.Pad1.ThumbSticks.Right.Y > 0.8)
                    {
                        if (Parent.LastPad1.ThumbSticks.Right.Y <= 0.8f)
                        {
                            SWheelState += 1;
                        }
                    }
                    if (Parent.Pad1.ThumbSticks.Right.Y < -0.8)
                    {
                        if (Parent.LastPad1.ThumbSticks.Right.Y >= -0.8f)
                        {
                            SWheelState -= 1;
                        }
                    }
                    // The continuous scroll goes on from the step taken here.
                    wheelstate = SWheelState;
                }
            }
            #endregion
            // Both flags are cleared every update, so each stays true for only the update in which
            // the counter changed.
            SWheelUp = false;
            SWheelDown = false;
            if (SWheelState > LastSWheelState)
            {
                SWheelUp = true;
                SWheelDown = false;
            }
            else if (SWheelState < LastSWheelState)
            {
                SWheelDown = true;
                SWheelUp = false;
            }
            
            LastSWheelState = SWheelState;

            
            RealGamePos = pos + Parent.Player1Camera.pos;
            // The edge tests read this copy, so the inward nudges on one axis cannot affect the
            // test on the other.
            Vector2 oldpos = pos;

            #region moveing screen cursur near left/right/top/bottom
                // Within 50 pixels of an edge the camera scrolls 10 pixels per update toward that
                // edge; only when the pad is connected is the cursor also pushed 10 pixels back
                // inward.
                if (oldpos.X < Parent.ViewPort.X + 50)
                {
                    if (Parent.Pad1.IsConnected == true)
                    {
                        pos.X += 10;
                    }
                    Parent.Player1Camera.pos.X -= 10;
                }
                if (oldpos.X > Parent.ViewPort.Width - 50)
                {
                    if (Parent.Pad1.IsConnected == true)
                    {
                        pos.X -= 10;
                    }
                    Parent.Player1Camera.pos.X += 10;
                }
                if (oldpos.Y < Parent.ViewPort.Y + 50)
                {
                    if (Parent.Pad1.IsConnected == true)
                    {
                        pos.Y += 10;
                    }
                    Parent.Player1Camera.pos.Y -= 10;
                }
                if (oldpos.Y > Parent.ViewPort.Height - 50)
                {
                    if (Parent.Pad1.IsConnected == true)
                    {
                        pos.Y -= 10;
                    }
                    Parent.Player1Camera.pos.Y += 10;
                }
            #endregion
        }
        public void Draw(ref SpriteBatch sb)
        {
            // Subtracting half the texture size centres the icon on pos.
            sb.Draw(cursoricon, pos - new Vector2(cursoricon.Width / 2,cursoricon.Height/2), Color.White);

        }
            
    }
}
