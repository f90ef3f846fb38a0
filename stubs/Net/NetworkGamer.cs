// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.NetworkGamer: one gamer in a session.
using System.Net;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkGamer
    {
        // The host numbers the gamers; the host itself is 0.
        internal int id;

        // Kept by the host for each remote gamer: where it sends from and when it was last heard.
        internal IPEndPoint endPoint;
        internal long lastHeard;

        internal NetworkGamer(int id, string gamertag)
        {
            this.id = id;
            Gamertag = gamertag;
        }

        public string Gamertag { get; private set; }

        public bool IsHost
        {
            get { return id == 0; }
        }
    }
}
