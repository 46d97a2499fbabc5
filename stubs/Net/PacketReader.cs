// Working replacement for XNA's Net PacketReader: a BinaryReader over a growing MemoryStream
// (its BaseStream: write the packet's bytes into it, set its Position to 0, then read).
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketReader : BinaryReader
    {
        public PacketReader()
            : base(new MemoryStream())
        {
        }
    }
}
