// Stand-in for the Xbox gamer services' FriendGamer (Microsoft.Xna.Framework.GamerServices).
namespace Microsoft.Xna.Framework.GamerServices
{
    public class FriendGamer : Gamer
    {
        internal FriendGamer(string gamertag)
            : base(gamertag)
        {
        }
    }
}
