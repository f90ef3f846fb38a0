// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.LocalNetworkGamer: the gamer of this copy
// of the game in a session, who sends and receives packets.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Net
{
    public sealed class LocalNetworkGamer : NetworkGamer
    {
        NetworkSession session;

        // Packets that NetworkSession.Update received for this gamer, with their senders.
        internal Queue<KeyValuePair<NetworkGamer, byte[]>> inbox = new Queue<KeyValuePair<NetworkGamer, byte[]>>();

        internal LocalNetworkGamer(NetworkSession session, int id, string gamertag)
            : base(id, gamertag)
        {
            this.session = session;
        }

        public bool IsDataAvailable
        {
            get { return inbox.Count > 0; }
        }

        /// <summary>
        /// Sends the packet to every other gamer in the session (not back to this one) and
        /// empties the writer.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            session.SendData(this, data.TakeData());
        }

        /// <summary>
        /// Puts the oldest packet received into the reader and returns its length in bytes.
        /// </summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<NetworkGamer, byte[]> packet = inbox.Dequeue();
            sender = packet.Key;
            data.SetData(packet.Value);
            return packet.Value.Length;
        }
    }
}
