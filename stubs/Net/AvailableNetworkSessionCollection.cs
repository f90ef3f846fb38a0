// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.AvailableNetworkSessionCollection: the
// sessions NetworkSession.Find found.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Net
{
    public sealed class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions)
            : base(sessions)
        {
        }
    }
}
