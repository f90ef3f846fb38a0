// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.PacketWriter: a BinaryWriter into memory
// that LocalNetworkGamer.SendData sends and then empties.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }

        // Returns what has been written and empties the writer.
        internal byte[] TakeData()
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }
}
