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
    /// Handles the camera
    /// </summary>
    public class CameraClass
    {
        /// <summary>
        /// the location of the camera
        /// </summary>
        public Vector2 pos = Vector2.Zero;
        /// <summary>
        /// Rotation eases toward TheNewAngle in Update; NewRotation is not read here.
        /// </summary>
        public float Rotation;
        public float NewRotation;
        /// <summary>
        /// the camers view port(the size of the drawable screen)
        /// </summary>
        public Rectangle ViewPort;
        private bool IsPaning;
        /// <summary>
        /// is the camera paning or not?
        /// </summary>
        public bool Panning { get { return IsPaning; } }
        #region extra vars 4 the pan
        /// <summary>
        /// the number to divid the distence by when speedig up and slowing down
        /// </summary>
        private float PanningSpeed = 20f;
        /// <summary>
        /// once at the pan location it will stay paning in the Hold amount
        /// </summary>
        private int PanHold = 150;
        /// <summary>
        /// the loc to pan to
        /// </summary>
        private Vector2 PanLoc;
        /// <summary>
        /// the oringial pos of the cam befor the pan
        /// </summary>
        private Vector2 Originalpos = Vector2.Zero;
        #endregion
        /// <summary>
        /// This class handles the camera the view port and offset amount
        /// </summary>
        /// <param name="inpos">Pos in the level that the camera is at</param>
        /// <param name="View">the cameras viewport</param>
        public CameraClass(Vector2 inpos, Rectangle View)
        {
            pos = inpos;
            ViewPort = View;
        }

        /// <summary>
        /// Sets the Cameras pos
        /// </summary>
        /// <param name="inpos">the Camres new loc</param>
        public void SetPos(Vector2 inpos)
        {
            pos = inpos;
        }
        public void MoveCamera(Vector2 movepos)
        {
            pos += movepos;
        }

        public float TheNewAngle;

        /// <summary>
        /// Only the target angle is stored; speed is ignored and easing is fixed at 1/20 per
        /// update.
        /// </summary>
        public void RotateTo(float speed,float newangle)
        {
            TheNewAngle = newangle;
        }
        private bool SnapBack;
        /// <summary>
        /// Ot the camers pos to the location
        /// </summary>
        /// <param name="ThePanLoc">the loc to pan to</param>
        public void PanTo(Vector2 ThePanLoc)
        {
            // A second pan request is ignored until the current one ends or BreakPan is called.
            if (!IsPaning)
            {
                IsPaning = true;
                PanHold = 150;
                PanLoc = ThePanLoc;
                SnapBack = true;
            }
        }
        /// <summary>
        /// Ot the camers pos to the location
        /// </summary>
        /// <param name="ThePanLoc">the loc to pan to</param>
        /// <param name="DoSnapBack">if true goes to orinal pan loc</param>
        public void PanTo(Vector2 ThePanLoc, bool DoSnapBack)
        {
            if (!IsPaning)
            {
                IsPaning = true;
                // This overload holds the pan location for 30 updates instead of 150.
                PanHold = 30;
                PanLoc = ThePanLoc;
                SnapBack = DoSnapBack;
                // The return point is only recorded when the camera will ease back rather than
                // snap back.
                if (!SnapBack)
                    Originalpos = this.pos;
            }
        }
        public void BreakPan()
        {
            IsPaning = false;
        }
        private int shakecamframes = 0;
        public void ShakeCam(int numberofframes)
        {
            // Shaking is not started during a pan and only happens when not panning.
            if (!IsPaning)
                shakecamframes = numberofframes;
        }
        Random rand = new Random();
        /// <summary>
        /// Updates the camera
        /// </summary>
        /// <param name="newpos">the loc of the player</param>
        public void Update(Vector2 newpos)
        {
            if (!IsPaning)
            {
                // Centres the view on the given point; with an 800x600 viewport, pos = newpos -
                // (400, 300).
                pos = newpos - new Vector2(ViewPort.Width / 2, ViewPort.Height / 2);
                if(shakecamframes > 0)
                {
                    // Each shaking frame offsets the view by a random amount from -100 to 99 on
                    // each axis.
                    pos.X += rand.Next(200) - 100;
                    pos.Y += rand.Next(200) - 100;
                    shakecamframes--;
                }


                if (Rotation > MathHelper.TwoPi) Rotation -= MathHelper.TwoPi;
                if (Rotation < -MathHelper.TwoPi) Rotation += MathHelper.TwoPi;
                // When the two angles are more than pi apart, one is moved up by 2pi so the easing
                // takes the shorter way round.
                if (MathHelper.Distance(Rotation, TheNewAngle) > MathHelper.Pi)
                {
                    if(Rotation < TheNewAngle)
                        Rotation+=MathHelper.TwoPi;
                    else
                        TheNewAngle+=MathHelper.TwoPi;
                }
                // Eases 1/20 of the remaining angle each update, so a gap of 1 radian shrinks to
                // 0.95.
                Rotation += (-Rotation + this.TheNewAngle) / 20;
                
                return;
            }
            //defolt pan
            #region defolt pan
            Vector2 offset = pos - PanLoc;
            // Moves 1/20 of the remaining distance each update until within 2 units, then starts
            // counting down the hold.
            if (PanHold > 0 && (Math.Abs(offset.X) > 2f || Math.Abs(offset.Y) > 2))
                pos += (PanLoc - pos) / PanningSpeed;
            else
            {
                PanHold--;
                if (PanHold <= 0)
                {
                    // snap back to the where it was
                    if (SnapBack)
                    {

                        // Snap back just ends the pan; the next Update puts the camera on the
                        // followed point again.
                        IsPaning = false;

                    }
                    else //--- take the deifrence between the loco and return loc and then return in the time of 20 updates
                    {
                        // Steps back by a fixed 1/20 of the whole pan distance, so the return
                        // takes about 20 updates.
                        pos -= (PanLoc - Originalpos) / PanningSpeed;
                        offset = pos - Originalpos;
                        if (Math.Abs(offset.X) < 5f && Math.Abs(offset.Y) < 5)
                        {
                            IsPaning = false;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
