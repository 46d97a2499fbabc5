using System;

using Microsoft.Xna.Framework.Net;

namespace Highscores
{
    /// <summary>
    /// Each object encapsulates the final score and the author.
    /// </summary>
    public class Highscore : IComparable<Highscore>
    {
        public DateTime When;
        public string Gamer;
        public long Score;
        public string Message;

        public bool IsLocal;

        public string Encode()
        {
            // Fields are joined with ';'. Decode takes the Message as the rest of the line, so
            // only a Gamer containing ';' gives more than four parts and is rejected.
            return string.Format("{0};{1};{2};{3}", When.Ticks, Gamer, Score, Message);
        }

        public bool Decode(string str)
        {
            try
            {
                if (str == null)
                    return false;

                string[] bits = str.Split(new char[] { ';' }, 4);

                // Fewer than four parts is treated as malformed rather than partly read.
                if (bits.Length != 4)
                    return false;

                When = new DateTime(Int64.Parse(bits[0]));
                Gamer = bits[1];
                Score = Int64.Parse(bits[2]);
                Message = bits[3];

                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(
                    string.Format("{0}: {1}", HighscoreComponent.HostType, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Writes the instance to a packet.
        /// </summary>
        public bool Write(PacketWriter wr)
        {
            try
            {
                // In case you feel defiant
                if (Gamer.Length > 32)
                    Gamer = Gamer.Substring(0, 32);
                if (Message.Length > 32)
                    Message = Message.Substring(0, 32);

                // Read must take the fields back in this same order: ticks, gamer, score, message.
                wr.Write(When.Ticks);
                wr.Write(Gamer);
                wr.Write(Score);
                wr.Write(Message);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(
                    string.Format("{0}: {1}", HighscoreComponent.HostType, e.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the instance from a packet.
        /// </summary>
        public bool Read(PacketReader rd)
        {
            try
            {
                When = new DateTime(rd.ReadInt64());
                Gamer = rd.ReadString();
                Score = rd.ReadInt64();
                Message = rd.ReadString();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(
                    string.Format("{0}: {1}", HighscoreComponent.HostType, e.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Orders highest score first, then the later time first, then by Gamer in reverse; a null
        /// other sorts after this one.
        /// </summary>
        public int CompareTo(Highscore other)
        {
            if (other == null)
                return -1;

            if (other.Score > Score)
                return 1;

            if (other.Score < Score)
                return -1;

            if (other.When > When)
                return 1;

            if (other.When < When)
                return -1;

            // This throws if Gamer is null on either side, but only when score and time are both
            // equal.
            return other.Gamer.CompareTo(Gamer);
        }
    }
}
