// Working replacement for XNA's Net PacketWriter: a BinaryWriter over a growing MemoryStream
// (its BaseStream).
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }
    }
}
