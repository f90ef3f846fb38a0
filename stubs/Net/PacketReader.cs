// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.PacketReader: a BinaryReader over the last
// packet that LocalNetworkGamer.ReceiveData put into it.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketReader : BinaryReader
    {
        public PacketReader()
            : base(new MemoryStream())
        {
        }

        public int Length
        {
            get { return (int)BaseStream.Length; }
        }

        public int Position
        {
            get { return (int)BaseStream.Position; }
        }

        // Replaces the contents with a received packet and reads from its start.
        internal void SetData(byte[] data)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
        }
    }
}
