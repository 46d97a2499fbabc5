/*
 * Queues short text messages, draws them on screen and removes each one a fixed time after it was
 * written. WriteMsg only adds to a pending queue. Update must run each frame: it first carries out
 * any Clear requested since the last call, then moves at most one pending message into the
 * displayed queue and removes at most one expired message. Draw walks the displayed queue in
 * order, stacking messages that have no position of their own and placing the rest where they ask.
 * Clear waits for Update, so messages written right after it still appear, one per Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class OutputMSGClass
    {
        /// <summary>
        /// One message: its text, color, the game time in milliseconds at which WriteMsg was
        /// called, extra lifetime, an optional screen position and whether a shadow is drawn.
        /// </summary>
        struct MsgClass
        {
            public string Msg;
            public Double Timer;
            public Color Col;
            /// <summary>
            /// Extra milliseconds added to the standard display time; float.PositiveInfinity keeps
            /// the message until Clear, because Update skips the expiry test for it.
            /// </summary>
            public float TimerOffset;
            /// <summary>
            /// Vector2.Zero means the message joins the stacked list under drawPos; any other value
            /// is used as the absolute draw position, not an offset from drawPos.
            /// </summary>
            public Vector2 PosOffset;
            public Boolean HasShadow;

            public MsgClass(ref string text, ref GameTime time, ref Color incolor)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0.0f;
                PosOffset = Vector2.Zero;
                HasShadow = false;
            }
            public MsgClass(ref string text, ref GameTime time, ref Color incolor, ref float timeroffset, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = timeroffset;
                PosOffset = Vector2.Zero;
                HasShadow = shadow;
            }
            public MsgClass(ref string text, ref GameTime time, ref Color incolor, ref float timeroffset, ref Vector2 inpos, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = timeroffset;
                PosOffset = inpos;
                HasShadow = shadow;
            }
            public MsgClass(ref string text, ref GameTime time, ref Color incolor, ref Vector2 inpos, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0.0f;
                PosOffset = inpos;
                HasShadow = shadow;
            }
            public MsgClass(ref string text, ref GameTime time, ref Color incolor, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0.0f;
                PosOffset = Vector2.Zero;
                HasShadow = shadow;
            }
        }
        /// <summary>
        /// Starting capacities for the two queues; a Queue grows past them, so they do not cap how
        /// many messages are held.
        /// </summary>
        const int MaxMsgs = 15;
        const int MaxMsgsToQueue = 5;
        private Vector2 drawPos;
        private Queue<MsgClass> Msgs;
        private Queue<MsgClass> Msgs_To_Write;
        private SpriteFont Font;
        private Boolean ClearMsgs;
        /// <summary>
        /// Counted from the time the message was written, not from when Update moved it on screen.
        /// </summary>
        private float MessageDisplay = 15000; //in ms

        public OutputMSGClass(SpriteFont inFont, Vector2 Location)
        {
            Font = inFont;
            drawPos = Location;
            Msgs = new Queue<MsgClass>(MaxMsgs);
            Msgs_To_Write = new Queue<MsgClass>(MaxMsgsToQueue);
        }

        /// <summary>
        /// Each WriteMsg overload stamps the message with the given time now, but it becomes
        /// visible only after a later Update moves it out of the pending queue.
        /// </summary>
        public void WriteMsg(string text, ref GameTime time, Color color)
        {
            this.Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color));
        }
        public void WriteMsg(string text, ref GameTime time, Color color,float timeroffset)
        {
            this.Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref timeroffset, false));
        }
        public void WriteMsg(string text, ref GameTime time, Color color, float timeroffset, Vector2 Pos)
        {
            this.Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref timeroffset, ref Pos, false));
        }
        public void WriteMsg(string text, ref GameTime time, Color color, Vector2 Pos)
        {
            this.Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref Pos, false));
        }
        public void WriteMsg(string text, ref GameTime time, Color color, float timeroffset, Vector2 Pos, bool Shadow)
        {
            this.Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref timeroffset, ref Pos, Shadow));
        }
        public void WriteMsg(string text, ref GameTime time, Color color, Vector2 Pos, bool Shadow)
        {
            this.Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref Pos, Shadow));
        }
        public void WriteMsg(string text, ref GameTime time, Color color, bool Shadow)
        {
            this.Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, Shadow));
        }

        public void Draw(ref SpriteBatch DrawBatch, ref GameTime time)
        {
            // i is the vertical offset of the next stacked message: the first sits at drawPos and
            // the third at drawPos + (0, 50), since each stacked message adds 25 and positioned
            // ones add nothing.
            int i = 0;
            foreach (MsgClass msg in this.Msgs)
            {
                if (msg.PosOffset == Vector2.Zero)
                {
                    if (msg.HasShadow)
                    {
                        // The black copy, 2 pixels right and down, is drawn first so the colored
                        // text lands on top of it.
                        DrawBatch.DrawString(this.Font, msg.Msg, this.drawPos + new Vector2(0, i) + new Vector2(2, 2), Color.Black);
                    }
                    DrawBatch.DrawString(this.Font, msg.Msg, this.drawPos + new Vector2(0, i), msg.Col);
                    i += 25;
                }
                else
                {
                    if (msg.HasShadow)
                    {
                        DrawBatch.DrawString(this.Font, msg.Msg, msg.PosOffset + new Vector2(2, 2), Color.Black);
                    }
                    DrawBatch.DrawString(this.Font, msg.Msg, msg.PosOffset, msg.Col);
                }
            }
        }
        public void Update(ref GameTime time)
        {
            if (this.ClearMsgs == true)
            {
                this.Msgs.Clear();
                this.ClearMsgs = false;
            }
            // Only one pending message moves per call, so five writes in one frame show up over
            // five Updates in write order.
            if (this.Msgs_To_Write.Count > 0)
            {
                this.Msgs.Enqueue(this.Msgs_To_Write.Dequeue());
            }

            foreach (MsgClass msg in this.Msgs)
            {
                if (msg.TimerOffset != Double.PositiveInfinity)
                {
                    // Example: written at 2000 ms with offset 5000, the message expires once game
                    // time passes 2000 + 15000 + 5000 = 22000 ms.
                    if (msg.Timer+this.MessageDisplay+msg.TimerOffset < time.TotalGameTime.TotalMilliseconds)
                    {
                        // This takes the expired message (and any identical copy) out of the queue
                        // and then breaks, so one message leaves per Update.
                        if (this.Msgs.Count > 0)
                        {
                            this.Msgs = new Queue<MsgClass>(this.Msgs.Where(m => !m.Equals(msg)));
                        }
                        break;
                    }
                }
            }
        }

        public void Clear()
        {
            // Only raises a flag; the displayed queue is emptied at the start of the next Update,
            // and pending messages are kept.
            this.ClearMsgs = true;
        }
    }
}
