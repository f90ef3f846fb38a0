// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.AvailableNetworkSession: a session that
// NetworkSession.Find found, to pass to NetworkSession.Join.
using System.Net;

namespace Microsoft.Xna.Framework.Net
{
    public sealed class AvailableNetworkSession
    {
        internal IPEndPoint hostEndPoint;
        internal string localGamertag;

        internal AvailableNetworkSession(IPEndPoint hostEndPoint, string localGamertag)
        {
            this.hostEndPoint = hostEndPoint;
            this.localGamertag = localGamertag;
        }
    }
}
