// Stand-in for the Xbox gamer services' FriendCollection (Microsoft.Xna.Framework.GamerServices).
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class FriendCollection
    {
        readonly List<FriendGamer> friends;

        internal FriendCollection(List<FriendGamer> friends)
        {
            this.friends = friends;
        }

        public int Count
        {
            get { return friends.Count; }
        }

        public FriendGamer this[int index]
        {
            get { return friends[index]; }
        }
    }
}
