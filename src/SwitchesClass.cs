/*
 * Models a static pressure switch as a rectangular physics body sized from the switch texture,
 * with three probe points placed just beyond one of its long edges. Each update the switch is
 * activated if the enabled player or any non-static game object overlaps a probe. A timer then
 * keeps it activated for that many milliseconds after the last contact, with a tick sound every
 * 300 ms. Unless StayOn is set, Activated is cleared at the start of each update. Each change of
 * the activated state toggles the linked gravity field, and the first activation can pan the
 * camera to that field.
 */
using System;
using Microsoft.Xna.Framework;


namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class SwitchesClass
    {
        public FarseerGames.FarseerPhysics.Dynamics.Body body;
        public FarseerGames.FarseerPhysics.Collisions.Geom Col;
        /// <summary>
        /// Half the texture size, used to place the probe points relative to the body's centre.
        /// </summary>
        public Vector2 center;
        public bool Selected;
        public bool LastState = false;
        Vector2 size;
        Game1 parent;
        /// <summary>
        /// Set once the camera has panned to the linked field; Reset clears it so the pan can
        /// happen again.
        /// </summary>
        public bool FirstTime;
        public bool Pan = false;
        public bool Activated = false;
        /// <summary>
        /// When true, a switch stays activated once it has been pressed, because Update never
        /// clears it.
        /// </summary>
        public bool StayOn = false;
        float PressureRequired;
        /// <summary>
        /// Milliseconds the switch stays activated after the last contact.
        /// </summary>
        public float timer;
        public Vector2 point1, point2, point3;

        TimeSpan timeoflasttick;
        TimeSpan StartTime = TimeSpan.Zero;

        /// <summary>
        /// Index into the gravity field array; -1 means the switch controls no field.
        /// </summary>
        public int gravityfieldid = -1;

        public SwitchesClass(Game1 theparent, Vector2 pos, float rot)
        {
            parent = theparent;

            FirstTime = false;
            CreateRectangleObj(pos, rot);                                                       //Creates Top,Middle amd bottom positions
            point1 = body.Position;
            point2 = body.Position;
            point3 = body.Position;
            // The probes sit 10 pixels beyond the top edge in the body's unrotated frame, the
            // outer two 3 pixels in from each corner, and are then rotated by the switch angle.
            // Example: a 40×20 texture gives center (20,10) and offsets (-17,-20), (0,-20) and
            // (17,-20).
            point1 += Vector2.Transform(new Vector2(0 - center.X + 3, 0 - center.Y - 10), Matrix.CreateRotationZ(rot));
            point2 += Vector2.Transform(new Vector2(0, 0 - center.Y - 10), Matrix.CreateRotationZ(rot));
            point3 += Vector2.Transform(new Vector2(center.X - 3, 0 - center.Y - 10), Matrix.CreateRotationZ(rot));
        }


        public void Reset()
        {
            FirstTime = false;
        }


        public void Update(ref Microsoft.Xna.Framework.GameTime t, ref GameObjectsClass[] Objects, ref GravityFieldClass[] GravityFields)
        {
            // Because Activated is cleared first, a non-sticky switch is on only in updates where
            // something presses it or the timer is still running.
            if (StayOn == false) { Activated = false; }
            //Not sticky
            if (!Activated)
            {
                // A disabled player body does not press the switch.
                if (parent.Player1.Col.Collide(point1) || parent.Player1.Col.Collide(point2) || parent.Player1.Col.Collide(point3))
                {
                    if (parent.Player1.body.Enabled)
                    {
                        Activated = true;
                        // While contact lasts, StartTime and timeoflasttick are rewritten every
                        // update, so the timer window counts from the last contact and no tick
                        // plays during the press.
                        StartTime = t.TotalGameTime;
                        timeoflasttick = t.TotalGameTime;
                    }
                }
                else
                {
                    // Only objects below ObjectPointer are checked, nulls and static bodies are
                    // skipped, and the first hit ends the scan.
                    for (int i = 0; i < parent.ObjectPointer; i++)
                    {
                        if (Objects[i] != null)
                        {
                            if (Objects[i].body.IsStatic == false)
                            {
                                if (Objects[i].Col.Collide(point1) || Objects[i].Col.Collide(point2) || Objects[i].Col.Collide(point3))
                                {
                                    Activated = true;
                                    StartTime = t.TotalGameTime;
                                    timeoflasttick = t.TotalGameTime;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Example: with timer 2000 and the last contact at 10000 ms, the switch stays
            // activated until 12000 ms and ticks at about 10300, 10600 and so on.
            if (StartTime.TotalMilliseconds + timer > t.TotalGameTime.TotalMilliseconds)
            {
                Activated = true;
                if (t.TotalGameTime.TotalMilliseconds - timeoflasttick.TotalMilliseconds > 300)
                {
                    parent.Soundsystem.EffectSystem.TickSound.Play(parent.Soundsystem.EffectSystem.EffectVolume / 10, 0, 0);
                    timeoflasttick = t.TotalGameTime;
                }
            }
            // The code acts only on changes of state and toggles the field rather than setting it,
            // so the field flips both on press and on release.
            if (LastState != Activated)
            {
                // Ids at or beyond gravityfieldpointer are ignored.
                if (gravityfieldid != -1 && gravityfieldid < parent.gravityfieldpointer)
                {
                    if (GravityFields[gravityfieldid] != null)
                    {
                        GravityFields[gravityfieldid].on = !GravityFields[gravityfieldid].on;
                        if (Activated && !FirstTime && Pan)
                        {
                            // The camera is sent to the field rectangle's corner shifted by (-640,
                            // -380); the pan happens only on activation and only if Pan is set.
                            parent.Player1Camera.PanTo(new Vector2(GravityFields[gravityfieldid].rect.X - 640, GravityFields[gravityfieldid].rect.Y - 380), false);
                            FirstTime = true;
                        }
                    }
                }
                LastState = Activated;
            }

        }

        private void CreateRectangleObj(Vector2 Pos, float inRotation)
        {
            size = new Vector2(parent.SwitchTexture.Width, parent.SwitchTexture.Height);
            center = size / 2;
            // The body gets mass 10, but it is made static below, so the physics simulator never
            // moves it.
            body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator, parent.SwitchTexture.Width, parent.SwitchTexture.Height, 10);
            Col = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, parent.SwitchTexture.Width, parent.SwitchTexture.Height, 0);
            body.Position = Pos;
            body.Enabled = true;
            body.IsStatic = true;
            body.Rotation = inRotation;
            Col.FrictionCoefficient = 0.2f;


        }





    }
}
