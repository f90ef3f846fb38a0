// Stand-in for the Xbox gamer services' GuideAlreadyVisibleException (Microsoft.Xna.Framework.GamerServices).
// Thrown by the stand-in Guide when a screen is shown while another is still up.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GuideAlreadyVisibleException : Exception
    {
        public GuideAlreadyVisibleException(string message)
            : base(message)
        {
        }
    }
}
