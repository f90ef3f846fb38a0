// Stand-in for the Xbox gamer services' Gamer (Microsoft.Xna.Framework.GamerServices.Gamer).
// Who is signed in comes from environment settings, read when SignedInGamers is first used (see
// SignedInGamerCollection).
namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        static SignedInGamerCollection signedInGamers;

        internal Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        public string Gamertag { get; }

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers ??= new SignedInGamerCollection(); }
        }

        /// <summary>
        /// Makes the next use of SignedInGamers read the environment settings again (for tests).
        /// </summary>
        public static void Refresh()
        {
            signedInGamers = null;
        }
    }
}
