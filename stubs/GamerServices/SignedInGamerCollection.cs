// Stand-in for the Xbox gamer services' SignedInGamerCollection (Microsoft.Xna.Framework.GamerServices).
// Holds at most one gamer, at PlayerIndex.One, taken from the environment settings:
// DODGE2_GAMERTAG (unset or empty: nobody signed in), DODGE2_GUEST=1 (a guest), DODGE2_ONLINE=0 (no
// online privilege; any other value or unset allows it), DODGE2_FRIENDS (comma-separated gamertags).
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedInGamerCollection
    {
        readonly SignedInGamer playerOne;

        internal SignedInGamerCollection()
        {
            string gamertag = Environment.GetEnvironmentVariable("DODGE2_GAMERTAG");
            if (!string.IsNullOrEmpty(gamertag))
            {
                playerOne = new SignedInGamer(gamertag,
                    Environment.GetEnvironmentVariable("DODGE2_GUEST") == "1",
                    Environment.GetEnvironmentVariable("DODGE2_ONLINE") != "0",
                    Environment.GetEnvironmentVariable("DODGE2_FRIENDS"));
            }
        }

        /// <summary>
        /// The gamer signed in on that controller, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return index == PlayerIndex.One ? playerOne : null; }
        }
    }
}
