// Stand-in for the Xbox gamer services' SignedInGamer (Microsoft.Xna.Framework.GamerServices.SignedInGamer).
// Made by SignedInGamerCollection from the environment settings; its avatar is a random valid one.
using System;
using System.Linq;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// PlayerIndex is always One in this stub, unlike XNA, where it is the controller the gamer
    /// signed in on.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        readonly string[] friends;

        internal SignedInGamer(string gamertag, bool isGuest, bool allowOnlineSessions, string friendGamertags)
            : base(gamertag)
        {
            IsGuest = isGuest;
            Privileges = new GamerPrivileges(allowOnlineSessions);
            friends = (friendGamertags ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            Avatar = AvatarDescription.CreateRandom();
        }

        public bool IsGuest { get; }

        public PlayerIndex PlayerIndex
        {
            get { return PlayerIndex.One; }
        }

        public GamerPrivileges Privileges { get; }

        public AvatarDescription Avatar { get; }

        public FriendCollection GetFriends()
        {
            return new FriendCollection(friends.Select(gamertag => new FriendGamer(gamertag)).ToList());
        }
    }
}
