// Stands in for XNA 4.0's Microsoft.Xna.Framework.Net.GamerCollection<T>: a read-only view of a
// session's gamers.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Net
{
    public sealed class GamerCollection<T> : ReadOnlyCollection<T> where T : NetworkGamer
    {
        internal GamerCollection(IList<T> gamers)
            : base(gamers)
        {
        }
    }
}
